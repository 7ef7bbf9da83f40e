/*
 * Builds the template that renders each appointment as an AppointmentItem, binding the appointment
 * and wiring its tap and menu commands to the page's view model.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.Controls;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class CaseOverviewPage : WKContentPageBase
    {

        private DataTemplate CreateAppointmentItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var appointmentItem = new AppointmentItem
                {
                    AutomationId = "CaseOverviewPage_AppointmentItem"
                };
                // The "." path binds the item's whole context, so the control gets the appointment
                // itself.
                appointmentItem.SetBinding(AppointmentItem.AppointmentProperty, new Binding("."));
                // Commands are read from PageRoot's BindingContext, because each item's own
                // context is the appointment.
                appointmentItem.SetBinding(AppointmentItem.TapItemCommandProperty,
                    new Binding("BindingContext.GoToEditAppointmentCommand", source: PageRoot));
                appointmentItem.SetBinding(AppointmentItem.TreeDotsCommandProperty,
                    new Binding("BindingContext.OpenMenuAppointmentsCommand", source: PageRoot));
                return appointmentItem;
            });
        }
    }
}
