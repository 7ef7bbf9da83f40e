/*
 * String keys for model types, held as compile-time constants whose values equal their own
 * identifiers through nameof. Since the strings are the identifiers, renaming a constant changes
 * its value, and ordinal comparisons are case-sensitive, so the spelling and casing here are part
 * of the value. One constant aliases another instead of having its own name. Some values are the
 * same text as keys in Features, so mixing both sets in one lookup can make them collide.
 */
namespace TelroVo.Legal.Mobile
{
    /// <summary>
    /// model names
    /// </summary>
    public static class ModelNames
    {
        /// <summary>
        /// Same text as Features.Case, as are CaseDetails, Identity and DocumentPropertiesForm
        /// below.
        /// </summary>
        public const string Case = nameof(Case);
        public const string CaseFees = nameof(CaseFees);
        public const string CaseExpenses = nameof(CaseExpenses);
        public const string CaseDisbursements = nameof(CaseDisbursements);
        public const string CaseDetails = nameof(CaseDetails);
        /// <summary>
        /// Aliases FolderAndDocument, so both constants hold "FolderAndDocument"; a lookup keyed by
        /// either finds the same entry, and a switch cannot list both as cases because the labels
        /// would be duplicates.
        /// </summary>
        public const string Document = FolderAndDocument;
        /// <summary>
        /// Declared after Document; a constant may refer to one declared later, so the order here
        /// does not matter.
        /// </summary>
        public const string FolderAndDocument = nameof(FolderAndDocument);
        public const string EmailDto = nameof(EmailDto);
        /// <summary>
        /// The casing is part of the value: "UploadDocumentDTO" differs in an ordinal comparison
        /// from a name ending in "Dto" like those further down.
        /// </summary>
        public const string UploadDocumentDTO = nameof(UploadDocumentDTO);
        public const string CaseNote = nameof(CaseNote);
        public const string User = nameof(User);
        public const string IdentityGroup = nameof(IdentityGroup);
        public const string Identity = nameof(Identity);
        public const string IdentityParty = nameof(IdentityParty);
        public const string IdentityOverview = nameof(IdentityOverview);
        public const string Appointment = nameof(Appointment);
        public const string TimesheetOverview = nameof(TimesheetOverview);
        public const string TimesheetBase = nameof(TimesheetBase);
        public const string FollowUp = nameof(FollowUp);
        public const string FollowUpAction = nameof(FollowUpAction);
        public const string FollowUpActionList = nameof(FollowUpActionList);
        public const string GlobalSearchCount = nameof(GlobalSearchCount);
        public const string SearchTask = nameof(SearchTask);
        public const string CompleteTask = nameof(CompleteTask);
        public const string CalendarOptions = nameof(CalendarOptions);
        /// <summary>
        /// Spelled differently from Features.PartecipantsSelector, so the two strings never compare
        /// equal.
        /// </summary>
        public const string ParticipantsSelector = nameof(ParticipantsSelector);
        public const string ParticipantsCaseSelector = nameof(ParticipantsCaseSelector);
        public const string ParticipantOther = nameof(ParticipantOther);
        public const string ParticipantCase = nameof(ParticipantCase);
        public const string ParticipantGroup = nameof(ParticipantGroup);
        public const string ParticipantParties = nameof(ParticipantParties);
        public const string ParticipantParty = nameof(ParticipantParty);
        public const string Notification = nameof(Notification);
        public const string NotificationFollowUp = nameof(NotificationFollowUp);
        public const string NotificationEvent = nameof(NotificationEvent);
        public const string NotificationEventReminder = nameof(NotificationEventReminder);
        public const string InitializeAppointment = nameof(InitializeAppointment);
        /// <summary>
        /// The Dto suffix belongs to the key, so callers must include it exactly as written.
        /// </summary>
        public const string InitializeTimesheetFormDto = nameof(InitializeTimesheetFormDto);
        public const string TimesheetFormSaveDto = nameof(TimesheetFormSaveDto);
        public const string TimesheetHoursDto = nameof(TimesheetHoursDto);
        public const string TimesheetFormDto = nameof(TimesheetFormDto);
        public const string FeeTableDto = nameof(FeeTableDto);
        public const string AppointmentForm = nameof(AppointmentForm);
        public const string TinyAppointmentFormDto = nameof(TinyAppointmentFormDto);
        public const string DocumentFormDto = nameof(DocumentFormDto);
        public const string DocumentPropertiesBase = nameof(DocumentPropertiesBase);
        public const string DocumentPropertiesForm = nameof(DocumentPropertiesForm);
        public const string CalendarBaseActivity = nameof(CalendarBaseActivity);
        public const string CalendarActivityNote = nameof(CalendarActivityNote);
        public const string CalendarParticipantSelector = nameof(CalendarParticipantSelector);
        public const string CommonIdentityBase = nameof(CommonIdentityBase);
        public const string CalendarColor = nameof(CalendarColor);
        public const string CalendarActivityTypeFolders = nameof(CalendarActivityTypeFolders);
        public const string CalendarActivityTypeSelector = nameof(CalendarActivityTypeSelector);
        public const string CalendarAppointmentStatusSelectorDto = nameof(CalendarAppointmentStatusSelectorDto);
        public const string CreateAppointment = nameof(CreateAppointment);
        public const string InitializeTask = nameof(InitializeTask);
        public const string TaskStatusSelector = nameof(TaskStatusSelector);
        public const string CalendarLinkedTask = nameof(CalendarLinkedTask);
        public const string CalendarParentTask = nameof(CalendarParentTask);
        public const string TaskFormDto = nameof(TaskFormDto);
        public const string TaskPriority = nameof(TaskPriority);
        public const string CalendarActivityPreterm = nameof(CalendarActivityPreterm);
        public const string NotificationSettings = nameof(NotificationSettings);
        /// <summary>
        /// Like every entry here except Document, its value is the identifier itself:
        /// "AgendaAppointment".
        /// </summary>
        public const string AgendaAppointment = nameof(AgendaAppointment);
    }
}
