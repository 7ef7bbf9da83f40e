/*
 * Defines a flat set of public string constants used as identifier keys, grouped with #region into
 * side menu actions, navigation bars, pages, list items and forms. Each value is spelled exactly
 * as its field name. There are no methods, no state and no required order of calls, so other code
 * only reads these values. C# forbids two members with the same name in one class, and every value
 * repeats its name, so the strings are all distinct. Each value is const, so it is copied into any
 * assembly that references it at compile time, and a changed value reaches that assembly only
 * after it is rebuilt.
 */
using System;

namespace TelroVo.Legal.Mobile.Resources
{
    /// <summary>
    /// Static, so it cannot be instantiated or inherited, and members are read as
    /// AutomationId.Name. A #region is only an editor outline and has no effect on the compiled
    /// class, so moving a constant between regions changes no value.
    /// </summary>
    public static class AutomationId
    {
        #region Side Menu Actions
        /// <summary>
        /// Case Detail Open Detail Action menu
        /// </summary>
        public const string ActionMenu_CaseDetails = "ActionMenu_CaseDetails";
        /// <summary>
        /// Case Detail Show Linked Cases Action
        /// </summary>
        public const string ActionMenu_ShowLinkedCases = "ActionMenu_ShowLinkedCases";
        /// <summary>
        /// Case Item Open Action
        /// </summary>
        public const string ActionMenu_Case_Open = "ActionMenu_Case_Open";
        /// <summary>
        /// Document actions follow the ActionMenu_&lt;Entity&gt;_&lt;Action&gt; pattern. A new
        /// action stays unique as long as its value again matches its field name, for example a
        /// field ActionMenu_Document_Delete with the value "ActionMenu_Document_Delete".
        /// </summary>
        public const string ActionMenu_Document_SaveProperties = "ActionMenu_Document_SaveProperties";
        public const string ActionMenu_Document_Preview = "ActionMenu_Document_Preview";
        public const string ActionMenu_Document_EditProperties = "ActionMenu_Document_EditProperties";
        public const string ActionMenu_Document_Share = "ActionMenu_Document_Share";
        public const string ActionMenu_Document_OpenCase = "ActionMenu_Document_OpenCase";
        /// <summary>
        /// Follow-up actions reuse action words such as Edit, Delete and OpenCase that other
        /// entities also use. The entity segment keeps the strings apart, so
        /// ActionMenu_FollowUp_Edit and ActionMenu_Task_Edit differ only in that middle part.
        /// </summary>
        public const string ActionMenu_FollowUp_Add = "ActionMenu_FollowUp_Add";
        public const string ActionMenu_FollowUp_SetAsCompleted = "ActionMenu_FollowUp_SetAsCompleted";
        public const string ActionMenu_FollowUp_Edit = "ActionMenu_FollowUp_Edit";
        public const string ActionMenu_FollowUp_Delete = "ActionMenu_FollowUp_Delete";
        public const string ActionMenu_FollowUp_OpenCase = "ActionMenu_FollowUp_OpenCase";
        /// <summary>
        /// Upload sources add one more level to the name.
        /// "ActionMenu_DocumentUpload_AddImportFromFile" and the Gallery variant both start with
        /// "ActionMenu_DocumentUpload_AddImport", so only an exact comparison tells them apart,
        /// while a StartsWith check on the shorter value would also match the two longer ones.
        /// </summary>
        public const string ActionMenu_DocumentUpload_AddDocument = "ActionMenu_DocumentUpload_AddDocument";
        public const string ActionMenu_DocumentUpload_AddCamera = "ActionMenu_DocumentUpload_AddCamera";
        public const string ActionMenu_DocumentUpload_AddImport = "ActionMenu_DocumentUpload_AddImport";
        public const string ActionMenu_DocumentUpload_AddImportFromFile = "ActionMenu_DocumentUpload_AddImportFromFile";
        public const string ActionMenu_DocumentUpload_AddImportFromGallery = "ActionMenu_DocumentUpload_AddImportFromGallery";
        /// <summary>
        /// Appointment Add Action
        /// </summary>
        public const string ActionMenu_Appointment_Add = "ActionMenu_Appointment_Add";
        /// <summary>
        /// Appointment Edit Action
        /// </summary>
        public const string ActionMenu_Appointment_Edit = "ActionMenu_Appointment_Edit";
        /// <summary>
        /// Appointment Delete Action
        /// </summary>
        public const string ActionMenu_Appointment_Delete = "ActionMenu_Appointment_Delete";
        /// <summary>
        /// Appointment Open Case Action
        /// </summary>
        public const string ActionMenu_Appointment_OpenCase = "ActionMenu_Appointment_OpenCase";
        /// <summary>
        /// Because these fields are const rather than static readonly, they can serve as case
        /// labels in a switch statement or as attribute arguments, both of which require
        /// compile-time constants.
        /// </summary>
        public const string ActionMenu_Task_Add = "ActionMenu_Task_Add";
        public const string ActionMenu_Task_Edit = "ActionMenu_Task_Edit";
        public const string ActionMenu_Task_Delete = "ActionMenu_Task_Delete";
        public const string ActionMenu_Task_SetAsCompleted = "ActionMenu_Task_SetAsCompleted";
        public const string ActionMenu_Task_OpenCase = "ActionMenu_Task_OpenCase";
        /// <summary>
        /// Linked tasks get only Edit and Delete entries, with no Add, SetAsCompleted or OpenCase.
        /// Their LinkedTask segment keeps them distinct from the plain Task actions above.
        /// </summary>
        public const string ActionMenu_LinkedTask_Edit = "ActionMenu_LinkedTask_Edit";
        public const string ActionMenu_LinkedTask_Delete = "ActionMenu_LinkedTask_Delete";
        /// <summary>
        /// Deadline actions mirror the Task set, with Add, Edit, SetAsCompleted, Delete and
        /// OpenCase, each distinguished only by the Deadline segment.
        /// </summary>
        public const string ActionMenu_Deadline_Add = "ActionMenu_Deadline_Add";
        public const string ActionMenu_Deadline_Edit = "ActionMenu_Deadline_Edit";
        public const string ActionMenu_Deadline_SetAsCompleted = "ActionMenu_Deadline_SetAsCompleted";
        public const string ActionMenu_Deadline_Delete = "ActionMenu_Deadline_Delete";
        public const string ActionMenu_Deadline_OpenCase = "ActionMenu_Deadline_OpenCase";
        /// <summary>
        /// Hearing actions have no SetAsCompleted entry. Add, Edit, Delete and OpenCase follow the
        /// same pattern as the other entities.
        /// </summary>
        public const string ActionMenu_Hearing_Add = "ActionMenu_Hearing_Add";
        public const string ActionMenu_Hearing_Edit = "ActionMenu_Hearing_Edit";
        public const string ActionMenu_Hearing_Delete = "ActionMenu_Hearing_Delete";
        public const string ActionMenu_Hearing_OpenCase = "ActionMenu_Hearing_OpenCase";
        /// <summary>
        /// Note actions stop at Add, Edit and Delete, so this group has no OpenCase value.
        /// </summary>
        public const string ActionMenu_Note_Add = "ActionMenu_Note_Add";
        public const string ActionMenu_Note_Edit = "ActionMenu_Note_Edit";
        public const string ActionMenu_Note_Delete = "ActionMenu_Note_Delete";
        /// <summary>
        /// Timesheet actions repeat Add, Edit, Delete and OpenCase. They close the side menu
        /// region.
        /// </summary>
        public const string ActionMenu_Timesheet_Add = "ActionMenu_Timesheet_Add";
        public const string ActionMenu_Timesheet_Edit = "ActionMenu_Timesheet_Edit";
        public const string ActionMenu_Timesheet_Delete = "ActionMenu_Timesheet_Delete";
        public const string ActionMenu_Timesheet_OpenCase = "ActionMenu_Timesheet_OpenCase";

        #endregion

        #region WKRightSideMenu

        /// <summary>
        /// Right side menu values use the WKRightSideMenu_ prefix. The two notification settings
        /// entries differ only in their last word, FollowUp versus Events.
        /// </summary>
        public const string WKRightSideMenu_Logout = "WKRightSideMenu_Logout";
        public const string WKRightSideMenu_EnableBiometricLogin = "WKRightSideMenu_EnableBiometricLogin";
        public const string WKRightSideMenu_NotificationSettingsFollowUp = "WKRightSideMenu_NotificationSettingsFollowUp";
        public const string WKRightSideMenu_NotificationSettingsEvents = "WKRightSideMenu_NotificationSettingsEvents";

        #endregion

        #region WKSearchListView

        /// <summary>
        /// The only value carrying the WKSearchListView_ prefix.
        /// </summary>
        public const string WKSearchListView_RightButton = "WKSearchListView_RightButton";
        #endregion

        #region NaviagationBar

        /// <summary>
        /// Both this group and SearchNavigationBar_ define a BackButton.
        /// "SearchNavigationBar_BackButton" ends with "NavigationBar_BackButton", so an EndsWith or
        /// Contains match on the shorter value would hit both, and only equality separates them.
        /// </summary>
        public const string NavigationBar_BackButton = "NavigationBar_BackButton";
        public const string NavigationBar_SearchButton = "NavigationBar_SearchButton";
        public const string NavigationBar_NotificationsButton = "NavigationBar_NotificationsButton";
        public const string NavigationBar_RightButton = "NavigationBar_RightButton";
        public const string NavigationBar_OpenSideMenuButton = "NavigationBar_OpenSideMenuButton";
        public const string NavigationBar_LogoWK = "NavigationBar_LogoWK";
        #endregion

        #region SearchNavigationBar

        /// <summary>
        /// Search bar values cover the back button, the text field and two icons. Their prefix
        /// begins with "Search", which sets them apart from the NavigationBar_ values at the first
        /// character.
        /// </summary>
        public const string SearchNavigationBar_BackButton = "SearchNavigationBar_BackButton";
        public const string SearchNavigationBar_TextEdit = "SearchNavigationBar_TextEdit";
        public const string SearchNavigationBar_DeleteIcon = "SearchNavigationBar_DeleteIcon";
        public const string SearchNavigationBar_SearchIcon = "SearchNavigationBar_SearchIcon";

        #endregion

        #region SearchAnywhereItem

        /// <summary>
        /// SearchAnywhereItem_ and SearchAnywhereBigItem_ share this region. Their names split
        /// right after "SearchAnywhere", so neither value is a prefix of the other.
        /// </summary>
        public const string SearchAnywhereItem_SearchButton = "SearchAnywhereItem_SearchButton";

        public const string SearchAnywhereBigItem_SearchButton = "SearchAnywhereBigItem_SearchButton";

        #endregion

        #region FilterItem

        /// <summary>
        /// Unlike the others, this value has no underscore, so splitting it on '_' gives a single
        /// segment rather than a page and a control part.
        /// </summary>
        public const string FilterItem = "FilterItem";

        #endregion

        #region CalendarPage

        /// <summary>
        /// The only value in the CalendarPage region. Three more CalendarPage_ values sit in the
        /// CasePage region below.
        /// </summary>
        public const string CalendarPage_AddButton = "CalendarPage_AddButton";

        #endregion 

        #region CasePage

        /// <summary>
        /// The region is named CasePage, but three of its constants carry the CalendarPage_ prefix.
        /// Only the prefix ends up in the string, so the region has no bearing on the values.
        /// </summary>
        public const string CasePage_CaseItem_3DotsButton = "CasePage_CaseItem_3DotsButton";
        public const string CasePage_AddButton_OpenAddMenu = "CasePage_AddButton_OpenAddMenu";
        public const string CalendarPage_ScheduleOption = "CalendarPage_ScheduleOption";
        public const string CalendarPage_TodayButton = "CalendarPage_TodayButton";
        public const string CalendarPage_ModeMenuButton = "CalendarPage_ModeMenuButton";

        #endregion

        #region CaseDetailsPage

        /// <summary>
        /// The _3DotsButton suffix recurs on many item types. Each full string stays unique because
        /// of the leading page and item segments.
        /// </summary>
        public const string CaseDetailsPage_SubCaseItem_3DotsButton = "CaseDetailsPage_SubCaseItem_3DotsButton";

        #endregion

        #region GlobalSearchPage

        /// <summary>
        /// Same suffix as the CasePage and CaseDetailsPage entries. The GlobalSearchPage_ prefix is
        /// the only part that tells the three apart.
        /// </summary>
        public const string GlobalSearchPage_CaseItem_3DotsButton = "GlobalSearchPage_CaseItem_3DotsButton";

        #endregion

        #region CaseOverviewPage

        /// <summary>
        /// CaseOverviewPage values come in three kinds: add button options marked _AddButton_, list
        /// items marked Item, and menu buttons on some of those items marked _3DotsButton.
        /// </summary>
        public const string CaseOverviewPage_InfoButton = "CaseOverviewPage_InfoButton";
        public const string CaseOverviewPage_AddButton_DocumentUpload = "CaseOverviewPage_AddButton_DocumentUpload";
        public const string CaseOverviewPage_AddButton_CreateAppointmentAndHearings = "CaseOverviewPage_AddButton_CreateAppointmentAndHearings";
        public const string CaseOverviewPage_AddButton_CreateTasksAndDeadlines = "CaseOverviewPage_AddButton_CreateTasksAndDeadlines";
        public const string CaseOverviewPage_AddButton_TimesheetsCaseCreate = "CaseOverviewPage_AddButton_TimesheetsCaseCreate";
        public const string CaseOverviewPage_AddButton_NewNote = "CaseOverviewPage_AddButton_NewNote";
        public const string CaseOverviewPage_Toolbar_Tab = "CaseOverviewPage_Toolbar_Tab";
        public const string CaseOverviewPage_BackButton = "CaseOverviewPage_BackButton";
        /// <summary>
        /// "CaseOverviewPage_TasksDeadlinesItem" and "CaseOverviewPage_RecentTasksDeadlinesItem"
        /// are separate values. The longer one contains the shorter one's ending, so only an exact
        /// comparison keeps them apart.
        /// </summary>
        public const string CaseOverviewPage_AppointmentItem = "CaseOverviewPage_AppointmentItem";
        public const string CaseOverviewPage_TasksDeadlinesItem = "CaseOverviewPage_TasksDeadlinesItem";
        public const string CaseOverviewPage_RecentTasksDeadlinesItem = "CaseOverviewPage_RecentTasksDeadlinesItem";
        public const string CaseOverviewPage_ClientContactItem = "CaseOverviewPage_ClientContactItem";
        public const string CaseOverviewPage_DocumentItem = "CaseOverviewPage_DocumentItem";
        public const string CaseOverviewPage_TimesheetItem = "CaseOverviewPage_TimesheetItem";
        public const string CaseOverviewPage_NoteItem = "CaseOverviewPage_NoteItem";
        public const string CaseOverviewPage_HearingItem = "CaseOverviewPage_HearingItem";
        /// <summary>
        /// These menu button values extend their item values. For example,
        /// "CaseOverviewPage_HearingItem_3DotsButton" starts with "CaseOverviewPage_HearingItem",
        /// so a prefix match on the item value would also hit its button.
        /// </summary>
        public const string CaseOverviewPage_HearingItem_3DotsButton = "CaseOverviewPage_HearingItem_3DotsButton";
        public const string CaseOverviewPage_TimesheetItem_3DotsButton = "CaseOverviewPage_TimesheetItem_3DotsButton";
        public const string CaseOverviewPage_NoteItem_3DotsButton = "CaseOverviewPage_NoteItem_3DotsButton";

        #endregion

        #region CaseOverviewFilterPages

        public const string CaseOverviewPage_FiltersTasksDeadlines_ShowResult = "CaseOverviewPage_FiltersTasksDeadlines_ShowResult";
        public const string CaseOverviewPage_FiltersDocuments_ShowResult = "CaseOverviewPage_FiltersDocuments_ShowResult";

        #endregion

        #region DocumentItem

        /// <summary>
        /// A second region with the same DocumentItem name further down adds
        /// DocumentItem_3DotsButton. Region names are free text, so the repeat has no effect on
        /// compilation.
        /// </summary>
        public const string DocumentItem_TitleFolderAndDocument = "DocumentItem_TitleFolderAndDocument";
        public const string DocumentItem_LastModifiedDate = "DocumentItem_LastModifiedDate";

        #endregion

        #region IdentitiesPage

        /// <summary>
        /// The only IdentitiesPage_ value, an add button in the same _AddButton_ naming pattern as
        /// the case overview entries.
        /// </summary>
        public const string IdentitiesPage_AddButton_Identity = "IdentitiesPage_AddButton_Identity";

        #endregion

        #region TimesheetPage

        /// <summary>
        /// "TimesheetPage_" differs from the "Timesheet_" form prefix at the tenth character, 'P'
        /// versus '_', so page and form values never collide.
        /// </summary>
        public const string TimesheetPage_AddButton_TimesheetsPageCreate = "TimesheetPage_AddButton_TimesheetsPageCreate";
        public const string TimesheetPage_TimesheetItem_3DotsButton = "TimesheetPage_TimesheetItem_3DotsButton";

        #endregion

        #region ToDosPage

        public const string ToDosPage_AddButton_CreateTasksAndDeadlines = "ToDosPage_AddButton_CreateTasksAndDeadlines";
        public const string ToDosPage_FollowUpsItem_3DotsButton = "ToDosPage_FollowUpsItem_3DotsButton";
        public const string ToDosPage_FiltersFollowUps_ShowResult = "ToDosPage_FiltersFollowUps_ShowResult";
        public const string ToDosPage_FiltersTasksDeadlines_ShowResult = "ToDosPage_FiltersTasksDeadlines_ShowResult";

        #endregion

        #region FolderAndDocumentSelectorPage

        /// <summary>
        /// The selector page has two buttons, named only by their position, Top and Bottom.
        /// </summary>
        public const string FolderAndDocumentSelectorPage_TopButton = "FolderAndDocumentSelectorPage_TopButton";
        public const string FolderAndDocumentSelectorPage_BottomButton = "FolderAndDocumentSelectorPage_BottomButton";

        #endregion

        #region AlertConfirm

        /// <summary>
        /// Confirm and cancel values for a confirmation alert. They differ only in the word before
        /// _Button.
        /// </summary>
        public const string AlertConfirm_ConfirmButton = "AlertConfirm_ConfirmButton";
        public const string AlertConfirm_CancelButton = "AlertConfirm_CancelButton";
        #endregion


        #region WKStackLayoutList

        /// <summary>
        /// The only WKStackLayoutList_ value.
        /// </summary>
        public const string WKStackLayoutList_ArrowButton = "WKStackLayoutList_ArrowButton";

        #endregion

        #region BottomShellCustom

        /// <summary>
        /// "BottomShellCustom_ToDoS" ends in an uppercase S. C# string equality and switch matching
        /// are ordinal and case-sensitive, so "BottomShellCustom_ToDos" would not match it.
        /// </summary>
        public const string BottomShellCustom_Cases = "BottomShellCustom_Cases";
        public const string BottomShellCustom_ToDoS = "BottomShellCustom_ToDoS";
        public const string BottomShellCustom_Calendar = "BottomShellCustom_Calendar";
        public const string BottomShellCustom_Identities = "BottomShellCustom_Identities";
        public const string BottomShellCustom_Timesheet = "BottomShellCustom_Timesheet";

        #endregion

        #region TaskFormPage

        /// <summary>
        /// This value sits under TaskFormPage_ and differs from the TaskForm_ form prefix used
        /// further down.
        /// </summary>
        public const string TaskFormPage_TasksDeadlinesItem_3DotsButton = "TaskFormPage_TasksDeadlinesItem_3DotsButton";

        #endregion

        #region PdfViewer
        /// <summary>
        /// The region is titled PdfViewer, but the value uses the longer PdfViewerPage_ prefix, and
        /// only the prefix appears in the string.
        /// </summary>
        public const string PdfViewerPage_3DotsButton = "PdfViewerPage_3DotsButton";
        #endregion

        #region TaskItem

        /// <summary>
        /// A generic task item menu button, distinct from the page-specific _3DotsButton values
        /// because it has no page segment.
        /// </summary>
        public const string TaskItem_3DotsButton = "TaskItem_3DotsButton";

        #endregion

        #region DocumentItem

        /// <summary>
        /// Belongs with the DocumentItem_ values in the earlier region of the same name; only the
        /// prefix links them.
        /// </summary>
        public const string DocumentItem_3DotsButton = "DocumentItem_3DotsButton";

        #endregion

        #region AppointmentItem

        /// <summary>
        /// Item-level menu button for appointments, in the same ItemName_3DotsButton shape as
        /// TaskItem and DocumentItem.
        /// </summary>
        public const string AppointmentItem_3DotsButton = "AppointmentItem_3DotsButton";

        #endregion

        #region AppointmentForm
        /// <summary>
        /// The appointment form lists its input fields first and its buttons last. Date and time
        /// have separate values for both start and end, so a single start moment is reached through
        /// two identifiers.
        /// </summary>
        public const string AppointmentForm_Owner = "AppointmentForm_Owner";
        public const string AppointmentForm_Case = "AppointmentForm_Case";
        public const string AppointmentForm_SelectedType = "AppointmentForm_SelectedType";
        public const string AppointmentForm_Subject = "AppointmentForm_Subject";
        public const string AppointmentForm_Description = "AppointmentForm_Description";
        public const string AppointmentForm_CourtOrder = "AppointmentForm_CourtOrder";
        public const string AppointmentForm_StartDate = "AppointmentForm_StartDate";
        public const string AppointmentForm_StartTime = "AppointmentForm_StartTime";
        public const string AppointmentForm_EndDate = "AppointmentForm_EndDate";
        public const string AppointmentForm_EndTime = "AppointmentForm_EndTime";
        public const string AppointmentForm_AllDay = "AppointmentForm_AllDay";
        public const string AppointmentForm_Reminder = "AppointmentForm_Reminder";
        public const string AppointmentForm_Status = "AppointmentForm_Status";
        public const string AppointmentForm_OriginDate = "AppointmentForm_OriginDate";
        public const string AppointmentForm_Location = "AppointmentForm_Location";
        public const string AppointmentForm_Partecipants = "AppointmentForm_Partecipants";
        public const string AppointmentForm_ColorSelector = "AppointmentForm_ColorSelector";
        public const string AppointmentForm_Private = "AppointmentForm_Private";
        /// <summary>
        /// Create and Save are separate values on this form and on the other forms below, so the
        /// button identifier alone can tell a new record from an edit of an existing one.
        /// </summary>
        public const string AppointmentForm_Button_Create = "AppointmentForm_Button_Create";
        public const string AppointmentForm_Button_Save = "AppointmentForm_Button_Save";

        #endregion

        #region HearingForm

        /// <summary>
        /// The Hearing form defines only its two buttons here, with the same _Button_Create and
        /// _Button_Save endings as the other forms.
        /// </summary>
        public const string HearingForm_Button_Create = "HearingForm_Button_Create";
        public const string HearingForm_Button_Save = "HearingForm_Button_Save";

        #endregion

        #region DocumentForm

        /// <summary>
        /// Document form values have no _Button_ segment. The add action is DocumentForm_Add rather
        /// than a Create or Save pair.
        /// </summary>
        public const string DocumentForm_Title = "DocumentForm_Title";
        public const string DocumentForm_Case = "DocumentForm_Case";
        public const string DocumentForm_Description = "DocumentForm_Description";
        public const string DocumentForm_AddFollowUp = "DocumentForm_AddFollowUp";
        public const string DocumentForm_Add = "DocumentForm_Add";

        #endregion

        #region DocumentPropertiesForm

        /// <summary>
        /// The title has two values depending on the document's checked-out state.
        /// "DocumentPropertiesForm_Title_IsNotCheckedOut" and
        /// "DocumentPropertiesForm_Title_IsCheckedOut" do not contain each other, so even a
        /// Contains test separates them.
        /// </summary>
        public const string DocumentPropertiesForm_Owner = "DocumentPropertiesForm_Owner";
        public const string DocumentPropertiesForm_Title_IsNotCheckedOut = "DocumentPropertiesForm_Title_IsNotCheckedOut";
        public const string DocumentPropertiesForm_Title_IsCheckedOut = "DocumentPropertiesForm_Title_IsCheckedOut";
        public const string DocumentPropertiesForm_Case = "DocumentPropertiesForm_Case";
        public const string DocumentPropertiesForm_Description = "DocumentPropertiesForm_Description";

        #endregion

        #region LinkedTaskForm
        /// <summary>
        /// Values here use LinkedTask_ with no Form segment. This region also holds
        /// TaskForm_Button_Save and TaskForm_Button_Create, whose strings carry the TaskForm_
        /// prefix of the TaskForm region below.
        /// </summary>
        public const string LinkedTask_Owner = "LinkedTask_Owner";
        public const string LinkedTask_Type = "LinkedTask_Type";
        public const string LinkedTask_Description = "LinkedTask_Description";
        public const string LinkedTask_Date = "LinkedTask_Date";
        public const string LinkedTask_DaysBeforeTitle = "LinkedTask_DaysBeforeTitle";
        public const string LinkedTask_TaskStatuses = "LinkedTask_TaskStatuses";
        public const string TaskForm_Button_Save = "TaskForm_Button_Save";
        public const string TaskForm_Button_Create = "TaskForm_Button_Create";
        /// <summary>
        /// Linked tasks have a Save value but no Create value, which matches the Edit and Delete
        /// actions in the side menu.
        /// </summary>
        public const string LinkedTask_Button_Save = "LinkedTask_Button_Save";
        #endregion

        #region DeadlineForm

        /// <summary>
        /// Deadline buttons follow the Create and Save pair, with DeadlineForm_ as their only
        /// distinguishing part.
        /// </summary>
        public const string DeadlineForm_Button_Save = "DeadlineForm_Button_Save";
        public const string DeadlineForm_Button_Create = "DeadlineForm_Button_Create";

        #endregion

        #region TaskForm

        /// <summary>
        /// Task form field values share the TaskForm_ prefix with the two button values placed in
        /// the LinkedTaskForm region above, so every TaskForm_ string is unique across both
        /// regions.
        /// </summary>
        public const string TaskForm_Owner = "TaskForm_Owner";
        public const string TaskForm_Case = "TaskForm_Case";
        public const string TaskForm_SelectedType = "TaskForm_SelectedType";
        public const string TaskForm_Subject = "TaskForm_Subject";
        public const string TaskForm_Description = "TaskForm_Description";
        public const string TaskForm_DueDate = "TaskForm_DueDate";
        public const string TaskForm_Reminder = "TaskForm_Reminder";
        public const string TaskForm_TaskStatuses = "TaskForm_TaskStatuses";
        public const string TaskForm_FulfilmentDate = "TaskForm_FulfilmentDate";
        public const string TaskForm_PriorityOptions = "TaskForm_PriorityOptions";
        public const string TaskForm_Location = "TaskForm_Location";
        public const string TaskForm_ColorSelector = "TaskForm_ColorSelector";
        public const string TaskForm_Private = "TaskForm_Private";

        #endregion

        #region TimesheetForm

        /// <summary>
        /// Timesheet form values start with Timesheet_ and have no Form segment.
        /// </summary>
        public const string Timesheet_Owner = "Timesheet_Owner";
        public const string Timesheet_Case = "Timesheet_Case";
        public const string Timesheet_RecordingDate = "Timesheet_RecordingDate";
        public const string Timesheet_SelectedType = "Timesheet_SelectedType";
        public const string Timesheet_Description = "Timesheet_Description";
        public const string Timesheet_FeesTable = "Timesheet_FeesTable";
        /// <summary>
        /// Billing item quantity has three separate values: plain, decimal time and date-time. They
        /// differ only after the "Timesheet_BillingItem_" segment.
        /// </summary>
        public const string Timesheet_BillingItem_Description = "Timesheet_BillingItem_Description";
        public const string Timesheet_BillingItem_Quantity = "Timesheet_BillingItem_Quantity";
        public const string Timesheet_BillingItem_DecimalTimeQuantity = "Timesheet_BillingItem_DecimalTimeQuantity";
        public const string Timesheet_BillingItem_DateTimeQuantity = "Timesheet_BillingItem_DateTimeQuantity";
        public const string Timesheet_BillingItem_AmountExternal = "Timesheet_BillingItem_AmountExternal";
        public const string Timesheet_BillingItem_Billable = "Timesheet_BillingItem_Billable";
        public const string Timesheet_Button_Create = "Timesheet_Button_Create";
        public const string Timesheet_Button_Save = "Timesheet_Button_Save";

        #endregion


        #region NewFollowUpPage

        /// <summary>
        /// Follow-up form values use the NewFollowUpPage_ prefix even for the SaveButton used when
        /// editing. The button values end in SaveButton and CreateButton rather than the _Button_
        /// form of the other forms.
        /// </summary>
        public const string NewFollowUpPage_Action = "NewFollowUpPage_Action";
        public const string NewFollowUpPage_AssignTo = "NewFollowUpPage_AssignTo";
        public const string NewFollowUpPage_Urgent = "NewFollowUpPage_Urgent";
        public const string NewFollowUpPage_Comment = "NewFollowUpPage_Comment";
        public const string NewFollowUpPage_SaveButton = "NewFollowUpPage_SaveButton";
        public const string NewFollowUpPage_CreateButton = "NewFollowUpPage_CreateButton";

        #endregion


        #region NewCaseNotePage

        /// <summary>
        /// Case note values start with NewCaseNotePage_ and use the same _Button_Create and
        /// _Button_Save endings as the appointment and timesheet forms.
        /// </summary>
        public const string NewCaseNotePage_Case = "NewCaseNotePage_Case";
        public const string NewCaseNotePage_Text = "NewCaseNotePage_Text";
        
        public const string NewCaseNotePage_Button_Create = "NewCaseNotePage_Button_Create";
        public const string NewCaseNotePage_Button_Save = "NewCaseNotePage_Button_Save";

        #endregion

        #region NotificationCenterPage

        /// <summary>
        /// The notification center has both a per-item dismiss value and a dismiss-all value.
        /// "NotificationCenterPage_Item_DismissButton" is not contained in
        /// "NotificationCenterPage_DismissAllButton", so the two never match each other.
        /// </summary>
        public const string NotificationCenterPage_BackButton = "NotificationCenterPage_BackButton";
        public const string NotificationCenterPage_Item_DismissButton = "NotificationCenterPage_Item_DismissButton";
        public const string NotificationCenterPage_DismissAllButton = "NotificationCenterPage_DismissAllButton";
        
        public const string NotificationCenterPage_FiltersNotifications_ShowResult = "NotificationCenterPage_FiltersNotifications_ShowResult";

        #endregion
    }
}
