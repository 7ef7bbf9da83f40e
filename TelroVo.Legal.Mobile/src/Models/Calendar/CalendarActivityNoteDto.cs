/*
 * Holds one note on a calendar activity: the author's name, id and image, the text content, the
 * last edit time and the note state. CalendarBaseActivityDto keeps a list of these in Notes.
 */
using System;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Models;

namespace TelroVo.Legal.Mobile.Models.Calendar
{
    [WKModel("CalendarActivityNote")]
    public class CalendarActivityNoteDto : WKModelBase
    {
        public string Author { get; set; }
        public int? AuthorId { get; set; }
        public string AuthorImg { get; set; }
        public string Content { get; set; }
        public DateTime? LastEditDate { get; set; }
        public CalendarNoteState NoteState { get; set; }
    }
}
