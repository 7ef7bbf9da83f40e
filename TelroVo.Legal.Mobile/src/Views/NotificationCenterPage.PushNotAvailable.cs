/*
 * Builds the row template a notification list shows when push is not available: a separator line,
 * hidden on the first item, above a square bordered frame holding a centered gray label. Styles,
 * colors and the converter come from FindResource, which looks in the page's resources before the
 * application's.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class NotificationCenterPage : WKContentPageBase
    {
        private DataTemplate CreatePushNotAvailableTemplate()
        {
            // The factory runs once per realized row, so each row gets its own separator, frame
            // and label.
            return new DataTemplate(() =>
            {
                var layout = new StackLayout { Spacing = 0d };

                var separator = new BoxView { Margin = new Thickness(16d, 0d, 16d, 0d) };
                Grid.SetRow(separator, 0);
                // The binding goes through a negation converter, so the separator shows above
                // every row except the first.
                separator.SetBinding(BoxView.IsVisibleProperty, new Binding("IsFirstItem", converter: (IValueConverter)FindResource("BooleanNegationConverter")));
                separator.Style = (Style)FindResource("HorizontalSeparatorStyle");
                layout.Children.Add(separator);

                var frame = new Frame
                {
                    Margin = new Thickness(16d, 12d, 16d, 12d),
                    Padding = new Thickness(0d),
                    BorderColor = (Color)FindResource("WkGray"),
                    CornerRadius = 0f,
                    HasShadow = false,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };

                var label = new Label
                {
                    HeightRequest = 50d,
                    HorizontalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Style = (Style)FindResource("WkLabelRegular14GrayStyle"),
                    Text = "PUSH NOT AVAILABLE",
                    VerticalOptions = LayoutOptions.Center,
                    VerticalTextAlignment = TextAlignment.Center
                };

                frame.Content = label;
                layout.Children.Add(frame);
                return layout;
            });
        }

        private object FindResource(string key)
        {
            // Page-level entries win over application ones, and the null check covers a page with
            // no dictionary of its own.
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }
            return Application.Current.Resources[key];
        }
    }
}
