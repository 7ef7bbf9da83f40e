/*
 * Holds the editable state of a calendar appointment, adding type, timing, text, owner, reminder,
 * participant and court fields to the shared activity fields of CalendarBaseActivityDto. StartDate
 * and EndDate go through DateTimeConverter in JSON. The date-only and time-only halves and
 * SelectedType are JSON-ignored, so their values reach a payload only once they are copied into
 * StartDate, EndDate and Type. A copy constructor builds a new form from an existing one.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Legal.Mobile.Models.Converters;

namespace TelroVo.Legal.Mobile.Models.Calendar
{
    [WKModel("AppointmentForm")]
    public class AppointmentFormDto : CalendarBaseActivityDto
    {
        /// <summary>
        /// IdType
        /// </summary>
        public int? Type { get; set; }

        /// <summary>
        /// Type
        /// </summary>
        [JsonIgnore]
        public CalendarActivityTypeSelectorDto SelectedType { get; set; }

        /// <summary>
        /// EventCategoryType
        /// </summary>
        public int? EventCategoryType { get; set; }

        /// <summary>
        /// Default Activity Type Folder Id. Used if no Type has been choosen.
        /// </summary>
        public int? DefaultActivityTypeId { get; set; }

        /// <summary>
        /// The converter writes Local times as UTC in round-trip form and reads text with Italian
        /// culture rules, so a blank string reads back as null.
        /// </summary>
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime? StartDate { get; set; }

        [JsonIgnore]
        public DateTime? StartDateOnly { get; set; }

        [JsonIgnore]
        public DateTime? StartTimeOnly { get; set; }

        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime? EndDate { get; set; }

        [JsonIgnore]
        public DateTime? EndDateOnly { get; set; }

        [JsonIgnore]
        public DateTime? EndTimeOnly { get; set; }

        /// <summary>
        /// Flag if is all day event.
        /// </summary>
        public bool? AllDay { get; set; }
        public string Subject { get; set; }
        public string Description { get; set; }

        public string HtmlDescription { get; set; }

        /// <summary>
        /// IdOwner
        /// </summary>
        public int? Owner { get; set; }
        public string Location { get; set; }
        public int? Reminder { get; set; }
        public DateTime? ReminderDateTime { get; set; }
        /// <summary>
        /// Starts as true for every new instance, including those the deserializer builds through
        /// the parameterless constructor, unless the payload supplies its own value, an explicit
        /// null included.
        /// </summary>
        public bool? SendNotification { get; set; } = true;

        /// <summary>
        /// List of participants.
        /// </summary>
        public IList<CalendarParticipantSelectorDto> Participants { get; set; }
        public int NextAppointmentId { get; set; }
        public bool IsPrivateEvent { get; set; }

        public string EcourtCaseNumber { get; set; }
        public int? EcourtId { get; set; }
        public CourtType EcourtType { get; set; }
        public string EcourtName { get; set; }
        public DateTime? EcourtDate { get; set; }


        public AppointmentFormDto() { }

        /// <summary>
        /// Runs the parameterless base constructor, so the base fields are copied here one by one.
        /// Notes and Participants are assigned, not cloned, so both forms share the same list
        /// instances: a participant added through one shows in the other.
        /// </summary>
        public AppointmentFormDto(AppointmentFormDto initializeAppointment)
        {
            Id = initializeAppointment.Id;
            IdColor = initializeAppointment.IdColor;
            Color = initializeAppointment.Color;
            CaseId = initializeAppointment.CaseId;
            NotificationCorrelationId = initializeAppointment.NotificationCorrelationId;
            Notes = initializeAppointment.Notes;
            Type = initializeAppointment.Type;
            EventCategoryType = initializeAppointment.EventCategoryType;
            DefaultActivityTypeId = initializeAppointment.DefaultActivityTypeId;
            // Only the combined StartDate and EndDate are copied, so on the new form
            // StartDateOnly, StartTimeOnly, EndDateOnly, EndTimeOnly and SelectedType are null.
            StartDate = initializeAppointment.StartDate;
            EndDate = initializeAppointment.EndDate;
            AllDay = initializeAppointment.AllDay;
            Subject = initializeAppointment.Subject;
            Description = initializeAppointment.Description;
            HtmlDescription = initializeAppointment.HtmlDescription;
            Owner = initializeAppointment.Owner;
            Location = initializeAppointment.Location;
            Reminder = initializeAppointment.Reminder;
            ReminderDateTime = initializeAppointment.ReminderDateTime;
            SendNotification = initializeAppointment.SendNotification;
            Participants = initializeAppointment.Participants;
            NextAppointmentId = initializeAppointment.NextAppointmentId;
            IsPrivateEvent = initializeAppointment.IsPrivateEvent;
            EcourtCaseNumber = initializeAppointment.EcourtCaseNumber;
            EcourtId = initializeAppointment.EcourtId;
            EcourtType = initializeAppointment.EcourtType;
            EcourtName = initializeAppointment.EcourtName;
            EcourtDate = initializeAppointment.EcourtDate;
        }
    }
}
