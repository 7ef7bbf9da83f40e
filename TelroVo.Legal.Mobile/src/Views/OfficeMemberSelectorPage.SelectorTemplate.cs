/*
 * Builds the page's selector view in code. It is a two-row grid: the top row holds a category
 * segmented control with a separator, and the bottom row holds two list views, one for office
 * members and one for identity groups. Every binding is a string path resolved against the page's
 * view model, so renaming a view model property silently breaks the matching binding here. Styles
 * and colors come through FindStaticResource, which checks the page's own resources before the
 * application's.
 */
using System;
using Syncfusion.XForms.Buttons;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Legal.Mobile.Controls;
using TelroVo.Legal.Mobile.ViewModels;
using TelroVo.Legal.Mobile.Views.Base;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    /// <summary>
    /// The Office member selector page
    /// </summary>
    public partial class OfficeMemberSelectorPage : BaseSearchPage
    {
        /// <summary>
        /// Returns the finished grid typed as object, leaving its placement to the caller.
        /// </summary>
        private object LoadSelectorTemplate()
        {
            var grid = new Grid
            {
                RowDefinitions = new RowDefinitionCollection
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star }
                },
                RowSpacing = 0d
            };
            // Ties the grid's context to the page's BindingContext, so every child binding below
            // resolves against the page's view model even if the grid is hosted in a template with
            // its own context.
            grid.SetBinding(BindingContextProperty, new Binding("BindingContext", source: this));

            var header = new StackLayout
            {
                Padding = new Thickness(16d, 0d, 26d, 0d),
                Spacing = 0d
            };
            Grid.SetRow(header, 0);

            var categoryFilters = new SfSegmentedControl
            {
                Margin = new Thickness(0d, 4d, 0d, 0d)
            };
            // The filters, the separator and the identity groups list all depend on HasMoreList;
            // when it is false, all three are hidden.
            categoryFilters.SetBinding(IsVisibleProperty, "HasMoreList");
            categoryFilters.SetBinding(SfSegmentedControl.ItemsSourceProperty, "CategoryFiltersSegmented");
            // Two-way, so a tap on a segment writes the new index back to the view model.
            categoryFilters.SetBinding(SfSegmentedControl.SelectedIndexProperty, new Binding("SelectedCategoryFilterSegmentedIndex", BindingMode.TwoWay));
            categoryFilters.Style = (Style)FindStaticResource("WKSegmentedStyle");
            categoryFilters.SelectionIndicatorSettings = new SelectionIndicatorSettings
            {
                CornerRadius = 4d,
                Color = Color.White
            };
            header.Children.Add(categoryFilters);

            var separator = new StackLayout
            {
                Margin = new Thickness(0d, 15d, 0d, 0d),
                BackgroundColor = (Color)FindStaticResource("WkGray3"),
                HeightRequest = 1d
            };
            separator.SetBinding(IsVisibleProperty, "HasMoreList");
            header.Children.Add(separator);

            var spacer = new StackLayout
            {
                Margin = new Thickness(0d, -28d, 0d, 0d),
                HeightRequest = 1d
            };
            // The spacer uses the negated HasMoreList, so it shows exactly when the filters and
            // separator are hidden, and the header always holds one of the two states.
            spacer.SetBinding(IsVisibleProperty, new Binding("HasMoreList", converter: (IValueConverter)FindStaticResource("BooleanNegationConverter")));
            header.Children.Add(spacer);

            grid.Children.Add(header);

            var officeMembersList = new WKSfListView();
            // Both lists occupy row 1 and overlap; only their IsVisible bindings decide which one
            // the user sees.
            Grid.SetRow(officeMembersList, 1);
            officeMembersList.SetValue(Xamarin.Forms.Layout.PaddingProperty, new Thickness(16d, 0d, 26d, 0d));
            officeMembersList.SetDynamicResource(WKSfListView.CustomStyleProperty, "IdentityItemStyle");
            officeMembersList.SetBinding(WKSfListView.IsBusyProperty, "IsBusyOfficeMembers");
            officeMembersList.SetBinding(WKSfListView.ItemsSourceProperty, "OfficeMembers");
            // When the count of unseen items falls to this threshold, the list runs
            // LoadMoreOfficeMembersCommand, which drives incremental paging.
            officeMembersList.SetBinding(WKSfListView.RemainingItemsThresholdProperty, "RemainingItemsOfficeMembersThreshold");
            officeMembersList.SetBinding(WKSfListView.RemainingItemsThresholdReachedCommandProperty, "LoadMoreOfficeMembersCommand");
            officeMembersList.SetValue(WKSfListView.HeaderTemplateProperty, CreateSpacerTemplate());
            // Each list gets its own DataTemplate built from LoadDataTemplate for its empty state.
            officeMembersList.SetValue(WKSfListView.EmptyViewTemplateProperty, new DataTemplate(LoadDataTemplate));
            // Under the All condition, the list is visible only when every added binding is true;
            // here that is just IsVisibleOfficeMembers.
            var officeMembersVisibility = new MultiBinding
            {
                Converter = new VariableMultiValueConverter { ConditionType = MultiBindingCondition.All }
            };
            officeMembersVisibility.Bindings.Add(new Binding("IsVisibleOfficeMembers"));
            officeMembersList.SetBinding(IsVisibleProperty, officeMembersVisibility);
            grid.Children.Add(officeMembersList);

            var identityGroupsList = new WKSfListView();
            Grid.SetRow(identityGroupsList, 1);
            identityGroupsList.SetValue(Xamarin.Forms.Layout.PaddingProperty, new Thickness(16d, 0d, 26d, 0d));
            identityGroupsList.SetDynamicResource(WKSfListView.CustomStyleProperty, "IdentityGroupsItemStyle");
            identityGroupsList.SetBinding(WKSfListView.IsBusyProperty, "IsBusyIdentityGroups");
            identityGroupsList.SetBinding(WKSfListView.ItemsSourceProperty, "IdentityGroups");
            identityGroupsList.SetBinding(WKSfListView.RemainingItemsThresholdProperty, "RemainingItemsIdentityGroupsThreshold");
            identityGroupsList.SetBinding(WKSfListView.RemainingItemsThresholdReachedCommandProperty, "LoadMoreIdentityGroupsCommand");
            identityGroupsList.SetValue(WKSfListView.HeaderTemplateProperty, CreateSpacerTemplate());
            identityGroupsList.SetValue(WKSfListView.EmptyViewTemplateProperty, new DataTemplate(LoadDataTemplate));
            var identityGroupsVisibility = new MultiBinding
            {
                Converter = new VariableMultiValueConverter { ConditionType = MultiBindingCondition.All }
            };
            identityGroupsVisibility.Bindings.Add(new Binding("IsVisibleIdentityGroups"));
            // A second condition, so the groups list shows only if both values are true:
            // IsVisibleIdentityGroups true with HasMoreList false keeps it hidden.
            identityGroupsVisibility.Bindings.Add(new Binding("HasMoreList"));
            identityGroupsList.SetBinding(IsVisibleProperty, identityGroupsVisibility);
            grid.Children.Add(identityGroupsList);

            return grid;
        }

        /// <summary>
        /// Looks in the page's Resources first, then falls back to the application's dictionary,
        /// whose indexer throws if the key is absent there too. Values are read once, unlike the
        /// SetDynamicResource styles, which follow later resource changes.
        /// </summary>
        private object FindStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            return Application.Current.Resources[key];
        }
    }
}
