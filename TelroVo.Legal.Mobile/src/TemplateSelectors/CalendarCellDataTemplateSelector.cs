/*
 * Chooses the calendar cell template for an item. Only an Appointment whose category is Hearing
 * gets HearingItemTemplate. Every other case falls back to AppointmentItemTemplate: a
 * non-Appointment or null item, a null category, the Appointment category, or any other category.
 */
namespace TelroVo.Legal.Mobile.TemplateSelectors
{
    using Xamarin.Forms;

    using TelroVo.Legal.Mobile.Models;
    using TelroVo.Legal.Mobile.Models.Calendar;


    public class CalendarCellDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate AppointmentItemTemplate { get; set; }
        public DataTemplate HearingItemTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            var eventItem = item as Appointment;

            if (eventItem != null)
            {
                // A null TypeCategory is handled before the switch, so the switch never reads
                // .Value on an empty nullable.
                if (eventItem.TypeCategory == null) return AppointmentItemTemplate;

                switch (eventItem.TypeCategory!.Value)
                {
                    case WKCalendarCategory.Appointment:
                        return AppointmentItemTemplate;
                    case WKCalendarCategory.Hearing:
                        return HearingItemTemplate;
                    default:
                        return AppointmentItemTemplate;
                }
            }
            else
            {
                return AppointmentItemTemplate;
            }
        }
    }
}
