/*
 * Builds two row templates for the notification center page: an empty 20-unit spacer and a
 * description label whose style is found in page resources, then application resources.
 */
using System.ComponentModel;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class NotificationCenterPage : WKContentPageBase
    {
        private DataTemplate CreateSpacerTemplate()
        {
            return new DataTemplate(() => new StackLayout
            {
                HeightRequest = 20d
            });
        }

        private DataTemplate CreateDescriptionTemplate()
        {
            return new DataTemplate(() =>
            {
                // The style is looked up each time the template creates a label, not when the
                // template is built.
                var label = new Label
                {
                    Margin = new Thickness(16d, 16d, 16d, 16d),
                    Style = (Style)FindStaticResource("WKSelectedItem")
                };
                // The "Description" path resolves against whatever item becomes the label's
                // binding context.
                label.SetBinding(Label.TextProperty, "Description");
                return label;
            });
        }

        private object FindStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            // Reached when the page has no such key; the application dictionary's indexer throws
            // if the key is absent there too.
            return Application.Current.Resources[key];
        }
    }
}
