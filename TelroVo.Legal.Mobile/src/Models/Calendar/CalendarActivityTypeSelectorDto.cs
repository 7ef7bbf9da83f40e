/*
 * Describes one selectable activity type with its description, category, color, location rule and
 * location, folder id, reminder and default type. AppointmentFormDto keeps one in SelectedType but
 * sends only the int id, through Type.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Models;

namespace TelroVo.Legal.Mobile.Models.Calendar
{
    [WKModel("CalendarActivityTypeSelector")]
    public class CalendarActivityTypeSelectorDto : WKModelBase
    {
        public string Description { get; set; }
        public int? Category { get; set; }
        public CalendarColorDto Color { get; set; }
        public string LocationRule { get; set; }
        public string Location { get; set; }
        public int? IDFolder { get; set; }
        public int? Reminder { get; set; }
        public int? DefaultActivityType { get; set; }
        public int Id { get; set; }
    }
}
