/*
 * Extends the shared calendar appointment form with court fields (court order, status, origin
 * date, court name, court case number and instructor judge). The copy constructor builds a new
 * form from an existing one by assigning each listed property, inherited ones included, so a
 * populated form can be duplicated before editing.
 */
using System;
using TelroVo.Core.Mobile.Abstractions.Annotations;

namespace TelroVo.Legal.Mobile.IT.Models
{
    [WKModel("AppointmentForm")]
    public class AppointmentFormDto : Mobile.Models.Calendar.AppointmentFormDto
    {
        public AppointmentFormDto() : base() { }

        /// <summary>
        /// The base parameterless constructor runs implicitly first, then every property below is
        /// assigned from the source one at a time. A null source throws NullReferenceException on
        /// the first read. A property added to this class or its base is not copied unless it is
        /// also assigned here, so the copy would keep that property's default.
        /// </summary>
        public AppointmentFormDto(AppointmentFormDto initializeAppointment)
        {
            this.Id = initializeAppointment.Id;
            this.IdColor = initializeAppointment.IdColor;
            this.Color = initializeAppointment.Color;
            this.CaseId = initializeAppointment.CaseId;
            this.NotificationCorrelationId = initializeAppointment.NotificationCorrelationId;
            this.Notes = initializeAppointment.Notes;
            this.Type = initializeAppointment.Type;
            this.EventCategoryType = initializeAppointment.EventCategoryType;
            this.DefaultActivityTypeId = initializeAppointment.DefaultActivityTypeId;
            this.StartDate = initializeAppointment.StartDate;
            this.EndDate = initializeAppointment.EndDate;
            this.AllDay = initializeAppointment.AllDay;
            this.Subject = initializeAppointment.Subject;
            this.Description = initializeAppointment.Description;
            this.HtmlDescription = initializeAppointment.HtmlDescription;
            this.Owner = initializeAppointment.Owner;
            this.Location = initializeAppointment.Location;
            this.Reminder = initializeAppointment.Reminder;
            this.ReminderDateTime = initializeAppointment.ReminderDateTime;
            this.SendNotification = initializeAppointment.SendNotification;
            this.Participants = initializeAppointment.Participants;
            this.NextAppointmentId = initializeAppointment.NextAppointmentId;
            this.IsPrivateEvent = initializeAppointment.IsPrivateEvent;
            this.EcourtCaseNumber = initializeAppointment.EcourtCaseNumber;
            this.EcourtId = initializeAppointment.EcourtId;
            this.EcourtType = initializeAppointment.EcourtType;
            this.EcourtName = initializeAppointment.EcourtName;
            this.EcourtDate = initializeAppointment.EcourtDate;
            this.CourtOrder = initializeAppointment.CourtOrder;
            this.AppointmentStatusID = initializeAppointment.AppointmentStatusID;
            this.OriginDate = initializeAppointment.OriginDate;
            this.CourtName = initializeAppointment.CourtName;
            this.CourtCaseNumber = initializeAppointment.CourtCaseNumber;
            this.InstructorJudge = initializeAppointment.InstructorJudge;
        }

        /// <summary>
        /// Court-specific fields that the base form lacks; all are optional, so strings may be null
        /// and the status and origin date are nullable.
        /// </summary>
        public string CourtOrder { get; set; }
        public int? AppointmentStatusID { get; set; }
        public DateTime? OriginDate { get; set; }
        public string CourtName { get; set; }
        public string CourtCaseNumber { get; set; }

        public string InstructorJudge { get; set; }

    }
}
