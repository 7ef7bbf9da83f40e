/*
 * Builds the calendar page's list templates: appointment items drawn as a coloured band with their
 * subject, thin spacer rows between items, and a footer loading indicator. Each template wraps a
 * factory lambda, so every item gets freshly created views bound to that item's own binding
 * context.
 */
using System.Collections.Generic;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Controls;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    /// <summary>
    /// Calendar Page
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CalendarPage : WKContentPageBase
    {
        /// <summary>
        /// Appointment shown as its subject on a band in the label colour.
        /// </summary>
        private DataTemplate CreateAppointmentTemplate()
        {
            // Bindings here resolve against each item, which must expose Label.Color and
            // Appointment.Subject.
            return new DataTemplate(() =>
            {
                var layout = new StackLayout();
                layout.SetBinding(VisualElement.BackgroundColorProperty, "Label.Color");

                var subject = new Label
                {
                    Margin = new Thickness(4, 0, 0, 0),
                    Style = (Style)FindStaticResource("WkCalendarRegular11BlackStyle")
                };
                subject.SetBinding(Label.TextProperty, "Appointment.Subject");
                // The text colour comes from the same Label.Color value as the band's background,
                // run through the FullDayTextColorConverter resource.
                subject.SetBinding(
                    Label.TextColorProperty,
                    "Label.Color",
                    converter: (IValueConverter)FindStaticResource("FullDayTextColorConverter"));
                subject.VerticalOptions = LayoutOptions.Center;

                layout.Children.Add(subject);
                return layout;
            });
        }

        /// <summary>
        /// Thin transparent row used to separate list items.
        /// </summary>
        private DataTemplate CreateSeparatorTemplate()
        {
            return new DataTemplate(() =>
            {
                var cell = new ViewCell();
                // The 2-unit transparent grid adds spacing only, with no content, so the list
                // background shows through.
                var grid = new Grid
                {
                    BackgroundColor = Color.Transparent,
                    HeightRequest = 2d
                };
                cell.View = grid;
                return cell;
            });
        }

        /// <summary>
        /// Loading indicator shown at the end of the list.
        /// </summary>
        private DataTemplate CreateFooterTemplate()
        {
            return new DataTemplate(() =>
            {
                var loading = new WKLoading();
                // The indicator is busy while FooterIndicatorIsVisible on the footer's binding
                // context is true.
                loading.SetBinding(WKLoading.IsBusyProperty, "FooterIndicatorIsVisible");
                return loading;
            });
        }

    }
}
