using System.Collections.Generic;
using System.Text.Json.Serialization;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Models;
using TelroVo.Legal.Mobile.Models.Appointments;

namespace TelroVo.Legal.Mobile.Models.Calendar
{
    /// <summary>
    /// ActiviyTypes is the serialized folder tree for the picker modal. AvailableActiviyTypes is
    /// JsonIgnore'd, so it is never filled by deserialization and has to be set in code.
    /// </summary>
    [WKModel("InitializeAppointment")]
    public class InitializeAppointmentDto : WKModelBase
    {
        /// <summary>
        /// Appointment being initialized or modified.
        /// </summary>
        public AppointmentFormDto Appointment { get; set; }

        /// <summary>
        /// Owner <see cref="Identity"/> of the appointment.
        /// </summary>
        public Identity AppointmentOwner { get; set; }

        /// <summary>
        /// The <see cref="Case"/> of the appointment.
        /// </summary>
        public Case AppointmentCase { get; set; }

        /// <summary>
        /// The <see cref="CalendarActivityTypeFoldersDto"/> list for Types Picker modal.
        /// </summary>
        public IEnumerable<CalendarActivityTypeFoldersDto> ActiviyTypes { get; set; }

        /// <summary>
        /// The <see cref="CalendarActivityTypeSelectorDto"/> list for Types Picker.
        /// </summary>
        [JsonIgnore]
        public List<CalendarActivityTypeSelectorDto> AvailableActiviyTypes { get; set; }

        /// <summary>
        /// List of available colors.
        /// </summary>
        public IEnumerable<CalendarColorDto> AvailableColors { get; set; }

        /// <summary>
        /// Agenda Settings.
        /// </summary>
        public CalendarOptionsDto Settings { get; set; }
    }
}
