/*
 * Model pairing a status name with its numeric status code and an optional Id.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Models;

namespace TelroVo.Legal.Mobile.Models
{
    [WKModel("CalendarAppointmentStatusSelectorDto")]
    public class CalendarAppointmentStatusSelectorDto : WKModelBase
    {
        public string Name { get; set; }

        public long Status { get; set; }

        public int? Id { get; set; }
    }
}
