/*
 * Payload for setting up an appointment: the court-aware form, its case and the selectable
 * statuses.
 */
using System.Collections.Generic;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Legal.Mobile.Models;

namespace TelroVo.Legal.Mobile.IT.Models
{
    [WKModel("InitializeAppointment")]
    public class InitializeAppointmentDto : Mobile.Models.Calendar.InitializeAppointmentDto
    {
        /// <summary>
        /// Resolves to this namespace's AppointmentFormDto and Case, not the shared ones, because
        /// the enclosing namespace is searched before the using directives.
        /// </summary>
        public AppointmentFormDto Appointment { get; set; }
        public Case AppointmentCase { get; set; }
        public IList<CalendarAppointmentStatusSelectorDto> Statuses { get; set; }

        public InitializeAppointmentDto() : base() { }
    }
}
