/*
 * Builds the row templates for the search results list. Appointment and document rows bind their
 * model to the row's own data item and always show the reference name. Their tap and three-dots
 * commands come from the page's view model, and a third template yields an empty fixed-height
 * spacer.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.Controls;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    /// <summary>
    /// Global Search Page.
    /// </summary>
    public partial class GlobalSearchPage : WKContentPageBase
    {
        private DataTemplate CreateAppointmentItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var appointmentItem = new AppointmentItem();
                // The "." path binds the whole data item rather than one of its properties.
                appointmentItem.SetBinding(AppointmentItem.AppointmentProperty, ".");
                appointmentItem.SetValue(AppointmentItem.IsVisibleReferenceNameProperty, true);
                // With source set to the page, the path reads the page's BindingContext instead of
                // the row's item, so commands reach the view model.
                appointmentItem.SetBinding(AppointmentItem.TapItemCommandProperty, new Binding("BindingContext.GoToEditAppointmentCommand", source: this));
                appointmentItem.SetBinding(AppointmentItem.TreeDotsCommandProperty, new Binding("BindingContext.OpenMenuAppointmentsCommand", source: this));
                return appointmentItem;
            });
        }

        private DataTemplate CreateDocumentItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var documentItem = new DocumentItem();
                documentItem.SetBinding(DocumentItem.DocumentProperty, ".");
                documentItem.SetValue(DocumentItem.IsVisibleReferenceNameProperty, true);
                documentItem.SetBinding(DocumentItem.TapItemCommandProperty, new Binding("BindingContext.GoToPreviewCommand", source: this));
                documentItem.SetBinding(DocumentItem.TreeDotsCommandProperty, new Binding("BindingContext.OpenMenuDocumentCommand", source: this));
                return documentItem;
            });
        }

        private static DataTemplate CreateSpacerTemplate()
        {
            // Each use creates a fresh, empty layout 8 units tall.
            return new DataTemplate(() => new StackLayout { HeightRequest = 8d });
        }
    }
}
