/*
 * Builds the client contacts views for the case overview page in code: a tree-view root row, a
 * skeleton placeholder and an empty-state message. The builders get their styles and converters
 * from FindStaticResource. It checks the page's resources first, then the application's, and
 * throws if neither has the key. The root row's bindings expect a binding context that exposes
 * IsFirstItem, IsLastItem and RootName.
 */
using System.Collections.Generic;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.Behaviors;
using TelroVo.Legal.Mobile.Controls;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class CaseOverviewPage : WKContentPageBase
    {
        #region Templates

        /// <summary>
        /// Builds a row of three auto-height rows. The top spacer shows on every item except the
        /// first, and the bottom spacer shows only on the last. For a single item, both IsFirstItem
        /// and IsLastItem are true, so the top spacer is hidden and the 24-unit bottom spacer
        /// shows.
        /// </summary>
        private View CreateTreeViewRootItem()
        {
            var grid = new Grid
            {
                Margin = new Thickness(0),
                Padding = new Thickness(20, 20, 16, 0),
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };

            var topSpacer = new StackLayout { HeightRequest = 12 };
            Grid.SetRow(topSpacer, 0);
            topSpacer.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("IsFirstItem", converter: (IValueConverter)FindStaticResource("BooleanNegationConverter")));
            grid.Children.Add(topSpacer);

            var rootNameLabel = new Label
            {
                Style = (Style)FindStaticResource("WkTreeViewRootMedium16DarkGrayStyle")
            };
            Grid.SetRow(rootNameLabel, 1);
            rootNameLabel.SetBinding(Label.TextProperty, "RootName");
            grid.Children.Add(rootNameLabel);

            var bottomSpacer = new StackLayout { HeightRequest = 24 };
            Grid.SetRow(bottomSpacer, 2);
            bottomSpacer.SetBinding(VisualElement.IsVisibleProperty, "IsLastItem");
            grid.Children.Add(bottomSpacer);

            return grid;
        }

        private View CreateSkeletonItem()
        {
            return new SkeletonItem();
        }

        private View CreateClientContactsEmptyState()
        {
            var layout = new StackLayout
            {
                Padding = new Thickness(16, 0, 16, -16)
            };

            var emptyStateLabel = new Label
            {
                Style = (Style)FindStaticResource("WkItemCaseOverviewRegular14Gray2Style"),
                Text = (string)((IMarkupExtension)new TranslateExtension { Text = "Case.Overview.ClientContactsEmptyState" }).ProvideValue(null)
            };
            layout.Children.Add(emptyStateLabel);

            return layout;
        }

        /// <summary>
        /// Because the page resources are checked first, a page-level key takes precedence over an
        /// application key with the same name. A key found in neither throws KeyNotFoundException
        /// out of whichever builder asked for it.
        /// </summary>
        private object FindStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;

            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;

            throw new KeyNotFoundException($"StaticResource not found for key {key}");
        }

        #endregion
    }
}
