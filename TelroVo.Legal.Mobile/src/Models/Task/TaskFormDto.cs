using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Legal.Mobile.Models.Calendar;
using TelroVo.Legal.Mobile.Models.Converters;

namespace TelroVo.Legal.Mobile.Models.Task
{
    /// <summary>
    /// Form model for creating and editing a task. The copy constructor copies every field so an
    /// edit can work on a separate instance from the one it was opened with.
    /// </summary>
    [WKModel("TaskFormDto")]
    public class TaskFormDto : CalendarBaseActivityDto
    {
        #region Properties

        public CalendarActivityTypeSelectorDto Type { get; set; }

        /// <summary>
        /// Kept out of JSON, so it only holds the form's current selection; what is serialized is
        /// Type.
        /// </summary>
        [JsonIgnore]
        public CalendarActivityTypeSelectorDto SelectedType { get; set; }

        /// <summary>
        /// Kept out of JSON; it only holds the case picker state and is not carried over by the
        /// copy constructor.
        /// </summary>
        [JsonIgnore]
        public GenericComboBoxSelection<Legal.Mobile.Models.Case> CaseComboSelection { get; set; }

        #endregion

        /// <summary>
        /// Copies member by member; reference members such as Type, SelectedType, LinkedTasks and
        /// Parent are shared with the source task, so changing their contents affects both
        /// instances. A null task throws before anything is set.
        /// </summary>
        public TaskFormDto(TaskFormDto task) : base(task.Id, task.IdColor, task.Color, task.CaseId, task.NotificationCorrelationId, task.Notes)
        {
            Type = task.Type;
            SelectedType = task.SelectedType;
            TaskType = task.TaskType;
            TaskTypeName = task.TaskTypeName;
            TaskTypeId = task.TaskTypeId;
            TaskCategory = task.TaskCategory;
            TaskDefaultActivityTypeId = task.TaskDefaultActivityTypeId;
            Description = task.Description;
            Location = task.Location;
            OwnerId = task.OwnerId;
            OwnerGroupId = task.OwnerGroupId;
            OwnerFullName = task.OwnerFullName;
            OwnerFirstName = task.OwnerFirstName;
            OwnerLastName = task.OwnerLastName;
            OwnerMiddleName = task.OwnerMiddleName;
            Subject = task.Subject;
            CaseReference = task.CaseReference;
            CaseName = task.CaseName;
            CaseDescription = task.CaseDescription;
            Reminder = task.Reminder;
            DueDate = task.DueDate;
            ReminderDueDate = task.ReminderDueDate;
            FulfilmentDate = task.FulfilmentDate;
            Priority = task.Priority;
            CreationDate = task.CreationDate;
            CreationUserID = task.CreationUserID;
            TaskStatus = task.TaskStatus;
            // The same list instance as the source, so adding or removing linked tasks on the copy
            // also changes the original.
            LinkedTasks = task.LinkedTasks;
            TaskStatusID = task.TaskStatusID;
            Parent = task.Parent;
            IDActivity = task.IDActivity;
            Status = task.Status;
            IsPrivateTask = task.IsPrivateTask;
            EcourtCaseNumber = task.EcourtCaseNumber;
            EcourtId = task.EcourtId;
            EcourtType = task.EcourtType;
            EcourtName = task.EcourtName;
            EcourtDate = task.EcourtDate;
        }

        public TaskFormDto()
        {
        }

        /// <summary>
        /// The icon enum for the activity type, separate from the name and id below.
        /// </summary>
        public ActivityTypeIcon TaskType { get; set; }

        /// <summary>
        /// Activity type
        /// </summary>
        public string TaskTypeName { get; set; }

        /// <summary>
        /// Id of the related activity type.
        ///
        /// Can be null.
        ///
        /// It also available on calendar dto
        /// </summary>
        public int? TaskTypeId { get; set; }

        /// <summary>
        /// Integer number corresponding to the activity category. It is available only when the activity is related to an Elexys case, otherwise value is null
        /// </summary>
        public int? TaskCategory { get; set; }

        /// <summary>
        /// When TaskCategory is null (that is, the activity is not related to an Elexys case) we have to obtain the category from the default activity type
        /// </summary>
        public int? TaskDefaultActivityTypeId { get; set; }

        /// <summary>
        /// Activity description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Activity location
        /// </summary>
        public string Location { get; set; }

        /// <summary>
        /// The identity of the person to whom the activity is assigned
        /// </summary>
        public int? OwnerId { get; set; }

        /// <summary>
        /// If the activity is assigned to a group it indicates the id of the group
        /// </summary>
        public int? OwnerGroupId { get; set; }

        public string OwnerFullName { get; set; }

        public string OwnerFirstName { get; set; }

        public string OwnerLastName { get; set; }

        public string OwnerMiddleName { get; set; }

        /// <summary>
        /// Activity subject
        /// </summary>
        public string Subject { get; set; }

        public string CaseReference { get; set; }

        /// <summary>
        /// It represents the case title.
        /// </summary>
        public string CaseName { get; set; }

        public string CaseDescription { get; set; }

        /// <summary>
        /// Specifies the amount of time before the due date/time to set the Reminder property to YES.
        ///
        /// Possible values are:
        ///
        /// 0 (i.e. Type.config.ReminderAfterIn = 0; Type.config.ReminderToBeRemindedOn = 0 and ReminderDueDate = DueDate);
        /// 5 (i.e. Type.config.ReminderAfterIn = 0; Type.config.ReminderToBeRemindedOn = 5 and ReminderDueDate = DueDate - 5m);
        /// -5 (i.e. Type.config.ReminderAfterIn = 2; Type.config.ReminderToBeRemindedOn = 5 and ReminderDueDate = DueDate + 5m);
        /// 15 (i.e. Type.config.ReminderAfterIn = 0; Type.config.ReminderToBeRemindedOn = 15 and ReminderDueDate = DueDate - 15m);
        /// -15 (i.e. Type.config.ReminderAfterIn = 2; Type.config.ReminderToBeRemindedOn = 15 and ReminderDueDate = DueDate + 15m)
        /// 30 (i.e. Type.config.ReminderAfterIn = 0; Type.config.ReminderToBeRemindedOn = 30 and ReminderDueDate = DueDate - 30m);
        /// -30 (i.e. Type.config.ReminderAfterIn = 2; Type.config.ReminderToBeRemindedOn = 30 and ReminderDueDate = DueDate + 30m);
        /// 60 (i.e. Type.config.ReminderAfterIn = 1; Type.config.ReminderToBeRemindedOn = 1 and ReminderDueDate = DueDate - 1h);
        /// -60 (i.e. Type.config.ReminderAfterIn = 2; Type.config.ReminderToBeRemindedOn = 1 and ReminderDueDate = DueDate + 1h);
        /// 120 (i.e. Type.config.ReminderAfterIn = 1; Type.config.ReminderToBeRemindedOn = 2 and ReminderDueDate = DueDate - 2h);
        /// -120 (i.e. Type.config.ReminderAfterIn = 2; Type.config.ReminderToBeRemindedOn = 2 and ReminderDueDate = DueDate + 2h)
        /// 300 (i.e. Type.config.ReminderAfterIn = 1; Type.config.ReminderToBeRemindedOn = 5 and ReminderDueDate = DueDate - 5h);
        /// -300 (i.e. Type.config.ReminderAfterIn = 2; Type.config.ReminderToBeRemindedOn = 5 and ReminderDueDate = DueDate + 5h);
        /// 1440 (i.e. Type.config.ReminderAfterIn = 1; Type.config.ReminderToBeRemindedOn = 24 and ReminderDueDate = DueDate - 24h);
        /// -1440 (i.e. Type.config.ReminderAfterIn = 2; Type.config.ReminderToBeRemindedOn = 24 and ReminderDueDate = DueDate + 24h)
        /// 2880 (i.e. Type.config.ReminderAfterIn = 1; Type.config.ReminderToBeRemindedOn = 2 and ReminderDueDate = DueDate - 2d);
        /// -2880 (i.e. Type.config.ReminderAfterIn = 2; Type.config.ReminderToBeRemindedOn = 2 and ReminderDueDate = DueDate + 2d)
        /// 4320 (i.e. Type.config.ReminderAfterIn = 1; Type.config.ReminderToBeRemindedOn = 3 and ReminderDueDate = DueDate - 3d);
        /// -4320 (i.e. Type.config.ReminderAfterIn = 2; Type.config.ReminderToBeRemindedOn = 3 and ReminderDueDate = DueDate + 3d)
        /// 5760 (i.e. Type.config.ReminderAfterIn = 1; Type.config.ReminderToBeRemindedOn = 4 and ReminderDueDate = DueDate - 4d);
        /// -5760 (i.e. Type.config.ReminderAfterIn = 2; Type.config.ReminderToBeRemindedOn = 4 and ReminderDueDate = DueDate + 4d)
        /// 7200 (i.e. Type.config.ReminderAfterIn = 1; Type.config.ReminderToBeRemindedOn = 5 and ReminderDueDate = DueDate - 5d);
        /// -7200 (i.e. Type.config.ReminderAfterIn = 2; Type.config.ReminderToBeRemindedOn = 5 and ReminderDueDate = DueDate + 5d).
        ///
        /// Infinity number (i.e. Type.config.ReminderAfterIn = 0; Type.config.ReminderToBeRemindedOn = 15 and ReminderDueDate = DueDate) should be sent with value = Number.POSITIVE_INFINITY and config = 900 (15m)
        /// </summary>
        public int? Reminder { get; set; }

        /// <summary>
        /// Due date for the activity
        /// </summary>
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime? DueDate { get; set; }

        /// <summary>
        /// Allows to set a different execution date for the reminder pop-up.
        ///
        /// It is calculated and filled by DS on the basis of given ReminderReminderOffset.
        /// </summary>
        public DateTime? ReminderDueDate { get; set; }

        /// <summary>
        /// Unlike DueDate and CreationDate, this has no DateTimeConverter and uses the serializer's
        /// default date format.
        /// </summary>
        public DateTime? FulfilmentDate { get; set; }

        /// <summary>
        /// Activity priority.
        /// 2 = Low,
        /// 1 = Medium,
        /// 0 = High
        /// </summary>
        public int? Priority { get; set; }

        /// <summary>
        /// Uses the same custom converter as DueDate, so both dates are written in the same format.
        /// </summary>
        [JsonConverter(typeof(DateTimeConverter))]
        public DateTime? CreationDate { get; set; }

        public int? CreationUserID { get; set; }

        /// <summary>
        /// Kept next to TaskStatusID and Status; the copy constructor copies all three without
        /// checking that they agree.
        /// </summary>
        public int? TaskStatus { get; set; }

        public IList<CalendarLinkedTaskDto> LinkedTasks { get; set; }

        public int? TaskStatusID { get; set; }

        /// <summary>
        /// It represents the parent task.
        /// </summary>
        public CalendarParentTaskDto Parent { get; set; }

        public int? IDActivity { get; set; }

        public string Status { get; set; }

        /// <summary>
        /// Not nullable, so a payload without this field reads as false.
        /// </summary>
        public bool IsPrivateTask { get; set; }

        public string EcourtCaseNumber { get; set; }

        public int? EcourtId { get; set; }

        /// <summary>
        /// Enum value; a missing field deserializes as the enum's default member.
        /// </summary>
        public CourtType EcourtType { get; set; }

        public string EcourtName { get; set; }

        /// <summary>
        /// No custom converter here either, unlike DueDate.
        /// </summary>
        public DateTime? EcourtDate { get; set; }
    }
}
