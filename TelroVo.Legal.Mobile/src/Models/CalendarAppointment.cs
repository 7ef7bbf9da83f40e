/*
 * Flat calendar entry built either from separate values or from an Appointment, with the color
 * parsed into a Xamarin.Forms.Color when the entry is created.
 */
using TelroVo.Legal.Mobile.Models.Calendar;
using System;
using Xamarin.Forms;
using TelroVo.Core.Mobile.Abstractions.Helpers;

namespace TelroVo.Legal.Mobile.Models
{
    public class CalendarAppointment
    {
        public int Id { get; set; }
        public DateTime? Start { get; set; }
        public DateTime? End { get; set; }
        public string Subject { get; set; }
        public int LabelId { get; set; }
        public string Location { get; set; }
        public Xamarin.Forms.Color Color { get; set; }
        public string ColorHex { get; set; }
        public string Caption { get; set; }
        public bool? AllDay { get; set; }
        public ActivityTypeIcon activityTypeIcon { get; set; }
        public WKCalendarCategory? TypeCategory { get; set; }
        /// <summary>
        /// The internal setter means only code in this assembly can replace the Case after
        /// construction.
        /// </summary>
        public Case Case { get; internal set; }

        public CalendarAppointment(int id, DateTime startTime, DateTime endTime, string subject, int labelId, string location, string colorHex, bool AllDay, ActivityTypeIcon activityTypeIcon, WKCalendarCategory? typeCategory, Case @case, string referenceName)
        {
            Id = id;
            Start = startTime;
            End = endTime;
            Subject = subject;
            LabelId = labelId;
            // A null or empty hex falls back to WkGray4 here, while the Appointment constructor
            // below falls back to WkGray3.
            Color = !string.IsNullOrEmpty(colorHex) ? Xamarin.Forms.Color.FromHex(colorHex) : Utilities.GetColorFromStyleKey("WkGray4");
            ColorHex = colorHex;
            Location = location ?? string.Empty;
            // The parameter is named AllDay, so this. is needed to reach the property.
            this.AllDay = AllDay;
            this.activityTypeIcon = activityTypeIcon;
            TypeCategory = typeCategory;
            Case = @case;
            Caption = referenceName;
        }

        public CalendarAppointment(Appointment appointment)
        {
            Id = (int)appointment.Id;
            Start = appointment.StartingDateTime;
            End = appointment.EndingDateTime;
            Subject = appointment.Subject;
            // Appointment.ColorHex substitutes the WkGray3 hex when it is blank, so an appointment
            // without its own color normally arrives here already holding that hex.
            Color = !string.IsNullOrEmpty(appointment.ColorHex) ? Xamarin.Forms.Color.FromHex(appointment.ColorHex) : Utilities.GetColorFromStyleKey("WkGray3");
            ColorHex = appointment.ColorHex;
            Location = appointment.Location ?? string.Empty;
            AllDay = appointment.AllDay;
            activityTypeIcon = appointment.ActivityTypeIcon;
            TypeCategory = appointment.TypeCategory;
            Case = appointment.Case;
            // The caption is the case's ReferenceName, or an empty string when there is no Case or
            // the name is null.
            Caption = appointment.Case?.ReferenceName ?? "";
        }
    }
}
