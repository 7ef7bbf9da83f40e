/*
 * Builds in code the row shown for one menu item, with an icon and a description inside a tappable
 * effects view. The icon's glyph and colour follow the item's Selected value through app-level
 * converters, and a touch passes the bound item to the page's touch-down handler.
 */
using Syncfusion.XForms.EffectsView;
using TelroVo.Core.Mobile.Abstractions.Views;
using Xamarin.Forms;


namespace TelroVo.Legal.Mobile.Views
{
    public partial class CalendarPage : WKContentPageBase
    {
        /// <summary>
        /// Each call builds a new, separate tree of controls and returns it as the row's root.
        /// </summary>
        object LoadDataTemplate()
        {
            var iconLabel = new Label
            {
                FontSize = 16,
                Style = (Style)Application.Current.Resources["WkContextualMenuIconFontStyle"]
            };
            Grid.SetColumn(iconLabel, 0);
            iconLabel.SetBinding(Label.TextProperty,
                new Binding("Selected", converter: (IValueConverter)Application.Current.Resources["SelectedMenuItemToIconConverter"]));
            iconLabel.SetBinding(Label.TextColorProperty,
                new Binding("Selected", converter: (IValueConverter)Application.Current.Resources["SelectedMenuItemToColorConverter"]));

            var descriptionLabel = new Label
            {
                Style = (Style)Application.Current.Resources["WkContextualMenuRegular14BlackStyle"]
            };
            Grid.SetColumn(descriptionLabel, 1);
            descriptionLabel.SetBinding(Label.TextProperty, "Description");

            var grid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = 20 },
                    new ColumnDefinition { Width = GridLength.Star }
                },
                ColumnSpacing = 8,
                HeightRequest = 44,
                Children =
                {
                    iconLabel,
                    descriptionLabel
                }
            };

            var effectsView = new SfEffectsView
            {
                Content = grid
            };
            effectsView.TouchDown += SfEffectsView_TouchDown;
            // The "." path binds the parameter to the whole binding context, so the handler
            // receives the row's item itself.
            effectsView.SetBinding(SfEffectsView.TouchDownCommandParameterProperty, ".");

            return effectsView;
        }
    }
}
