/*
 * Builds the view for one tab header on the case details page: a two-row grid whose title and
 * underline take their text, font and colours from the bound tab item, and whose tap runs the page
 * view model's tab-change command with that item.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Core.Mobile.Abstractions.Controls;
using TelroVo.Legal.Mobile.ViewModels;
using TelroVo.Core.Mobile.Abstractions.Resources;
using TelroVo.Legal.Mobile.Resources;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class CaseDetailsPage : WKContentPageBase
    {
        private View CreateTabItemTemplate()
        {
            // The first column sizes to the title and the second is a fixed 24-unit gap; the star
            // row holds the title and the auto row holds the underline.
            var tabItem = new Grid
            {
                Margin = new Thickness(0, 0, 0, 0),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = 24 }
                },
                HeightRequest = 56,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            // PageRoot is the binding source because this grid's own binding context is the tab
            // item, not the page.
            tabItem.SetBinding(TouchEffect.CommandProperty, new Binding("BindingContext.ChangeSelectedTabCommand", source: PageRoot));
            // "." passes the bound tab item itself as the command parameter.
            tabItem.SetBinding(TouchEffect.CommandParameterProperty, new Binding("."));

            var title = new Label
            {
                Margin = new Thickness(0, 8, 0, 0),
                FontSize = 16,
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            Grid.SetRow(title, 0);
            title.SetBinding(Label.FontFamilyProperty, "FontTitle");
            title.SetBinding(Label.TextProperty, "Name");
            title.SetBinding(Label.TextColorProperty, "ColorTitle");
            tabItem.Children.Add(title);

            // The underline is 2 units tall on Android and 3 on iOS; on other platforms it keeps
            // the default HeightRequest, which leaves the height unset.
            var indicator = new StackLayout
            {
                HeightRequest = Device.RuntimePlatform == Device.Android ? 2d
                    : Device.RuntimePlatform == Device.iOS ? 3d
                    : (double)VisualElement.HeightRequestProperty.DefaultValue
            };
            Grid.SetRow(indicator, 1);
            indicator.SetBinding(VisualElement.BackgroundColorProperty, "BackgroundColor");
            tabItem.Children.Add(indicator);

            return tabItem;
        }
    }
}
