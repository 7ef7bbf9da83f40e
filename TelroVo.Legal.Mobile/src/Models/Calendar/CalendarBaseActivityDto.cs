/*
 * Holds the fields that calendar activities share: the id, the color id and color value, the
 * linked case, a notification correlation id and the notes.
 */
using System.Collections.Generic;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Models;

namespace TelroVo.Legal.Mobile.Models.Calendar
{
    [WKModel("CalendarBaseActivity")]
    public class CalendarBaseActivityDto : WKModelBase
    {
        public int Id { get; set; }
        public int? IdColor { get; set; }
        public string Color { get; set; }
        public int? CaseId { get; set; }
        public string NotificationCorrelationId { get; set; }
        public IList<CalendarActivityNoteDto> Notes { get; set; }
        /// <summary>
        /// Stores each argument as given, and the notes list is kept by reference and may be null.
        /// The parameterless constructor below leaves every field at its default, and
        /// AppointmentFormDto's constructors chain to it.
        /// </summary>
        public CalendarBaseActivityDto(int id, int? idColor, string color, int? caseId, string notificationCorrelationId, IList<CalendarActivityNoteDto> notes)
        {
            Id = id;
            IdColor = idColor;
            Color = color;
            CaseId = caseId;
            NotificationCorrelationId = notificationCorrelationId;
            Notes = notes;
        }

        public CalendarBaseActivityDto() { }
    }
}
