/*
 * Carries three appointment fields, Id, EventCategoryType and CaseId, with the same names and
 * types they have on AppointmentFormDto and its base, and none of the other form fields.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Models;

namespace TelroVo.Legal.Mobile.Models.Calendar
{
    [WKModel("TinyAppointmentFormDto")]
    public class TinyAppointmentFormDto : WKModelBase
    {
        public int Id { get; set; }

        public int? EventCategoryType { get; set; }

        public int? CaseId { get; set; }
    }
}
