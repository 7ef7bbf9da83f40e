/*
 * String keys for app features, held as compile-time constants so they can serve as attribute
 * arguments, switch labels or x:Static values. Each value equals the constant's own identifier,
 * because nameof yields that identifier. Renaming a field therefore also changes the string it
 * holds, and any stored or compared value must change with it. Several values also appear in
 * ModelNames, so the same text can be both a feature key and a model key.
 */
namespace TelroVo.Legal.Mobile
{
    /// <summary>
    /// app feature names
    /// </summary>
    public static class Features
    {
        /// <summary>
        /// Written as a literal instead of nameof, but its text matches the identifier, so it
        /// behaves like the others.
        /// </summary>
        public const string DocumentLoading = "DocumentLoading";

        public const string Case = nameof(Case);
        public const string ToDos = nameof(ToDos);
        public const string Calendar = nameof(Calendar);
        public const string Identities = nameof(Identities);
        public const string Timesheet = nameof(Timesheet);
        public const string Demo = nameof(Demo);
        public const string NotificationCenter = nameof(NotificationCenter);

        public const string CaseDetails = nameof(CaseDetails);
        public const string CaseOverview = nameof(CaseOverview);
        public const string CaseEdit = nameof(CaseEdit);
        public const string TimesheetForm = nameof(TimesheetForm);
        public const string AppointmentHearingForm = nameof(AppointmentHearingForm);
        public const string TaskForm = nameof(TaskForm);
        public const string LinkedTaskForm = nameof(LinkedTaskForm);
        public const string DocumentForm = nameof(DocumentForm);
        public const string PdfViewer = nameof(PdfViewer);
        public const string NewCaseNote = nameof(NewCaseNote);
        public const string NewFollowUp = nameof(NewFollowUp);
        public const string DocumentPropertiesForm = nameof(DocumentPropertiesForm);

        public const string IdentityForm = nameof(IdentityForm);

        public const string Identity = nameof(Identity);
        public const string EditIdentity = nameof(EditIdentity);

        public const string GlobalSearch = nameof(GlobalSearch);
        public const string CaseSelector = nameof(CaseSelector);
        public const string IdentitySelector = nameof(IdentitySelector);
        /// <summary>
        /// Callers must match this exact spelling; it is a different string from
        /// ModelNames.ParticipantsSelector.
        /// </summary>
        public const string PartecipantsSelector = nameof(PartecipantsSelector);
        public const string OfficeMemberSelector = nameof(OfficeMemberSelector);
        public const string FolderAndDocumentSelector = nameof(FolderAndDocumentSelector);
    }
}
