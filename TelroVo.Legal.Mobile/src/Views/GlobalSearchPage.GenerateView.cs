/*
 * Builds in code the views for the global search page's data templates. One makes a padded,
 * translated message for an empty result. The other makes a tab header whose title and bottom bar
 * are bound to each tab item. Both only assign a LoadTemplate factory, so a new view tree is built
 * each time the template is inflated, and relative bindings resolve against that item.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Controls;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using TelroVo.Core.Mobile.Abstractions.Views;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Binding = Xamarin.Forms.Binding;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class GlobalSearchPage : WKContentPageBase
    {
        private void GenerateViewForEmptyState(IDataTemplate item)
        {
            item.LoadTemplate = () =>
            {
                var emptyStateRoot = new StackLayout
                {
                    Padding = new Thickness(16, 16, 16, 0),
                };

                var emptyStateLabel = new Label
                {
                    Style = ResourcesProvider.FindAndGetValue<Style>("WkItemCaseOverviewRegular14Gray2Style"),
                    Text = (string)((IMarkupExtension)new TranslateExtension { Text = "GlobalSearch.TasksDeadlinesEmptyState" }).ProvideValue(null),
                };

                emptyStateRoot.Children.Add(emptyStateLabel);

                return emptyStateRoot;
            };
        }

        private void GenerateViewForSearch(IDataTemplate item)
        {
            item.LoadTemplate = new Func<object>(() =>
            {
                // The 2-unit row holds the indicator strip and the star row takes what remains of
                // the 56-unit height.
                var pageRoot = new Grid()
                {
                    HeightRequest = 56,
                    RowDefinitions = new RowDefinitionCollection
                    {
                        new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                        new RowDefinition { Height = new GridLength(2, GridUnitType.Absolute) },
                    },
                    ColumnDefinitions = new ColumnDefinitionCollection
                    {
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) },
                        new ColumnDefinition { Width = new GridLength(24, GridUnitType.Absolute) }
                    },
                };

                // The command is read through PageRoot's BindingContext rather than the item,
                // while the parameter binds to the item itself ("."), so a tap passes that tab to
                // ChangeSelectedTabCommand.
                pageRoot.SetBinding(TouchEffect.CommandProperty, new Binding
                {
                    Source = PageRoot,
                    Path = "BindingContext.ChangeSelectedTabCommand"
                });

                pageRoot.SetBinding(TouchEffect.CommandParameterProperty, new Binding
                {
                    Path = "."
                });

            #region Tab title

            var tabTitle = new Label
            {
                FontSize = 14,
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0,16,0,0),
            };

            // Column stays at its default 0, the Auto column; font, text and colour all come from
            // the item's properties.
            tabTitle.SetValue(Grid.RowProperty, 0);
            tabTitle.SetBinding(Label.FontFamilyProperty, new Binding { Path = "FontTitle" });

            tabTitle.SetBinding(Label.TextProperty, new Binding { Path = "Name" });
            tabTitle.SetBinding(Label.TextColorProperty, new Binding { Path = "ColorTitle" });

            pageRoot.Children.Add(tabTitle);

            #endregion Tab title

            #region Tab selected indicator

            var selectedIndicator = new StackLayout();


            #endregion Tab selected indicator

            #region Bottom Indicator

            // Row 1 is the fixed 2-unit strip, and its colour follows the item's BackgroundColor.
            selectedIndicator.SetValue(Grid.RowProperty, 1);
            selectedIndicator.SetBinding(StackLayout.BackgroundColorProperty, new Binding { Path = "BackgroundColor" });
            selectedIndicator.SetValue(StackLayout.HeightRequestProperty, 2d);
            pageRoot.Children.Add(selectedIndicator);

            #endregion Bottom Indicator

            return pageRoot;

            });
        }
    }
}
