/*
 * Builds the template shown when the notification list has nothing to show: an empty-state item
 * whose visibility follows the Notifications collection through a converter resource, with a
 * translated subtitle.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.Controls;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class NotificationCenterPage : WKContentPageBase
    {
        private DataTemplate CreateNoDataTemplate()
        {
            // The factory runs on every instantiation of the template, so each use gets its own
            // item and its own resource lookup.
            return new DataTemplate(() =>
            {
                var emptyItem = new NoDateEmptyItem();
                emptyItem.SetValue(Xamarin.Forms.Layout.PaddingProperty, new Thickness(0, 20, 0, 0));
                emptyItem.SetBinding(
                    VisualElement.IsVisibleProperty,
                    new Binding("BindingContext.Notifications", converter: (IValueConverter)FindResource("ListIsNullOrEmptyConverter")));
                // The translation is read once into a plain string, so it is not bound and later
                // changes will not reach it.
                emptyItem.Subtitle = (string)((IMarkupExtension)new TranslateExtension { Text = "NotificationCenter.NoDataMessage" }).ProvideValue(null);
                return emptyItem;
            });
        }

    }
}
