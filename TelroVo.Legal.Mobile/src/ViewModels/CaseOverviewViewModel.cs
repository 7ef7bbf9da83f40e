/*
 * Drives a case overview screen with seven tabs for one case at a time: overview, parties,
 * documents, calendar, tasks and deadlines, timesheets and notes. Most lists live in the case,
 * appointment and timesheet services, and the view model exposes them read-through. Around them it
 * owns the busy flags, paging thresholds, filter panels, search text and context menus. OnEntered
 * loads the case first, marks it recent, then runs all section loaders in parallel. Messenger
 * handlers reload the affected sections after saves made on other pages, and the back button
 * clears the case's lists.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Toolkit.Mvvm.Input;
using Microsoft.Toolkit.Mvvm.Messaging;
using TinyHelpers.Extensions;
using TelroVo.Core.Mobile.Abstractions.Models.Common;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Core.Mobile.Abstractions.Services.Remote;
using TelroVo.Legal.Mobile.Extensions;
using TelroVo.Legal.Mobile.Messaging;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Models.Calendar;
using TelroVo.Legal.Mobile.Models.Common;
using TelroVo.Legal.Mobile.Models.NavigationParameters;
using TelroVo.Legal.Mobile.Models.TabViewModel;
using TelroVo.Legal.Mobile.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Case = TelroVo.Legal.Mobile.Models.Case;

namespace TelroVo.Legal.Mobile.ViewModels
{
    /// <summary>
    /// Members assigned or read here but not declared in this class are inherited from the base
    /// class, which receives the case, task, notification and platform services from the
    /// constructor. Examples are IsTabBarVisible, IsOpenedNotAuthorized, IsBusyTasksDeadlines,
    /// RemainingItemsTasksDeadlinesThreshold, OpenedTask, caseService and authorizationService.
    /// </summary>
    public class CaseOverviewViewModel : WKViewModelTasksSearchBase<Appointment>
    {
        /// <summary>
        /// Owns the appointment list shown on the calendar tab. Appointments and
        /// AppointmentsTotalCount read straight from it, and LoadAppointmentListAsync asks it for
        /// pages filtered by the case id.
        /// </summary>
        private readonly AppointmentService appointmentService;
        /// <summary>
        /// Holds the paged timesheet list and its totals for count, fees, expenses and time. It
        /// also answers the archived-case creation setting and deletes timesheets.
        /// </summary>
        private readonly TimesheetService timesheetService;
        /// <summary>
        /// Used here only for follow-up actions on a document, marking a follow-up completed or
        /// deleting it, both by the document's FollowUpId.
        /// </summary>
        private readonly DocumentService documentService;
        /// <summary>
        /// Used here only to delete an appointment or hearing once the user confirms.
        /// </summary>
        private readonly CalendarService calendarService;
        /// <summary>
        /// Supplies the camera, file and gallery pickers behind the add-document menu. A null
        /// result from any of them means nothing was chosen, and no form opens.
        /// </summary>
        private readonly MediaService mediaService;
        private readonly AuthorizationService localAuthorizationService;
        /// <summary>
        /// Kept locally as well as passed to the base class. It opens a saved preview on platforms
        /// other than iOS and opens the app's system settings after a media permission error.
        /// </summary>
        private readonly IPlatformService platformService;
        /// <summary>
        /// Holds the selected tab position. Several checks compare it with a tab type cast to int,
        /// so they agree only while the tab at each position in SetView has that position as its
        /// type's integer value.
        /// </summary>
        private int tabSelectedIndex;
        private bool isDrawerOpened;
        /// <summary>
        /// The case on screen. It is null between SetDataView and the end of LoadCaseAsync, and
        /// every section loader reads Case.Id, so loaders must not start before the case has
        /// loaded.
        /// </summary>
        private Case @case;
        private bool isVisibleHearings;
        private bool isBusyHearings;
        private bool isBusyNotes;
        /// <summary>
        /// Paging stays off at -1 until the first notes load reports that more pages exist, so the
        /// list asks for nothing before any data is there.
        /// </summary>
        private int remainingItemsCaseNotesThreshold = -1;
        private bool isBusyRecentNotes;
        private bool isBusyDocuments;
        private int remainingItemsDocumentsThreshold = -1;
        private bool isBusyRecentDocuments;
        private bool isBusyRecentUpcomingAppointments;
        private bool isBusyRecentClientContacts;
        private bool isBusyClientContacts;
        private bool isBusyRecentTasksDeadlines;
        private bool isBusyTimesheetOverview;
        /// <summary>
        /// Starts true, so the timesheet data counts as empty until LoadTimesheetOverviewAsync has
        /// derived otherwise from the fee hours.
        /// </summary>
        private bool isTimesheetNulled = true;
        /// <summary>
        /// Backing field of TimesheetOverview. LoadTimesheetOverviewAsync writes it directly and
        /// raises the change by hand afterwards.
        /// </summary>
        private CaseFinancialOverview caseFinancialOverview;
        private bool tasksDeadlinesFiltered;
        private bool visibleFilterTasksDeadlines;
        /// <summary>
        /// The newSelected fields are snapshots of the live selections. They are taken when a
        /// filter panel opens and written back when the panel is dismissed without applying.
        /// </summary>
        private ItemFilter<TaskCategoryFilter> newSelectedTaskCategoryFilter;
        private ItemFilter<TaskCategoryFilter> selectedTaskCategoryFilter;
        private ItemFilter<StatusFilterTask> newSelectedTaskStatusFilter;
        private ItemFilter<StatusFilterTask> selectedTaskStatusFilter;
        private bool documentsFiltered;
        private bool visibleFilterDocuments;
        /// <summary>
        /// The same snapshot pair for the documents sort order. The newSelected value is the sort
        /// that was in force when the panel opened.
        /// </summary>
        private ItemFilter<SortPropertyOrder> newSelectedDocumentsOrder;
        private ItemFilter<SortPropertyOrder> selectedDocumentsOrder;
        private bool isMenuDocumentOpened;
        /// <summary>
        /// The document whose menu or row was last used. Share, open, properties and all follow-up
        /// actions read it instead of taking an argument, so OpenMenuDocumentAsync or
        /// GoToPreviewAsync must have set it first.
        /// </summary>
        private Document openedDocument;
        private bool isMenuDeleteAppointmentsConfirmOpened;
        private bool isAppointmentsOpened;
        private bool isMenuAppointmentsOpened;
        /// <summary>
        /// The appointment whose menu or row was last used. Edit navigation and the delete
        /// confirmation both read its Id.
        /// </summary>
        private Appointment openedAppointment;
        private bool isDeleteFollowUpOpened;
        private bool isMenuCompletedFollowUpOpened;
        private bool isMenuOpened;
        private bool isMenuDeleteNoteConfirmOpened;
        /// <summary>
        /// The note whose menu was last opened. The delete confirmation deletes by its Id.
        /// </summary>
        private CaseNote openedNote;
        private bool isBusyAppointmentList;
        private int remainingAppointmentsThreshold = -1;
        private bool isBusyTimesheetList;
        private int remainingTimesheetsThreshold = -1;
        private bool isOpenedCalenadarMenu;
        /// <summary>
        /// Filled once by SetDataViewCalendarMenu with the add-appointment and add-hearing entries.
        /// </summary>
        private ObservableCollection<ActionMenuItem<CalendarActionType>> calendarMenuItems = new ObservableCollection<ActionMenuItem<CalendarActionType>>();
        private bool isOpenedAddDocumentMenu;
        /// <summary>
        /// Filled once by SetDataViewAddDocumentMenu with entries that depend on the running
        /// platform.
        /// </summary>
        private ObservableCollection<ActionMenuItem<DocumentActionType>> addDocumentMenuItems = new ObservableCollection<ActionMenuItem<DocumentActionType>>();
        private bool isOpenedTimesheetMenu;
        /// <summary>
        /// The timesheet whose menu was last opened. The delete confirmation reads both its Id and
        /// its case's Id.
        /// </summary>
        private TimesheetBaseDto selectedTimesheet;
        private bool isDeleteTimesheetOpened;
        private bool isSearchingList;
        /// <summary>
        /// The only storage for the search text. SearchTextList reads and writes it only while the
        /// Documents tab is selected.
        /// </summary>
        private string searchTextListDocument;
        /// <summary>
        /// True only when the server blocks timesheet creation on archived cases and this case is
        /// archived. It is recomputed on every full load.
        /// </summary>
        private bool blockCreationTimesheetOnArchivedCasesEnabled;

        /// <summary>
        /// When true, making the search text empty reloads the documents without waiting for a
        /// confirm. Because it is protected, a subclass can turn the automatic search off.
        /// </summary>
        protected bool SearchOnNullOrEmptyTextList { get; set; } = true;
        public int TabSelectedIndex
        {
            get => tabSelectedIndex;
            set
            {
                // The index is written before it is checked against the tab count. An index beyond
                // the list is still stored, but no tab changes its look.
                if (SetProperty(ref tabSelectedIndex, value, nameof(TabSelectedIndex)) &&
                    CaseOverviewItemTabViews != null &&
                    CaseOverviewItemTabViews.Count > tabSelectedIndex)
                {
                    // The tab's Id, not its position, is handed on. The selected look therefore
                    // follows the tab type stored at that position.
                    ChangeAppareanceTabsCustom(CaseOverviewItemTabViews[value].Id);
                }
            }
        }

        public bool IsDrawerOpened
        {
            get => isDrawerOpened;
            set
            {
                SetProperty(ref isDrawerOpened, value);
            }
        }

        /// <summary>
        /// Built once by SetView in the constructor. Its order defines the positions that
        /// TabSelectedIndex and ChangeSelectedTabCommand refer to.
        /// </summary>
        public IList<CaseOverviewItemTabView> CaseOverviewItemTabViews { get; set; }

        public Case Case
        {
            get => @case;
            set
            {
                SetProperty(ref @case, value);
            }
        }

        public bool IsVisibleHearings
        {
            get => isVisibleHearings;
            set
            {
                SetProperty(ref isVisibleHearings, value);
            }
        }

        public bool IsBusyHearings
        {
            get => isBusyHearings;
            set
            {
                SetProperty(ref isBusyHearings, value);
            }
        }

        /// <summary>
        /// Returns the case service's own collection and keeps no local copy, so the view binds to
        /// the same collection the service fills.
        /// </summary>
        public ObservableCollection<Appointment> Hearings
        {
            get => caseService.Hearings;
        }

        public int HearingSelectedIndex
        {
            get => caseService.HearingSelectedIndex;
        }

        public bool IsBusyNotes
        {
            get => isBusyNotes;
            set
            {
                SetProperty(ref isBusyNotes, value);
            }
        }

        /// <summary>
        /// Read from the case service on each get. The property has no setter, so the loaders raise
        /// its change by name after each search to make the view read it again. The other
        /// TotalCount properties here follow the same pattern.
        /// </summary>
        public int CaseNotesTotalCount
        {
            get => caseService.TotalNotes;
        }

        /// <summary>
        /// Holds 5 while more pages of notes are available and -1 once the service reports none.
        /// LoadNotesAsync sets it, and the back button forces -1.
        /// </summary>
        public int RemainingItemsCaseNotesThreshold
        {
            get { return remainingItemsCaseNotesThreshold; }
            set { SetProperty(ref remainingItemsCaseNotesThreshold, value); }
        }

        public ObservableCollection<CaseNote> CaseNotes
        {
            get => caseService.Notes;
        }

        /// <summary>
        /// Runs LoadNotesAsync with clear false, so the notes busy flag is not raised. Only a
        /// clearing load shows the section spinner.
        /// </summary>
        public IAsyncRelayCommand LoadCaseNotesCommand { get; }

        public bool IsBusyRecentNotes
        {
            get => isBusyRecentNotes;
            set
            {
                SetProperty(ref isBusyRecentNotes, value);
            }
        }

        public int RecentCaseNotesTotalCount
        {
            get => caseService.TotalRecentNotes;
        }

        public ObservableCollection<CaseNote> RecentCaseNotes
        {
            get => caseService.RecentNotes;
        }

        public bool IsBusyDocuments
        {
            get => isBusyDocuments;
            set
            {
                SetProperty(ref isBusyDocuments, value);
            }
        }

        public int DocumentsTotalCount
        {
            get => caseService.TotalDocuments;
        }

        public int RemainingItemsDocumentsThreshold
        {
            get { return remainingItemsDocumentsThreshold; }
            set { SetProperty(ref remainingItemsDocumentsThreshold, value); }
        }

        public ObservableCollection<Document> Documents
        {
            get => caseService.Documents;
        }

        public IAsyncRelayCommand LoadDocumentsCommand { get; }
        /// <summary>
        /// Receives the chip the user removed from the documents filter bar.
        /// </summary>
        public IAsyncRelayCommand<ItemFilter> RemoveFilterDocumentsCommand { get; }
        public bool IsBusyRecentDocuments
        {
            get => isBusyRecentDocuments;
            set
            {
                SetProperty(ref isBusyRecentDocuments, value);
            }
        }

        public int RecentDocumentsTotalCount
        {
            get => caseService.TotalRecentDocuments;
        }

        public ObservableCollection<Document> RecentDocuments
        {
            get => caseService.RecentDocuments;
        }

        public bool IsBusyRecentUpcomingAppointments
        {
            get => isBusyRecentUpcomingAppointments;
            set
            {
                SetProperty(ref isBusyRecentUpcomingAppointments, value);
            }
        }

        public int RecentUpcomingAppointmentsTotalCount
        {
            get => caseService.TotalRecentUpcomingAppointments;
        }

        public ObservableCollection<Appointment> RecentUpcomingAppointments
        {
            get => caseService.RecentUpcomingAppointments;
        }

        public bool IsBusyRecentClientContacts
        {
            get => isBusyRecentClientContacts;
            set
            {
                SetProperty(ref isBusyRecentClientContacts, value);
            }
        }

        public int RecentClientContactsTotalCount
        {
            get => caseService.TotalRecentClientContacts;
        }

        public ObservableCollection<User> RecentClientContacts
        {
            get => caseService.RecentClientContacts;
        }

        public bool IsBusyClientContacts
        {
            get => isBusyClientContacts;
            set
            {
                SetProperty(ref isBusyClientContacts, value);
            }
        }

        public int ClientContactsTotalCount
        {
            get => caseService.TotalClientContacts;
        }

        /// <summary>
        /// Can be null, because SetDataView and the back button set the service's ClientContacts to
        /// null. LoadClientsContactsAsync raises this property after each load.
        /// </summary>
        public IEnumerable<RootTreeViewItemBase<IdentityParty>> ClientContactsTreeView
        {
            get => caseService.ClientContacts;
        }

        /// <summary>
        /// These overrides point the base class's task and deadline members at the case service's
        /// per-case collections and totals.
        /// </summary>
        public override int TasksDeadlinesTotalCount
        {
            get => caseService.TotalTasksDeadlines;
        }

        public override ObservableCollection<Appointment> TasksDeadlines
        {
            get => caseService.TasksDeadlines;
        }

        public bool IsBusyRecentTasksDeadlines
        {
            get => isBusyRecentTasksDeadlines;
            set
            {
                SetProperty(ref isBusyRecentTasksDeadlines, value);
            }
        }

        public int TasksDeadlinesRecentTotalCount
        {
            get => caseService.TotalRecentTasksDeadlines;
        }

        public override ObservableCollection<Appointment> RecentTasksDeadlines
        {
            get => caseService.RecentTasksDeadlines;
        }

        public bool IsBusyTimesheetOverview
        {
            get => isBusyTimesheetOverview;
            set
            {
                SetProperty(ref isBusyTimesheetOverview, value);
            }
        }

        /// <summary>
        /// True marks the timesheet data as empty. LoadTimesheetOverviewAsync sets it true at the
        /// start of every load and derives the final value from the fee hours.
        /// </summary>
        public bool IsTimesheetNulled
        {
            get => isTimesheetNulled;
            set
            {
                SetProperty(ref isTimesheetNulled, value);
            }
        }

        /// <summary>
        /// Holds a fresh empty overview after reset and back. After a successful load it holds the
        /// service's result.
        /// </summary>
        public CaseFinancialOverview TimesheetOverview
        {
            get => caseFinancialOverview;
            set
            {
                SetProperty(ref caseFinancialOverview, value);
            }
        }

        /// <summary>
        /// CheckFilterTasksAndDeadlinesIsSet recomputes it after every apply, chip removal and task
        /// load, so it follows the live selections and not the chips.
        /// </summary>
        public bool TasksDeadlinesFiltered
        {
            get { return tasksDeadlinesFiltered; }
            set { SetProperty(ref tasksDeadlinesFiltered, value); }
        }

        public bool VisibleFilterTasksDeadlines
        {
            get { return visibleFilterTasksDeadlines; }
            set { SetProperty(ref visibleFilterTasksDeadlines, value); }
        }

        /// <summary>
        /// The removable chips for tasks and deadlines. Apply rebuilds them from the live
        /// selections, and removing a chip takes out only that one.
        /// </summary>
        public ObservableCollection<ItemFilter> SelectedFiltersTasksDeadlines { get; set; } = new ObservableCollection<ItemFilter>();

        /// <summary>
        /// The live category selection that is passed to the tasks query. Dismissing the panel
        /// without applying writes the snapshot back here.
        /// </summary>
        public ItemFilter<TaskCategoryFilter> SelectedTaskCategoryFilter
        {
            get { return selectedTaskCategoryFilter; }
            set { SetProperty(ref selectedTaskCategoryFilter, value); }
        }

        public ItemFilter<StatusFilterTask> SelectedTaskStatusFilter
        {
            get { return selectedTaskStatusFilter; }
            set { SetProperty(ref selectedTaskStatusFilter, value); }
        }

        /// <summary>
        /// Filled by SetFiltersDataView. Its first element is the default that reset and chip
        /// removal return to.
        /// </summary>
        public IEnumerable<ItemFilter<StatusFilterTask>> TaskStatusFilters { get; set; }

        public IEnumerable<ItemFilter<TaskCategoryFilter>> TaskCategoryFilters { get; set; }

        public IAsyncRelayCommand ShowFiltersTasksDeadlinesCommand { get; }
        public IAsyncRelayCommand HiddenFiltersTasksDeadlinesCommand { get; }
        public IAsyncRelayCommand SetFiltersTasksDeadlinesCommand { get; }
        public IAsyncRelayCommand<ItemFilter> RemoveFilterTasksDeadlinesCommand { get; }

        /// <summary>
        /// Set by SetFiltersDocumentsAsync when a sort other than None is applied.
        /// </summary>
        public bool DocumentsFiltered
        {
            get { return documentsFiltered; }
            set { SetProperty(ref documentsFiltered, value); }
        }

        public bool VisibleFilterDocuments
        {
            get { return visibleFilterDocuments; }
            set { SetProperty(ref visibleFilterDocuments, value); }
        }

        public ObservableCollection<ItemFilter> SelectedFiltersDocuments { get; set; } = new ObservableCollection<ItemFilter>();

        /// <summary>
        /// The sort passed to every documents search, including incremental pages and reloads
        /// caused by the search text.
        /// </summary>
        public ItemFilter<SortPropertyOrder> SelectedDocumentsOrder
        {
            get { return selectedDocumentsOrder; }
            set { SetProperty(ref selectedDocumentsOrder, value); }
        }

        /// <summary>
        /// Filled by SetFiltersDataView. Its first element is the default used at start and when
        /// the sort chip is removed.
        /// </summary>
        public IEnumerable<ItemFilter<SortPropertyOrder>> DocumentsOrder { get; set; }

        public IAsyncRelayCommand ShowFiltersDocumentsCommand { get; }
        public IAsyncRelayCommand HiddenFiltersDocumentsCommand { get; }
        public IAsyncRelayCommand SetFiltersDocumentsCommand { get; }

        public bool IsMenuDocumentOpened
        {
            get => isMenuDocumentOpened;
            set
            {
                SetProperty(ref isMenuDocumentOpened, value);
            }
        }

        public Document OpenedDocument
        {
            get => openedDocument;
            set
            {
                SetProperty(ref openedDocument, value);
            }
        }

        public IAsyncRelayCommand HideMenuDocumentCommand { get; }
        public IAsyncRelayCommand<object> OpenMenuDocumentCommand { get; }
        public IAsyncRelayCommand<object> GoToPreviewCommand { get; }
        public IAsyncRelayCommand ShareDocumentCommand { get; }
        public IAsyncRelayCommand OpenDocumentCommand { get; }
        public IAsyncRelayCommand<ActionMenuItem<DocumentActionType>> SelectedDocumentMenuItemCommand { get; }

        /// <summary>
        /// Cleared and rebuilt on every OpenMenuDocumentAsync call, so it reflects the current
        /// document and the user's permissions.
        /// </summary>
        public ObservableCollection<ActionMenuItem<DocumentActionType>> DocumentMenuItems
        {
            get => documentMenuItems;
            set
            {
                SetProperty(ref documentMenuItems, value);
            }
        }

        private ObservableCollection<ActionMenuItem<DocumentActionType>> documentMenuItems = new ObservableCollection<ActionMenuItem<DocumentActionType>>();

        /// <summary>
        /// The appointment menu's delete choice opens it. HideMenuAppointmentsAsync or a successful
        /// delete closes it.
        /// </summary>
        public bool IsMenuDeleteAppointmentsConfirmOpened
        {
            get => isMenuDeleteAppointmentsConfirmOpened;
            set
            {
                SetProperty(ref isMenuDeleteAppointmentsConfirmOpened, value);
            }
        }

        public bool IsAppointmentsOpened
        {
            get => isAppointmentsOpened;
            set
            {
                SetProperty(ref isAppointmentsOpened, value);
            }
        }

        /// <summary>
        /// Cleared and rebuilt each time an appointment menu opens.
        /// </summary>
        public ObservableCollection<ActionMenuItem<AppointmentActionType>> MenuItemsAppointments
        {
            get => menuItemsAppointments;
            set
            {
                SetProperty(ref menuItemsAppointments, value);
            }
        }

        /// <summary>
        /// OpenMenuAppointmentsAsync sets it true when at least one entry was allowed.
        /// </summary>
        public bool IsMenuAppointmentsOpened
        {
            get => isMenuAppointmentsOpened;
            set
            {
                SetProperty(ref isMenuAppointmentsOpened, value);
            }
        }

        public Appointment OpenedAppointment
        {
            get => openedAppointment;
            set
            {
                SetProperty(ref openedAppointment, value);
            }
        }

        private ObservableCollection<ActionMenuItem<AppointmentActionType>> menuItemsAppointments = new ObservableCollection<ActionMenuItem<AppointmentActionType>>();
        public IAsyncRelayCommand LoadAppointmentsDeadlinesCommand { get; }
        public IAsyncRelayCommand HideMenuAppointmentsCommand { get; }
        public IAsyncRelayCommand<object> OpenMenuAppointmentsCommand { get; }
        public IAsyncRelayCommand<ActionMenuItem<AppointmentActionType>> SelectedMenuItemAppointmentsCommand { get; }
        public IAsyncRelayCommand ConfirmDeleteAppointmentsCommand { get; }

        /// <summary>
        /// Toggled through OpenShowDeleteFollowUp, which also hides or shows the tab bar.
        /// </summary>
        public bool IsDeleteFollowUpOpened
        {
            get => isDeleteFollowUpOpened;
            set
            {
                SetProperty(ref isDeleteFollowUpOpened, value);
            }
        }

        public IAsyncRelayCommand<CaseNote> GoToEditNoteCommand { get; }
        public IAsyncRelayCommand GoToNewFollowUpCommand { get; }
        public IAsyncRelayCommand GoToEditFollowUpCommand { get; }
        public IAsyncRelayCommand GoToEditTimesheetCommand { get; }
        public IAsyncRelayCommand OpenDeleteFollowUpCommand { get; }
        public IAsyncRelayCommand SetFollowUpAsCompletedCommand { get; }
        public IAsyncRelayCommand DismissFollowUpCommand { get; }
        public IAsyncRelayCommand ConfirmDeleteFollowUpCommand { get; }
        public IAsyncRelayCommand HideDeleteFollowUpCommand { get; }
        public IAsyncRelayCommand ConfirmCompletedFollowUpCommand { get; }
        public IAsyncRelayCommand HideCompletedFollowUpCommand { get; }

        /// <summary>
        /// Toggled through ShowCompletedFollowUpModal together with the tab bar.
        /// </summary>
        public bool IsMenuCompletedFollowUpOpened
        {
            get => isMenuCompletedFollowUpOpened;
            set
            {
                SetProperty(ref isMenuCompletedFollowUpOpened, value);
            }
        }

        public IAsyncRelayCommand HideMenuCommand { get; }
        public IAsyncRelayCommand<CaseNote> OpenMenuCommand { get; }
        public IAsyncRelayCommand<ActionMenuItem<NoteActionType>> SelectedMenuItemCommand { get; }
        public IAsyncRelayCommand ConfirmDeleteNoteCommand { get; }

        /// <summary>
        /// Rebuilt on each note menu open, always with the same two entries.
        /// </summary>
        public ObservableCollection<ActionMenuItem<NoteActionType>> MenuItemsNote
        {
            get => menuItemsNote;
            set
            {
                SetProperty(ref menuItemsNote, value);
            }
        }

        private ObservableCollection<ActionMenuItem<NoteActionType>> menuItemsNote = new ObservableCollection<ActionMenuItem<NoteActionType>>();

        /// <summary>
        /// OpenMenuAsync sets it when the note menu is shown.
        /// </summary>
        public bool IsMenuOpened
        {
            get => isMenuOpened;
            set
            {
                SetProperty(ref isMenuOpened, value);
            }
        }

        /// <summary>
        /// The note menu's delete choice opens it, and HideMenuAsync closes it.
        /// </summary>
        public bool IsMenuDeleteNoteConfirmOpened
        {
            get => isMenuDeleteNoteConfirmOpened;
            set
            {
                SetProperty(ref isMenuDeleteNoteConfirmOpened, value);
            }
        }

        public CaseNote OpenedNote
        {
            get => openedNote;
            set
            {
                SetProperty(ref openedNote, value);
            }
        }

        /// <summary>
        /// Raised only for clearing loads of the appointment list. Incremental pages leave it down.
        /// </summary>
        public bool IsBusyAppointmentList
        {
            get => isBusyAppointmentList;
            set
            {
                SetProperty(ref isBusyAppointmentList, value);
            }
        }

        /// <summary>
        /// Read-through to the appointment service's collection. The service fills it for the case
        /// id given in LoadAppointmentListAsync.
        /// </summary>
        public ObservableCollection<Appointment> Appointments
        {
            get => appointmentService.Appointments;
        }

        public IAsyncRelayCommand LoadAppointmentsCommand { get; }

        public int AppointmentsTotalCount
        {
            get => appointmentService.TotalCount;
        }

        /// <summary>
        /// Holds 5 while more appointment pages exist and -1 otherwise.
        /// </summary>
        public int RemainingAppointmentsThreshold
        {
            get { return remainingAppointmentsThreshold; }
            set { SetProperty(ref remainingAppointmentsThreshold, value); }
        }

        public bool IsBusyTimesheetList
        {
            get => isBusyTimesheetList;
            set
            {
                SetProperty(ref isBusyTimesheetList, value);
            }
        }

        /// <summary>
        /// Read-through to the timesheet service's list. It is cleared by nothing in this class,
        /// only reloaded.
        /// </summary>
        public ObservableCollection<TimesheetBaseDto> TimesheetsList
        {
            get => timesheetService.Timesheets;
        }

        public IAsyncRelayCommand LoadTimesheetsCommand { get; }

        public int TimesheetsTotalCount
        {
            get => timesheetService.TotalCount;
        }

        /// <summary>
        /// These totals come from the timesheet service. They are raised again after each timesheet
        /// list load, not after the overview load.
        /// </summary>
        public double TimesheetsTotalFees
        {
            get => timesheetService.TotalFees;
        }

        public double TimesheetsTotalExpenses
        {
            get => timesheetService.TotalExpenses;
        }

        public string TimesheetsTotalTime
        {
            get => timesheetService.TotalTime;
        }

        public int RemainingTimesheetsThreshold
        {
            get { return remainingTimesheetsThreshold; }
            set { SetProperty(ref remainingTimesheetsThreshold, value); }
        }

        public IAsyncRelayCommand HideCalendarMenuCommand { get; }
        public IAsyncRelayCommand OpenCalendarMenuCommand { get; }
        public IAsyncRelayCommand<ActionMenuItem<CalendarActionType>> SelectedCalendarMenuItemCommand { get; }

        public ObservableCollection<ActionMenuItem<CalendarActionType>> CalendarMenuItems
        {
            get => calendarMenuItems;
            set
            {
                SetProperty(ref calendarMenuItems, value);
            }
        }

        public bool IsOpenedCalenadarMenu
        {
            get => isOpenedCalenadarMenu;
            set
            {
                SetProperty(ref isOpenedCalenadarMenu, value);
            }
        }

        public IAsyncRelayCommand HideAddDocumentMenuCommand { get; }
        public IAsyncRelayCommand OpenAddDocumentMenuCommand { get; }
        public IAsyncRelayCommand<ActionMenuItem<DocumentActionType>> SelectedAddDocumentMenuItemCommand { get; }

        /// <summary>
        /// Holds the camera entry on every platform, plus the import entries for Android or iOS.
        /// </summary>
        public ObservableCollection<ActionMenuItem<DocumentActionType>> AddDocumentMenuItems
        {
            get => addDocumentMenuItems;
            set
            {
                SetProperty(ref addDocumentMenuItems, value);
            }
        }

        public bool IsOpenedAddDocumentMenu
        {
            get => isOpenedAddDocumentMenu;
            set
            {
                SetProperty(ref isOpenedAddDocumentMenu, value);
            }
        }

        public IAsyncRelayCommand HideTimesheetMenuCommand { get; }
        public IAsyncRelayCommand<object> OpenTimesheetMenuCommand { get; }
        public IAsyncRelayCommand<ActionMenuItem<TimesheetActionType>> SelectedTimesheetMenuItemCommand { get; }

        /// <summary>
        /// Rebuilt on every timesheet menu open from the edit and delete permissions and the
        /// entry's lock state.
        /// </summary>
        public ObservableCollection<ActionMenuItem<TimesheetActionType>> TimesheetMenuItems
        {
            get => timesheetMenuItems;
            set
            {
                SetProperty(ref timesheetMenuItems, value);
            }
        }

        private ObservableCollection<ActionMenuItem<TimesheetActionType>> timesheetMenuItems = new ObservableCollection<ActionMenuItem<TimesheetActionType>>();

        public bool IsOpenedTimesheetMenu
        {
            get => isOpenedTimesheetMenu;
            set
            {
                SetProperty(ref isOpenedTimesheetMenu, value);
            }
        }

        /// <summary>
        /// Set when a timesheet menu opens. The delete confirmation reads it, so it must stay the
        /// same between the menu and the confirm.
        /// </summary>
        public TimesheetBaseDto SelectedTimesheet
        {
            get => selectedTimesheet;
            set
            {
                SetProperty(ref selectedTimesheet, value);
            }
        }

        /// <summary>
        /// The timesheet menu's delete choice opens it. A successful delete or a 422 response
        /// closes it.
        /// </summary>
        public bool IsDeleteTimesheetOpened
        {
            get => isDeleteTimesheetOpened;
            set
            {
                SetProperty(ref isDeleteTimesheetOpened, value);
            }
        }

        /// <summary>
        /// Clearing empties the text, which reloads the documents while the Documents tab is
        /// selected. Confirm needs three characters, and focus and unfocus hand off to the base
        /// class.
        /// </summary>
        public IAsyncRelayCommand ClearSearchListTextCommand { get; }
        public IAsyncRelayCommand ConfirmSearchListTextCommand { get; }
        public IAsyncRelayCommand SearchTextListChangedCommad { get; }
        public IAsyncRelayCommand SearchTextListFocusedCommand { get; }
        public IAsyncRelayCommand SearchTextListUnfocusedCommand { get; }

        public bool IsSearchingList
        {
            get => isSearchingList;
            set
            {
                SetProperty(ref isSearchingList, value);
            }
        }

        public string SearchTextList
        {
            // The search text is kept only for the Documents tab. On any other tab the getter
            // returns empty and the setter ignores the value, so typing there neither stores text
            // nor starts a search.
            get => TabSelectedIndex == (int)CaseOverviewItemTabView.CaseOverviewItemType.Documents ?
                    searchTextListDocument : string.Empty;
            set
            {
                var changedSearchText = TabSelectedIndex == (int)CaseOverviewItemTabView.CaseOverviewItemType.Documents ?
                    SetProperty(ref searchTextListDocument, value) : false;
                // Only clearing the text searches automatically. Non-empty text waits for
                // ConfirmSearchListTextAsync, which needs at least three non-blank characters.
                // Checking the getter here means the Documents-tab rule applies again.
                if (changedSearchText && SearchOnNullOrEmptyTextList && string.IsNullOrEmpty(SearchTextList))
                {
                    // A setter cannot await, so the returned task is not observed here, and its
                    // exceptions do not reach the setter's caller.
                    SearchTextListChangedAsync();
                }
            }
        }

        /// <summary>
        /// Recomputed on each full load from the server setting and the case's archived flag.
        /// </summary>
        public bool BlockCreationTimesheetOnArchivedCasesEnabled
        {
            get => blockCreationTimesheetOnArchivedCasesEnabled;
            set
            {
                SetProperty(ref blockCreationTimesheetOnArchivedCasesEnabled, value);
            }
        }
        public ObservableCollection<TimesheetChartData> ChartData { get; set; } = new ObservableCollection<TimesheetChartData>();

        /// <summary>
        /// Receives a tab position, which ChangeSelectedTabAsync stores as the selected index.
        /// </summary>
        public IAsyncRelayCommand<int> ChangeSelectedTabCommand { get; }
        public IAsyncRelayCommand GotoDetailsCommand { get; }
        public IAsyncRelayCommand GoToNewNoteCommand { get; }
        public IAsyncRelayCommand GoToNewTimesheetCommand { get; }
        public IAsyncRelayCommand<object> OpenContactCommand { get; }
        public IAsyncRelayCommand GotoNewAppointmentHearingCommand { get; }
        public IAsyncRelayCommand<object> GoToEditAppointmentCommand { get; }
        public IAsyncRelayCommand ConfirmDeleteTimesheetCommand { get; }
        public IAsyncRelayCommand OpenDocumentsFolderCommand { get; }

        /// <summary>
        /// Wires every command to its handler, builds the tabs and resets all state, then
        /// subscribes to save and upload messages from other pages. The case itself is not loaded
        /// here. That waits for OnEntered and its navigation parameter.
        /// </summary>
        public CaseOverviewViewModel(
            CaseService caseService,
            AuthorizationService localAuthorizationService,
            DocumentService documentService,
            AppointmentService appointmentService,
            TimesheetService timesheetService,
            CalendarService calendarService,
            IAuthorizationService authorizationService,
            MediaService mediaService,
            IPlatformService platformService,
            TaskService taskService,
            NotificationService notificationService) : base(authorizationService, caseService, taskService, notificationService, platformService)
        {
            this.documentService = documentService;
            this.appointmentService = appointmentService;
            this.timesheetService = timesheetService;
            this.calendarService = calendarService;
            this.platformService = platformService;
            this.mediaService = mediaService;
            this.localAuthorizationService = localAuthorizationService;

            ChangeSelectedTabCommand = new AsyncRelayCommand<int>(ChangeSelectedTabAsync);
            GotoDetailsCommand = new AsyncRelayCommand(GotoDetailsAsync);
            GoToNewNoteCommand = new AsyncRelayCommand(GoToNewNoteAsync);

            GoToEditNoteCommand = new AsyncRelayCommand<CaseNote>(GoToEditNoteAsync);
            OpenContactCommand = new AsyncRelayCommand<object>(OpenContactAsync);

            GoToNewFollowUpCommand = new AsyncRelayCommand(GoToNewFollowUpAsync);
            GoToEditFollowUpCommand = new AsyncRelayCommand(GoToPreviewFollowUpAsync);
            OpenDeleteFollowUpCommand = new AsyncRelayCommand(OpenDeleteFollowUpAsync);
            SetFollowUpAsCompletedCommand = new AsyncRelayCommand(SetFollowUpAsCompletedAsync);
            ConfirmDeleteFollowUpCommand = new AsyncRelayCommand(ConfirmDeleteUpAsync);
            HideDeleteFollowUpCommand = new AsyncRelayCommand(HideFollowUpDeleteAsync);

            // The tapped item arrives as object, and the handler checks it for TimesheetBaseDto,
            // so other item types do nothing.
            GoToEditTimesheetCommand = new AsyncRelayCommand<object>(GoToEditTimesheetAsync);
            ConfirmDeleteTimesheetCommand = new AsyncRelayCommand(ConfirmDeleteTimesheetAsync);
            SelectedTimesheetMenuItemCommand = new AsyncRelayCommand<ActionMenuItem<TimesheetActionType>>(ActionSelectedTimesheetMenuItemAsync);
            HideTimesheetMenuCommand = new AsyncRelayCommand(HideTimesheetMenuAsync);
            OpenTimesheetMenuCommand = new AsyncRelayCommand<object>(OpenTimesheetMenuAsync);

            // An incremental documents load uses clear false and no search text, so the current
            // SearchTextList and sort order are reused for the next page.
            LoadDocumentsCommand = new AsyncRelayCommand(async () => await LoadDocumentsAsync(false));
            // The appointment, timesheet and notes load commands also pass clear false, so they
            // continue paging instead of restarting.
            LoadAppointmentsCommand = new AsyncRelayCommand(async () => await LoadAppointmentListAsync());
            LoadTimesheetsCommand = new AsyncRelayCommand(async () => await LoadTimesheetListAsync());
            LoadCaseNotesCommand = new AsyncRelayCommand(async () => await LoadNotesAsync());
            // Show and hide share one method. The flag decides whether the panel takes a snapshot
            // of the choices or restores it.
            ShowFiltersTasksDeadlinesCommand = new AsyncRelayCommand(async () => await SetVisibleFiltersTasksDeadlinesAsync(true));
            HiddenFiltersTasksDeadlinesCommand = new AsyncRelayCommand(async () => await SetVisibleFiltersTasksDeadlinesAsync(false));
            // Apply and remove both restart the tasks list from its first page.
            SetFiltersTasksDeadlinesCommand = new AsyncRelayCommand(SetFiltersTasksDeadlinesAsync);
            RemoveFilterTasksDeadlinesCommand = new AsyncRelayCommand<ItemFilter>(RemoveFilterTaskAndDeadlinesAsync);
            ShowFiltersDocumentsCommand = new AsyncRelayCommand(async () => await SetVisibleFiltersDocumentsAsync(true));
            HiddenFiltersDocumentsCommand = new AsyncRelayCommand(async () => await SetVisibleFiltersDocumentsAsync(false));
            SetFiltersDocumentsCommand = new AsyncRelayCommand(SetFiltersDocumentsAsync);
            RemoveFilterDocumentsCommand = new AsyncRelayCommand<ItemFilter>(RemoveFilterDocumentsAsync);
            ShareDocumentCommand = new AsyncRelayCommand(ShareDocumentAsync);
            OpenDocumentCommand = new AsyncRelayCommand(OpenDocumentAsync);
            HideMenuDocumentCommand = new AsyncRelayCommand(HideMenuDocumentAsync);
            OpenMenuDocumentCommand = new AsyncRelayCommand<object>(OpenMenuDocumentAsync);
            GoToPreviewCommand = new AsyncRelayCommand<object>(GoToPreviewAsync);
            SelectedDocumentMenuItemCommand = new AsyncRelayCommand<ActionMenuItem<DocumentActionType>>(ActionSelectedDocumentMenuItemAsync);

            // Wiring for the note menu. Open builds the menu, a selected entry dispatches edit or
            // delete, and confirm deletes OpenedNote.
            SelectedMenuItemCommand = new AsyncRelayCommand<ActionMenuItem<NoteActionType>>(ActionSelectedNoteAsync);
            HideMenuCommand = new AsyncRelayCommand(HideMenuAsync);
            OpenMenuCommand = new AsyncRelayCommand<CaseNote>(OpenMenuAsync);
            ConfirmDeleteNoteCommand = new AsyncRelayCommand(DeleteNoteAsync);

            // Wiring for the appointment menu, in the same shape as the notes: edit, open menu,
            // dispatch the choice, and confirm the delete of OpenedAppointment.
            GoToEditAppointmentCommand = new AsyncRelayCommand<object>(GoToEditAppointmentAsync);
            HideMenuAppointmentsCommand = new AsyncRelayCommand(HideMenuAppointmentsAsync);
            OpenMenuAppointmentsCommand = new AsyncRelayCommand<object>(OpenMenuAppointmentsAsync);
            SelectedMenuItemAppointmentsCommand = new AsyncRelayCommand<ActionMenuItem<AppointmentActionType>>(ActionSelectedAppointmentAsync);
            ConfirmDeleteAppointmentsCommand = new AsyncRelayCommand(ConfirmDeleteAppointmentsAsync);

            SelectedCalendarMenuItemCommand = new AsyncRelayCommand<ActionMenuItem<CalendarActionType>>(ActionSelectedCalendarMenuItemAsync);
            HideCalendarMenuCommand = new AsyncRelayCommand(HideCalendarMenuAsync);
            OpenCalendarMenuCommand = new AsyncRelayCommand<CaseNote>(OpenCalendarMenuAsync);

            SelectedAddDocumentMenuItemCommand = new AsyncRelayCommand<ActionMenuItem<DocumentActionType>>(ActionSelectedAddDocumentMenuItemAsync);
            HideAddDocumentMenuCommand = new AsyncRelayCommand(HideAddDocumentMenuAsync);
            OpenAddDocumentMenuCommand = new AsyncRelayCommand(OpenAddDocumentMenuAsync);

            GoToNewTimesheetCommand = new AsyncRelayCommand(GoToNewTimesheetAsync);

            ConfirmCompletedFollowUpCommand = new AsyncRelayCommand(ConfirmCompletedFollowUpAsync);
            HideCompletedFollowUpCommand = new AsyncRelayCommand(HideCompleteFollowUpAsync);

            ClearSearchListTextCommand = new AsyncRelayCommand(ClearSearchListTextAsync);
            ConfirmSearchListTextCommand = new AsyncRelayCommand(ConfirmSearchListTextAsync);
            SearchTextListChangedCommad = new AsyncRelayCommand(SearchTextListChangedAsync);
            SearchTextListFocusedCommand = new AsyncRelayCommand(SearchTextListFocusedAsync);
            SearchTextListUnfocusedCommand = new AsyncRelayCommand(SearchTextListUnfocusedAsync);

            OpenDocumentsFolderCommand = new AsyncRelayCommand(OpenDocumentsFolderAsync);

            // SetView runs first so the tab list exists before SetDataView touches
            // TabSelectedIndex. Each tab takes its first selected state from the index as it is
            // when SetView runs.
            SetView();
            // SetDataView appends entries to the calendar and add-document menus without clearing
            // them, and only this constructor calls it. A second call would list each entry twice.
            SetDataView();

            // After a timesheet is saved, both the overview totals and the list reload, because
            // totals come from separate calls.
            Messenger.Register<object, SaveTimesheetMessage>(this, async (recipent, message) =>
            {
                try
                {
                    // The two loads run one after the other. The list restarts from its first page
                    // so the saved entry appears in place.
                    await LoadTimesheetOverviewAsync();
                    await LoadTimesheetListAsync(true);
                }
                catch (Exception ex)
                {
                    await ShowErrorAsync(ex);
                }
            });
            // No case check is made here, unlike in the note handler. Every such message reloads
            // hearings, recent upcoming appointments and the full appointment list, in that order.
            Messenger.Register<object, SaveAppointmentHearingMessage>(this, async (recipent, message) =>
            {
                try
                {
                    await LoadHearingsAsync();
                    await LoadRecentUpcomingAppointmentsAsync();

                    await LoadAppointmentListAsync(true);
                }
                catch (Exception ex)
                {
                    await ShowErrorAsync(ex);
                }
            });
            // Saved tasks refresh the full list and the overview's recent tasks.
            Messenger.Register<object, SaveTasksMessage>(this, async (recipent, message) =>
            {
                try
                {
                    await LoadTasksDeadlinesAsync(true);
                    await LoadRecentTasksDeadlinesAsync();
                }
                catch (Exception ex)
                {
                    await ShowErrorAsync(ex);
                }
            });
            // The full list reload passes no search text, so it reuses SearchTextList and the
            // selected sort order.
            Messenger.Register<object, SaveDocumentPropertiesMessage>(this, async (recipent, message) =>
            {
                try
                {
                    // The loading overlay covers both reloads, because the documents tab and the
                    // recent documents on the overview change together.
                    await ExecuteWithLoadingAsync(async () =>
                    {
                        await LoadDocumentsAsync(true);
                        await LoadRecentDocumentsAsync();
                    });
                }
                catch (Exception ex)
                {
                    await ShowErrorAsync(ex);
                }
            });
            Messenger.Register<object, CaseNoteCreatedMessage>(this, async (recipent, message) =>
            {
                try
                {
                    // Note messages may come from notes on other cases. Only a note for the case
                    // on screen triggers a reload.
                    if (message.Value.SelectedItem.Id == this.Case.Id)
                    {
                        // Recent notes reload first, then the full list restarts from its first
                        // page.
                        await LoadRecentNotesAsync();
                        await LoadNotesAsync(true);
                    }
                }
                catch (Exception ex)
                {
                    await ShowErrorAsync(ex);
                }
            });
            // This view model also sends this message after completing or deleting a follow-up,
            // and handles it here to refresh both document lists under the loading overlay.
            Messenger.Register<object, CaseFollowupDocumentCreatedMessage>(this, async (recipent, message) =>
            {
                try
                {
                    await ExecuteWithLoadingAsync(async () =>
                    {
                        await LoadRecentDocumentsAsync();
                        await LoadDocumentsAsync(true);
                    });
                }
                catch (Exception ex)
                {
                    await ShowErrorAsync(ex);
                }
            });
            // Unlike the other two document handlers, uploads reload without the loading overlay.
            // Only the section busy flags show progress.
            Messenger.Register<object, UploadDocumentMessage>(this, async (recipent, message) =>
            {
                try
                {
                    await LoadRecentDocumentsAsync();
                    await LoadDocumentsAsync(true);
                }
                catch (Exception ex)
                {
                    await ShowErrorAsync(ex);
                }
            });
        }

        private Task ClearSearchListTextAsync()
        {
            // Setting a single space first forces SetProperty to see a real change when the next
            // line sets the empty string. That change is what makes the setter run the automatic
            // search on an empty query, even if the text was already empty.
            SearchTextList = " ";
            SearchTextList = string.Empty;
            // Hides the base class's confirm-search button once the text is cleared.
            VisibleConfirmSearchButton = false;
            return Task.CompletedTask;
        }

        private async Task ConfirmSearchListTextAsync(CancellationToken cancellationToken = default)
        {
            // A confirmed search runs only for at least 3 characters. For example "ab" is ignored,
            // while "abc" reloads documents filtered by that text.
            if (!string.IsNullOrWhiteSpace(SearchTextList) &&
                    SearchTextList.Length >= 3)
            {
                // Length counts spaces, so " ab" passes with one space and two letters. "   " is
                // refused by the whitespace check before the length is read.
                await this.ExecuteAsync(async () =>
                {
                    SearchByTabSelectedIndex();
                }, true, false);
            }
        }

        private async Task SearchTextListChangedAsync()
        {
            // The property setter may be reached off the UI thread. The search updates bound
            // collections and busy flags, so it is marshalled to the main thread when needed.
            if (MainThread.IsMainThread)
            {
                await DoSearchTextListChangedAsync();
            }
            else
            {
                // Awaiting InvokeOnMainThreadAsync keeps this task pending until the search has
                // run on the UI thread.
                await MainThread.InvokeOnMainThreadAsync(async () => await DoSearchTextListChangedAsync());
            }
        }

        /// <summary>
        /// Runs the same search as a confirm but without the three-character rule, so it searches
        /// with whatever text is present, including empty text.
        /// </summary>
        private async Task DoSearchTextListChangedAsync()
        {
            await this.ExecuteAsync(async () =>
            {
                SearchByTabSelectedIndex();
            }, true, false);
        }

        /// <summary>
        /// This is async void, so callers cannot await it and its exceptions are not observed by
        /// their awaits. ExecuteAsync around it returns before LoadDocumentsAsync has finished.
        /// </summary>
        public async void SearchByTabSelectedIndex()
        {
            // Only the Documents tab has a searchable list. On any other tab the call does
            // nothing.
            if (TabSelectedIndex == (int)CaseOverviewItemTabView.CaseOverviewItemType.Documents)
            {
                // clear true restarts the document list from its first page with the current text.
                await LoadDocumentsAsync(true, SearchTextList);
            }
        }

        /// <summary>
        /// Hands the unfocus event of the search box to the base class unchanged.
        /// </summary>
        public async Task SearchTextListUnfocusedAsync()
        {
            await OnSearchTextUnfocusedAsync();
        }

        public async Task SearchTextListFocusedAsync()
        {
            await OnSearchTextFocusedAsync();
        }

        /// <summary>
        /// Confirms the completed follow-up modal for OpenedDocument. A failed response leaves the
        /// modal open and shows a translated error. On success the modal closes and the documents
        /// reload through the message handler.
        /// </summary>
        private async Task ConfirmCompletedFollowUpAsync()
        {
            await this.ExecuteWithLoadingAsync(async () =>
            {
                try
                {
                    var response = await this.documentService.SetFollowUpAsCompletedAsync((long)OpenedDocument.FollowUpId);

                    if (response.Success)
                    {
                        this.ShowCompletedFollowUpModal(false);
                        // This message is also handled by this view model, which reloads recent
                        // and full document lists. That is how the completed follow-up disappears
                        // from the screen.
                        Messenger.Send(new CaseFollowupDocumentCreatedMessage());
                    }
                    else
                    {
                        await ShowTranslatedErrorAsync("Case.Overview.DetailErrorCompletedFollowUp", "Case.Overview.TitleErrorCompletedFollowUp");
                    }
                }
                catch (Exception ex)
                {
                    await ShowTranslatedErrorAsync(ex, "Case.Overview.Exception");
                }
            });
        }

        /// <summary>
        /// Dismisses the completed follow-up modal without any server call.
        /// </summary>
        private Task HideCompleteFollowUpAsync()
        {
            this.ShowCompletedFollowUpModal(false);

            return Task.CompletedTask;
        }

        /// <summary>
        /// The tab bar is hidden while the modal is shown and restored when it closes.
        /// </summary>
        private void ShowCompletedFollowUpModal(bool isVisible)
        {
            this.IsMenuCompletedFollowUpOpened = isVisible;
            this.IsTabBarVisible = !isVisible;
        }

        /// <summary>
        /// Both choices close the appointment dialog first. For Delete the order matters:
        /// HideMenuAppointmentsAsync clears the confirm flag and shows the tab bar, so the confirm
        /// must open after it.
        /// </summary>
        private async Task ActionSelectedAppointmentAsync(ActionMenuItem<AppointmentActionType> actionMenuItem)
        {
            switch (actionMenuItem.Action)
            {
                case AppointmentActionType.Edit:
                    await HideMenuAppointmentsAsync();
                    // Passes the appointment that opened the menu, which GoToEditAppointmentAsync
                    // stores again before navigating.
                    await GoToEditAppointmentAsync(OpenedAppointment);
                    break;
                case AppointmentActionType.Delete:
                    await HideMenuAppointmentsAsync();
                    IsTabBarVisible = false;
                    IsMenuDeleteAppointmentsConfirmOpened = true;
                    break;
            }
        }

        /// <summary>
        /// Opens the appointment form for an existing item and ignores any value that is not an
        /// Appointment. The form gets the item's own category, so a hearing opens as a hearing,
        /// together with the case and the appointment id.
        /// </summary>
        public Task GoToEditAppointmentAsync(object objectAppointemnt)
        {
            var appointment = objectAppointemnt as Appointment;
            if (appointment != null)
            {
                OpenedAppointment = appointment;

                NavigationService.NavigateToAsync("AppointmentHearingForm", new AppointmentHearingNavigationParameters(
                    openedAppointment.TypeCategory,
                    Case,
                    OpenedAppointment?.Id));
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// The tab bar comes back whenever the appointment dialogs are dismissed.
        /// </summary>
        private Task HideMenuAppointmentsAsync()
        {
            // Clears only the delete confirmation flag and shows the tab bar again.
            IsMenuDeleteAppointmentsConfirmOpened = false;

            IsTabBarVisible = true;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Builds the appointment menu for the tapped item each time it opens. Values that are not
        /// an Appointment are ignored.
        /// </summary>
        private Task OpenMenuAppointmentsAsync(object objectAppointemnt)
        {
            var appointment = objectAppointemnt as Appointment;
            if (appointment != null)
            {
                OpenedAppointment = appointment;
                // A property pattern is used so a null appointment is treated as not a hearing
                // rather than throwing. It decides whether hearing or appointment texts are used.
                var isHearing = OpenedAppointment is { TypeCategory: WKCalendarCategory.Hearing };

                // Entries from a previously opened appointment are removed before the permission
                // checks add new ones.
                MenuItemsAppointments.Clear();

                // Each entry is gated by its own permission. With neither permission the menu
                // stays closed.
                if (authorizationService.Contains("EditAppointmentAndHearings"))
                    MenuItemsAppointments.Add(new ActionMenuItem<AppointmentActionType>(AppointmentActionType.Edit,
                                                                                         isHearing ? "ActionMenu_Hearing_Edit" : "ActionMenu_Appointment_Edit",
                                                                                         "EditAppointmentAndHearings",
                                                                                         TranslationService.GetString("Case.Appointments.EditGeneric"),
                                                                                          "\uEB56",
                                                                                         "wk-icons.ttf"));

                // Delete is checked on its own, so a user can get delete without edit or edit
                // without delete.
                if (authorizationService.Contains("DeleteAppointmentAndHearings"))
                    MenuItemsAppointments.Add(new ActionMenuItem<AppointmentActionType>(AppointmentActionType.Delete,
                                                                                         isHearing ? "ActionMenu_Hearing_Delete" : "ActionMenu_Appointment_Delete",
                                                                                         "DeleteAppointmentAndHearings", 
                                                                                         TranslationService.GetString("Case.Appointments.DeleteGeneric"),
                                                                                          "\uEB84",
                                                                                         "wk-icons.ttf"));

                if (MenuItemsAppointments.Count > 0)
                {
                    IsMenuAppointmentsOpened = true;
                    IsTabBarVisible = false;
                }
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Deletes OpenedAppointment, the item whose menu led here. A failed response leaves the
        /// confirm dialog open and shows a translated error.
        /// </summary>
        private async Task ConfirmDeleteAppointmentsAsync()
        {
            await this.ExecuteWithLoadingAsync(async () =>
            {
                try
                {
                    var response = await this.calendarService.DeleteAppointmentAsync(OpenedAppointment.Id);

                    if (response.Success)
                    {
                        OpenShowDeleteAppointments(false);

                        // The lists are refreshed here. The message then also reaches this view
                        // model's own SaveAppointmentHearingMessage handler, which reloads
                        // hearings, recent appointments and the appointment list a second time.
                        await Task.WhenAll(this.LoadAppointmentListAsync(true), 
                                           this.LoadHearingsAsync(),
                                           this.LoadRecentUpcomingAppointmentsAsync());

                        Messenger.Send(new SaveAppointmentHearingMessage());
                    }
                    else
                    {
                        await this.ShowTranslatedErrorAsync("Case.Overview.DetailErrorDeleteAppointment", "Case.Overview.TitleErrorDeleteAppointment");
                    }
                }
                catch (Exception ex)
                {
                    await ShowTranslatedErrorAsync(ex, "Case.Overview.Exception");
                }
            });
        }

        private void OpenShowDeleteAppointments(bool isVisible)
        {
            this.IsMenuDeleteAppointmentsConfirmOpened = isVisible;
            this.IsTabBarVisible = !isVisible;
        }

        /// <summary>
        /// Works like the appointment dispatcher. The note dialog closes first, then edit
        /// navigates, or delete opens the confirmation with the tab bar hidden.
        /// </summary>
        private async Task ActionSelectedNoteAsync(ActionMenuItem<NoteActionType> actionMenuItem)
        {
            switch (actionMenuItem.Action)
            {
                case NoteActionType.Edit:
                    await HideMenuAsync();
                    GoToEditNoteAsync(OpenedNote);
                    break;
                case NoteActionType.Delete:
                    await HideMenuAsync();
                    IsTabBarVisible = false;
                    IsMenuDeleteNoteConfirmOpened = true;
                    break;
            }
        }

        /// <summary>
        /// Called after a menu choice and after a successful delete. It clears the delete
        /// confirmation and shows the tab bar again.
        /// </summary>
        private Task HideMenuAsync()
        {
            IsMenuDeleteNoteConfirmOpened = false;

            IsTabBarVisible = true;
            return Task.CompletedTask;
        }

        /// <summary>
        /// The note menu always offers edit and delete. Unlike the other menus, no permission is
        /// checked here.
        /// </summary>
        private Task OpenMenuAsync(CaseNote note)
        {
            OpenedNote = note;

            MenuItemsNote.Clear();

            MenuItemsNote.Add(new ActionMenuItem<NoteActionType>(NoteActionType.Edit, "ActionMenu_Note_Edit", string.Empty, TranslationService.GetString("Case.Note.EditNote"), "\uEB56", "wk-icons.ttf"));
            MenuItemsNote.Add(new ActionMenuItem<NoteActionType>(NoteActionType.Delete, "ActionMenu_Note_Delete", string.Empty, TranslationService.GetString("Case.Note.DeleteNote"), "\uEB84", "wk-icons.ttf"));
            // Raises a change for the property itself, on top of the collection's own change
            // events, so bindings read MenuItemsNote again.
            OnPropertyChanged("MenuItemsNote");

            IsMenuOpened = true;
            IsTabBarVisible = false;

            return Task.CompletedTask;
        }

        /// <summary>
        /// Stores the note as OpenedNote before navigating, so later menu actions see the same
        /// note.
        /// </summary>
        public async Task GoToEditNoteAsync(CaseNote note)
        {
            OpenedNote = note;

            // Edit reuses the new-note page. Passing the note is what puts that page in edit mode.
            await NavigationService.NavigateToAsync("NewCaseNote", new CaseNavigationParameters(Case, 0, false, OpenedNote));
        }

        /// <summary>
        /// Deletes OpenedNote under the loading overlay. On success the dialog closes, recent notes
        /// reload, and then the full list restarts. A failed response leaves the dialog open.
        /// </summary>
        private async Task DeleteNoteAsync()
        {
            await ExecuteWithLoadingAsync(async () =>
            {
                try
                {
                    var response = await caseService.DeleteNoteAsync(OpenedNote.Id);

                    if (response.Success)
                    {
                        await HideMenuAsync();
                        await LoadRecentNotesAsync();
                        await LoadNotesAsync(true);
                    }
                    else
                    {
                        await ShowTranslatedErrorAsync("Case.Overview.DetailErrorDeleteFollowUp", "Case.Overview.TitleErrorDeleteFollowUp");
                    }
                }
                catch (Exception ex)
                {
                    await this.ShowErrorAsync(ex);
                }
            });
        }

        /// <summary>
        /// Deletes the follow-up of OpenedDocument without the loading overlay. On success the
        /// delete dialog closes and the tab bar returns. On failure the dialog stays open.
        /// </summary>
        private async Task ConfirmDeleteUpAsync()
        {
            try
            {
                var response = await documentService.DeleteFollowUpAsync((long)this.openedDocument.FollowUpId);

                if (response.Success)
                {
                    OpenShowDeleteFollowUp(false);

                    // The document lists refresh through this view model's own handler for this
                    // message. No reload is done directly here.
                    Messenger.Send(new CaseFollowupDocumentCreatedMessage());
                }
                else
                {
                    await ShowTranslatedErrorAsync("Case.Overview.DetailErrorDeleteFollowUp", "Case.Overview.TitleErrorDeleteFollowUp");
                }
            }
            catch (Exception ex)
            {
                await ShowTranslatedErrorAsync(ex, "Case.Overview.Exception");
            }
        }

        /// <summary>
        /// Used by the document menu's edit follow-up entry. It closes any delete dialog, checks
        /// View permission on the document, hides the menu, and opens the follow-up page in
        /// non-preview mode.
        /// </summary>
        private async Task GoToEditFollowUpAsync()
        {
            await ExecuteAsync(async () =>
            {
                OpenShowDeleteFollowUp(false);

                // A true result means access is denied. The not-authorized view is shown and
                // navigation stops.
                IsOpenedNotAuthorized = await this.authorizationService.CheckAuthorizationAsync(OpenedDocument.Id, "Document", "View");
                if (IsOpenedNotAuthorized)
                    return;

                await HideMenuDocumentAsync();

                await NavigationService.NavigateToAsync("NewFollowUp", new FollowUpNavigationParameter(OpenedDocument, Case, false));
            }, false, true);
        }

        /// <summary>
        /// Opens the follow-up page in preview, after the same close, View check and menu hide
        /// steps as the edit path.
        /// </summary>
        private async Task GoToPreviewFollowUpAsync()
        {
            await ExecuteAsync(async () =>
            {
                OpenShowDeleteFollowUp(false);

                IsOpenedNotAuthorized = await this.authorizationService.CheckAuthorizationAsync(OpenedDocument.Id, "Document", "View");
                if (IsOpenedNotAuthorized)
                    return;

                await HideMenuDocumentAsync();

                // The follow-up page is opened with the last flag true here, for preview. The new
                // and edit paths pass false.
                await NavigationService.NavigateToAsync("NewFollowUp", new FollowUpNavigationParameter(OpenedDocument, Case, true));
            }, false, true);
        }

        /// <summary>
        /// Runs from the document menu. It closes the other dialogs, then opens the completed
        /// follow-up modal, and the server call happens only in ConfirmCompletedFollowUpAsync.
        /// </summary>
        private async Task GoToSetAsCompletedFollowUp()
        {
            OpenShowDeleteFollowUp(false);

            await HideMenuDocumentAsync();

            this.ShowCompletedFollowUpModal(true);
        }

        /// <summary>
        /// HideMenuDocumentAsync finishes synchronously, so its effects are complete before the
        /// next line. Hiding the menu shows the tab bar, then opening the delete dialog hides it
        /// again, so the tab bar ends hidden.
        /// </summary>
        private Task OpenDeleteFollowUpAsync()
        {
            HideMenuDocumentAsync();

            OpenShowDeleteFollowUp(true);

            return Task.CompletedTask;
        }

        /// <summary>
        /// Follows the same order as the delete path and ends with the completed modal shown and
        /// the tab bar hidden.
        /// </summary>
        private Task SetFollowUpAsCompletedAsync()
        {
            HideMenuDocumentAsync();

            ShowCompletedFollowUpModal(true);

            return Task.CompletedTask;
        }

        /// <summary>
        /// Closing in this order shuts both the delete dialog and the document menu and leaves the
        /// tab bar shown.
        /// </summary>
        private Task HideFollowUpDeleteAsync()
        {
            OpenShowDeleteFollowUp(false);

            HideMenuDocumentAsync();

            return Task.CompletedTask;
        }

        /// <summary>
        /// The document menu offers this only for a document without a follow-up. The follow-up
        /// page gets the document and case in non-preview mode.
        /// </summary>
        private async Task GoToNewFollowUpAsync()
        {
            await ExecuteAsync(async () =>
            {
                OpenShowDeleteFollowUp(false);

                IsOpenedNotAuthorized = await this.authorizationService.CheckAuthorizationAsync(OpenedDocument.Id, "Document", "View");
                if (IsOpenedNotAuthorized)
                    return;

                await HideMenuDocumentAsync();

                await NavigationService.NavigateToAsync("NewFollowUp", new FollowUpNavigationParameter(OpenedDocument, Case, false));
            }, false, true);
        }

        /// <summary>
        /// Opens the document properties form after the two permission checks below. The form
        /// receives only the document id.
        /// </summary>
        private async Task GoToEditPropertiesAsync()
        {
            await ExecuteAsync(async () =>
            {
                OpenShowDeleteFollowUp(false);

                IsOpenedNotAuthorized = await this.authorizationService.CheckAuthorizationAsync(OpenedDocument.Id, "Document", "View");
                if (IsOpenedNotAuthorized)
                    return;

                // Property editing needs both View and Property rights. They are checked in that
                // order and stop at the first denial.
                IsOpenedNotAuthorized = await this.authorizationService.CheckAuthorizationAsync(OpenedDocument.Id, "Document", "Property");
                if (IsOpenedNotAuthorized)
                    return;


                await HideMenuDocumentAsync();

                await NavigationService.NavigateToAsync("DocumentPropertiesForm", new DocumentPropertiesFormNavigationParameters(OpenedDocument.Id));
            }, false, true);
        }

        /// <summary>
        /// Opens the timesheet form for an existing entry, both from a row tap and from the
        /// timesheet menu's edit entry. The form gets the id with the entry's locked and reviewed
        /// state.
        /// </summary>
        private async Task GoToEditTimesheetAsync(object timesheet)
        {
            await ExecuteAsync(async () =>
            {
                // Without the edit permission the tap does nothing and no message is shown.
                if (authorizationService.Contains("TimesheetsCaseEdit"))
                {
                    if (timesheet is TimesheetBaseDto selectedTimesheet && selectedTimesheet != null)
                    {
                        await NavigationService.NavigateToAsync("TimesheetForm",
                            new TimesheetNavigationParameters(selectedTimesheet.Id, selectedTimesheet.IsLocked, selectedTimesheet.IsReviewed));
                    }
                }
            }, false, true);
        }

        /// <summary>
        /// Deletes SelectedTimesheet after the user confirms. The case id is taken from the
        /// timesheet itself, not from Case.
        /// </summary>
        private async Task ConfirmDeleteTimesheetAsync()
        {
            try
            {
                // The case id falls back to 0 when the timesheet carries no case.
                var response = await timesheetService.DeleteTimesheetAsync((int)SelectedTimesheet.Id, (int)(SelectedTimesheet.Case?.Id ?? 0L));

                // On success the dialog closes, and both the list, from page one, and the overview
                // totals reload.
                if (response.Success)
                {
                    IsDeleteTimesheetOpened = false;
                    LoadTimesheetListAsync(true);
                    LoadTimesheetOverviewAsync();
                }
                else
                {
                    await ShowTranslatedErrorAsync("Case.Overview.DetailErrorDeleteTimesheet", "Case.Overview.TitleErrorDeleteTimesheet");
                }
            }
            catch (ApiException apiEx)
            {
                // A 422 response is shown as deletion forbidden, using the not-authorized view
                // instead of a generic error. The confirmation dialog is closed first.
                if (apiEx.StatusCode == HttpStatusCode.UnprocessableEntity)
                {
                    this.HeaderTextNotAuthorized = TranslationService.GetString("General.DeletionForbidden");
                    this.ContentTextNotAuthorized = TranslationService.GetString("Timesheet.DeletionForbiddenComment");

                    IsDeleteTimesheetOpened = false;
                    IsOpenedNotAuthorized = true;
                }
            }
            catch (Exception ex)
            {
                await ShowTranslatedErrorAsync(ex, "Case.Overview.Exception");
            }
        }

        /// <summary>
        /// Builds the timesheet menu for the tapped entry. A value that is not a TimesheetBaseDto
        /// leaves the previous selection, menu and open flag unchanged.
        /// </summary>
        private Task OpenTimesheetMenuAsync(object selectedTimesheet)
        {
            if (selectedTimesheet is TimesheetBaseDto timesheet && timesheet != null)
            {
                SelectedTimesheet = timesheet;

                TimesheetMenuItems.Clear();

                if (authorizationService.Contains("TimesheetsCaseEdit"))
                    TimesheetMenuItems.Add(new ActionMenuItem<TimesheetActionType>(TimesheetActionType.EditTimesheet, "ActionMenu_Timesheet_Edit", "TimesheetsCaseEdit", TranslationService.GetString("Timesheet.Menu.Edit"), "\uEB56", "wk-icons.ttf"));

                // Locked timesheets never offer delete, even with the delete permission.
                if (authorizationService.Contains("TimesheetsCaseDelete") && !SelectedTimesheet.IsLocked)
                    TimesheetMenuItems.Add(new ActionMenuItem<TimesheetActionType>(TimesheetActionType.DeleteTimesheet, "ActionMenu_Timesheet_Delete", "TimesheetsCaseDelete", TranslationService.GetString("Timesheet.Menu.Delete"), "\uEB84", "wk-icons.ttf"));

                // The menu opens only when at least one entry passed the permission and lock
                // checks.
                IsOpenedTimesheetMenu = TimesheetMenuItems.Any();
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Closes only the timesheet menu. Unlike the other menus, this one never touches the tab
        /// bar.
        /// </summary>
        private Task HideTimesheetMenuAsync()
        {
            IsOpenedTimesheetMenu = false;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Delete only opens the confirmation here. The deletion itself runs in
        /// ConfirmDeleteTimesheetAsync.
        /// </summary>
        private async Task ActionSelectedTimesheetMenuItemAsync(ActionMenuItem<TimesheetActionType> actionMenuItem)
        {
            try
            {
                switch (actionMenuItem.Action)
                {
                    case TimesheetActionType.EditTimesheet:
                        await GoToEditTimesheetAsync(SelectedTimesheet);
                        break;
                    case TimesheetActionType.DeleteTimesheet:
                        IsDeleteTimesheetOpened = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex.Message, ex);
            }
        }

        /// <summary>
        /// Opens a document preview. GoToPreviewCommand calls it with a tapped document, and the
        /// document menu calls it with no argument.
        /// </summary>
        private async Task GoToPreviewAsync(object document = null)
        {
            await ExecuteWithLoadingAsync(async () =>
            {
                // A passed document replaces OpenedDocument. A value that is not a Document sets
                // OpenedDocument to null, and the next check stops.
                if (document != null)
                    OpenedDocument = document as Document;

                if (OpenedDocument == null)
                    return;

                OpenShowDeleteFollowUp(false);

                // Each check stores its result in IsOpenedNotAuthorized, and a true value both
                // shows the not-authorized view and stops. View, SaveAsPdf and CopyDocTo must all
                // pass, in that order, before a preview is attempted.
                IsOpenedNotAuthorized = await this.authorizationService.CheckAuthorizationAsync(OpenedDocument.Id, "Document", "View");
                if (IsOpenedNotAuthorized)
                    return;

                IsOpenedNotAuthorized = await this.authorizationService.CheckAuthorizationAsync(OpenedDocument.Id, "Document", "SaveAsPdf");
                if (IsOpenedNotAuthorized)
                    return;

                IsOpenedNotAuthorized = await this.authorizationService.CheckAuthorizationAsync(OpenedDocument.Id, "Document", "CopyDocTo");
                if (IsOpenedNotAuthorized)
                    return;

                await HideMenuDocumentAsync();

                // A document passed by the caller takes precedence. Called from the menu with no
                // argument, the document chosen when the menu opened is used.
                var newItem = document as Document ?? openedDocument;

                // Availability is checked before the DocumentPreview permission. An unavailable
                // file therefore always gets an explanatory message, while a missing permission
                // just returns silently.
                if (!newItem.IsPreviewAvailable)
                {
                    var title = TranslationService.GetString("Case.Document.Preview");
                    await ShowTranslatedErrorAsync(string.Format(TranslationService.GetString("Case.Document.DocumentUnavailableForPreview"), newItem.Title, newItem.Extension),
                         title);
                    return;
                }

                if (!authorizationService.Contains("DocumentPreview"))
                    return;

                var maxPreviewSizeMB = IdentityService.User.GetMobileMaxSizeMBPreviewFile();
                // The limit from the user profile is in megabytes and Size is compared in bytes.
                // For example, a limit of 10 allows up to 10 * 1024 * 1024 = 10,485,760 bytes. One
                // byte more shows the too-large message instead of a preview.
                if (newItem.Size > maxPreviewSizeMB * 1024 * 1024)
                {
                    var title = TranslationService.GetString("Case.Document.Preview");
                    await ShowTranslatedErrorAsync(string.Format(TranslationService.GetString("Case.Document.DocumentTooLargeForPreview"), newItem.Title, maxPreviewSizeMB),
                        title);
                    return;
                }

                try
                {
                    // The case service saves the preview and returns its local path, which the
                    // steps below display.
                    var previewPath = await this.caseService.SavePreviewAsync(newItem);

                    // On iOS the saved file opens in the app's own PdfViewer page. Other platforms
                    // hand the path to the platform service.
                    if (Device.RuntimePlatform == Device.iOS)
                    {
                        await NavigationService.NavigateToAsync("PdfViewer", previewPath);
                        return;
                    }

                    await platformService.OpenPdfAsync(previewPath);
                }
                catch (Exception ex)
                {
                    // The spinner is turned off before the error dialog so the dialog is not left
                    // behind an active loading overlay.
                    IsSpinnerVisible = false;
                    await ShowErrorAsync(ex);
                }
            });
        }

        /// <summary>
        /// Builds the document menu in this order: preview, share and properties when permission
        /// and document flags allow, then a separator, then the follow-up entries.
        /// </summary>
        private Task OpenMenuDocumentAsync(object document)
        {
            OpenedDocument = document as Document;
            DocumentMenuItems.Clear();

            bool authorized = authorizationService.Contains("DocumentPreview");
            // An entry appears only when the user holds the permission and the document allows the
            // action. Share and properties follow the same pairing.
            if (authorized && openedDocument.IsPreviewAvailable)
            {
                DocumentMenuItems.Add(new ActionMenuItem<DocumentActionType>(DocumentActionType.Preview, "ActionMenu_Document_Preview", "DocumentPreview", TranslationService.GetString("Case.Document.Preview"), "\uEAB0", "wk-icons.ttf"));
            }

            authorized = authorizationService.Contains("DocumentShare");
            if (authorized && openedDocument.IsShareAvailable)
            {
                DocumentMenuItems.Add(new ActionMenuItem<DocumentActionType>(DocumentActionType.Share, "ActionMenu_Document_Share", "DocumentShare", TranslationService.GetString("Case.Document.Share"), "\uEB83", "wk-icons.ttf"));
            }

            authorized = authorizationService.Contains("EditDocumentProperties");
            // The single & evaluates both bool operands, and with plain bools the result is the
            // same as with &&.
            if (OpenedDocument.IsPropertiesAvailable & authorized)
            {
                DocumentMenuItems.Add(new ActionMenuItem<DocumentActionType>(DocumentActionType.Properties, "ActionMenu_Document_EditProperties", "EditDocumentProperties", TranslationService.GetString("Case.Document.Properties"), "", "wk-icons.ttf"));
            }

            if (DocumentMenuItems.Count > 0)
            {
                // This entry goes between document actions and follow-up actions. It is added only
                // when at least one document action was added, so the menu never starts with it.
                DocumentMenuItems.Add(new ActionMenuItem<DocumentActionType>(true));
            }

            authorized = authorizationService.Contains("EditFollowUp");
            if (authorized)
            {
                // A document with a follow-up offers edit, complete and delete. One without offers
                // only a new follow-up, so these two sets never appear together.
                if (OpenedDocument.HasFollowUp)
                {
                    DocumentMenuItems.Add(new ActionMenuItem<DocumentActionType>(DocumentActionType.EditFollowUp, "ActionMenu_FollowUp_Edit", "EditFollowUp", TranslationService.GetString("Case.Document.EditFollowUp"), "\uEB56", "wk-icons.ttf"));
                    DocumentMenuItems.Add(new ActionMenuItem<DocumentActionType>(DocumentActionType.SetAsCompletedFollowUp, "ActionMenu_FollowUp_SetAsCompleted", "EditFollowUp", TranslationService.GetString("Case.Document.SetAsCompletedFollowUp"), "\uEBA0", "wk-icons.ttf"));
                    DocumentMenuItems.Add(new ActionMenuItem<DocumentActionType>(DocumentActionType.DeleteFollowUp, "ActionMenu_FollowUp_Delete", "EditFollowUp", TranslationService.GetString("Case.Document.DeleteFollowUp"), "", "wk-icons.ttf"));
                }
                else
                {
                    DocumentMenuItems.Add(new ActionMenuItem<DocumentActionType>(DocumentActionType.NewFollowUp, "ActionMenu_FollowUp_Add", "EditFollowUp", TranslationService.GetString("Case.Document.NewFollowUp"), "\uEBB8", "wk-icons.ttf"));
                }
            }

            // The menu opens, and the tab bar hides, only when the permissions left at least one
            // entry.
            if (DocumentMenuItems.Count > 0)
            {
                IsMenuDocumentOpened = true;

                IsTabBarVisible = false;
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Closes the document menu and shows the tab bar. Most document actions call it before
        /// they navigate or open a dialog.
        /// </summary>
        private Task HideMenuDocumentAsync()
        {
            IsMenuDocumentOpened = false;

            IsTabBarVisible = true;
            return Task.CompletedTask;
        }

        private void OpenShowMenuDocument(bool isVisible)
        {
            IsMenuDocumentOpened = isVisible;
            IsTabBarVisible = !isVisible;
        }

        /// <summary>
        /// Most document actions call this with false at their start, which also shows the tab bar
        /// before their own steps run.
        /// </summary>
        private void OpenShowDeleteFollowUp(bool isVisible)
        {
            IsDeleteFollowUpOpened = isVisible;
            IsTabBarVisible = !isVisible;
        }

        private void OpenShowTasksFollowUp(bool isVisible)
        {
            IsTasksOpened = isVisible;
            IsTabBarVisible = !isVisible;
        }

        private void SetFiltersDataView()
        {
            // Each filter starts at its first value. The pending copy is set to the same value so
            // that closing the panel before any change leaves the selection untouched.
            TaskCategoryFilters = FilterExtensions.GetFilters<TaskCategoryFilter>();
            // ElementAt(0) throws on an empty sequence, so each filter type must yield at least
            // one value.
            SelectedTaskCategoryFilter = TaskCategoryFilters.ElementAt(0);
            newSelectedTaskCategoryFilter = SelectedTaskCategoryFilter;

            TaskStatusFilters = FilterExtensions.GetFilters<StatusFilterTask>();
            SelectedTaskStatusFilter = TaskStatusFilters.ElementAt(0);
            newSelectedTaskStatusFilter = SelectedTaskStatusFilter;

            DocumentsOrder = FilterExtensions.GetFilters<SortPropertyOrder>();
            SelectedDocumentsOrder = DocumentsOrder.ElementAt(0);
            newSelectedDocumentsOrder = SelectedDocumentsOrder;
        }

        /// <summary>
        /// Applies the panel's choices. The live selections already hold them, so this only
        /// recomputes the flag, rebuilds the chips and reloads.
        /// </summary>
        private async Task SetFiltersTasksDeadlinesAsync()
        {
            CheckFilterTasksAndDeadlinesIsSet();
            // Incremental loading is turned off before the filtered reload starts. This keeps
            // scrolling from requesting a page of the old result set while the list is rebuilt.
            RemainingItemsTasksDeadlinesThreshold = -1;
            SelectedFiltersTasksDeadlines.Clear();
            // Only non-"All" choices become removable chips in the selected filters list.
            if (SelectedTaskCategoryFilter.Value != TaskCategoryFilter.All)
                SelectedFiltersTasksDeadlines.Add(SelectedTaskCategoryFilter);

            if (SelectedTaskStatusFilter.Value != StatusFilterTask.All)
                SelectedFiltersTasksDeadlines.Add(SelectedTaskStatusFilter);

            // The flag is set directly instead of through
            // SetVisibleFiltersTasksDeadlinesAsync(false). The snapshot is therefore not written
            // back, and the applied choices stay.
            VisibleFilterTasksDeadlines = false;

            await LoadTasksDeadlinesAsync(true);
        }

        /// <summary>
        /// Removes one chip and restarts the tasks list. Paging is turned off first, for the same
        /// reason as in apply.
        /// </summary>
        private async Task RemoveFilterTaskAndDeadlinesAsync(ItemFilter filter)
        {
            RemainingItemsTasksDeadlinesThreshold = -1;

            SelectedFiltersTasksDeadlines.Remove(filter);

            // Removing a chip resets only that filter kind to the first available value. The other
            // filter stays applied.
            if (filter is ItemFilter<TaskCategoryFilter>)
                SelectedTaskCategoryFilter = TaskCategoryFilters.ElementAt(0);

            if (filter is ItemFilter<StatusFilterTask>)
                SelectedTaskStatusFilter = TaskStatusFilters.ElementAt(0);

            CheckFilterTasksAndDeadlinesIsSet();

            await LoadTasksDeadlinesAsync(true);
        }

        private void CheckFilterTasksAndDeadlinesIsSet()
        {
            TasksDeadlinesFiltered = (SelectedTaskStatusFilter?.Value != StatusFilterTask.All ||
                                      SelectedTaskCategoryFilter?.Value != TaskCategoryFilter.All);
        }

        /// <summary>
        /// Removing the sort chip resets the sort to the first order. Any other chip kind is only
        /// taken out of the list before the reload.
        /// </summary>
        private async Task RemoveFilterDocumentsAsync(ItemFilter filter)
        {
            SelectedFiltersDocuments.Remove(filter);

            // Removing the sort chip resets the sort to the first order, and the current search
            // text is kept for the reload.
            if (filter is ItemFilter<SortPropertyOrder>)
                SelectedDocumentsOrder = DocumentsOrder.ElementAt(0);

            await LoadDocumentsAsync(true, SearchTextList);
        }

        private Task SetVisibleFiltersTasksDeadlinesAsync(bool isVisible)
        {
            VisibleFilterTasksDeadlines = isVisible;

            if (isVisible)
            {
                // Opening the panel snapshots the current choices. Closing it without applying
                // restores that snapshot, so unapplied edits are dropped.
                newSelectedTaskStatusFilter = SelectedTaskStatusFilter;
                newSelectedTaskCategoryFilter = SelectedTaskCategoryFilter;
            }
            else
            {
                SelectedTaskStatusFilter = newSelectedTaskStatusFilter;
                SelectedTaskCategoryFilter = newSelectedTaskCategoryFilter;
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// The panel closes by setting the flag directly, so the snapshot is not written back and
        /// the chosen sort stays.
        /// </summary>
        private async Task SetFiltersDocumentsAsync()
        {
            // Only a sort order other than None counts as a filter for the filter indicator.
            DocumentsFiltered = SelectedDocumentsOrder != null && (SelectedDocumentsOrder is { Value: not SortPropertyOrder.None });
            VisibleFilterDocuments = false;

            await LoadDocumentsAsync(true, SearchTextList);
        }

        private Task SetVisibleFiltersDocumentsAsync(bool isVisible)
        {
            VisibleFilterDocuments = isVisible;

            if (isVisible)
            {
                // Opening the panel snapshots the current sort. Closing it without applying puts
                // that sort back.
                newSelectedDocumentsOrder = SelectedDocumentsOrder;
            }
            else
            {
                SelectedDocumentsOrder = newSelectedDocumentsOrder;
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Shares OpenedDocument. Only the View permission is checked here, and the size check runs
        /// before the loading overlay starts.
        /// </summary>
        private async Task ShareDocumentAsync()
        {
            OpenShowDeleteFollowUp(false);

            IsOpenedNotAuthorized = await this.authorizationService.CheckAuthorizationAsync(OpenedDocument.Id, "Document", "View");
            if (IsOpenedNotAuthorized)
                return;

            var maxSizeMBShareFile = IdentityService.User.GetMobileMaxSizeMBShareFile();
            // Same megabyte-to-byte conversion as for preview. With a limit of 25, files over
            // 26,214,400 bytes are refused before any share work starts.
            if (openedDocument.Size > maxSizeMBShareFile * 1024 * 1024)
            {
                var title = TranslationService.GetString("Case.Document.Share");
                await ShowTranslatedErrorAsync(string.Format(TranslationService.GetString("Case.Document.DocumentTooLargeForShare"), openedDocument.Title, maxSizeMBShareFile),
                     title);
                return;
            }

            await ExecuteWithLoadingAsync(async () =>
            {
                try
                {
                    // The menu flag is cleared inside the overlay, before the share starts.
                    IsMenuDocumentOpened = false;
                    await caseService.ShareDocumentAsync(OpenedDocument);
                }
                catch (Exception ex)
                {
                    var message = TranslationService.GetString("Case.Document.ShareError") + ": " + ex.Message;
                    await ShowErrorAsync(message, ex);
                }
            });
        }

        /// <summary>
        /// Opens OpenedDocument through the case service under the loading overlay. Errors show the
        /// translated open-error text followed by the exception message.
        /// </summary>
        private async Task OpenDocumentAsync()
        {
            await ExecuteWithLoadingAsync(async () =>
            {
                try
                {
                    IsMenuDocumentOpened = false;
                    await caseService.OpenDocumentAsync(OpenedDocument);
                }
                catch (Exception ex)
                {
                    var message = TranslationService.GetString("Case.Document.OpenError") + ": " + ex.Message;
                    await ShowErrorAsync(message, ex);
                }
            });
        }

        /// <summary>
        /// Adds the two calendar entries without any permission check and without clearing the
        /// collection first. Only SetDataView calls it.
        /// </summary>
        private void SetDataViewCalendarMenu()
        {
            CalendarMenuItems.Add(new ActionMenuItem<CalendarActionType>(CalendarActionType.AddAppointment, "ActionMenu_Appointment_Add", string.Empty, TranslationService.GetString("Case.Appointments.AddAppointment"), "\uEB91", "wk-icons.ttf"));
            CalendarMenuItems.Add(new ActionMenuItem<CalendarActionType>(CalendarActionType.AddHearing, "ActionMenu_Hearing_Add", string.Empty, TranslationService.GetString("Case.Appointments.AddHearing"), "\uE9EE", "wk-icons.ttf"));
        }

        /// <summary>
        /// The argument is ignored, because the menu content is fixed.
        /// </summary>
        private Task OpenCalendarMenuAsync(object objectAppointemnt)
        {
            this.IsOpenedCalenadarMenu = true;

            return Task.CompletedTask;
        }

        private Task HideCalendarMenuAsync()
        {
            this.IsOpenedCalenadarMenu = false;

            return Task.CompletedTask;
        }

        /// <summary>
        /// Both choices open the same form for a new item. Only the category differs, and no
        /// appointment id is passed.
        /// </summary>
        private async Task ActionSelectedCalendarMenuItemAsync(ActionMenuItem<CalendarActionType> actionMenuItem)
        {
            switch (actionMenuItem.Action)
            {
                case CalendarActionType.AddAppointment:
                    await NavigationService.NavigateToAsync("AppointmentHearingForm", new AppointmentHearingNavigationParameters(WKCalendarCategory.Appointment, Case));
                    break;
                case CalendarActionType.AddHearing:
                    await NavigationService.NavigateToAsync("AppointmentHearingForm", new AppointmentHearingNavigationParameters(WKCalendarCategory.Hearing, Case));
                    break;
            }
        }

        // Context menu

        private void SetDataViewAddDocumentMenu()
        {
            // The camera entry is added on every platform and always comes first.
            AddDocumentMenuItems.Add(new ActionMenuItem<DocumentActionType>(DocumentActionType.AddCamera, "ActionMenu_DocumentUpload_AddCamera", "DocumentUpload", TranslationService.GetString("General.AddCamera"), "\uEB4B", "wk-icons.ttf"));

            // Android offers one import entry. iOS splits import into files and gallery. Other
            // platforms offer only the camera.
            if (Device.RuntimePlatform == Device.Android)
            {
                AddDocumentMenuItems.Add(new ActionMenuItem<DocumentActionType>(DocumentActionType.AddImport, "ActionMenu_DocumentUpload_AddImport", "DocumentUpload", TranslationService.GetString("General.AddImport"), "\uEB51", "wk-icons.ttf"));
            }
            else if (Device.RuntimePlatform == Device.iOS)
            {
                AddDocumentMenuItems.Add(new ActionMenuItem<DocumentActionType>(DocumentActionType.AddImport, "ActionMenu_DocumentUpload_AddImportFromFile", "DocumentUpload", TranslationService.GetString("General.AddImportFromFile"), "\uEB51", "wk-icons.ttf"));
                AddDocumentMenuItems.Add(new ActionMenuItem<DocumentActionType>(DocumentActionType.AddImportGallery, "ActionMenu_DocumentUpload_AddImportFromGallery", "DocumentUpload", TranslationService.GetString("General.AddImportFromGallery"), "\uEB51", "wk-icons.ttf"));
            }
        }

        private Task OpenAddDocumentMenuAsync()
        {
            this.IsOpenedAddDocumentMenu = true;

            return Task.CompletedTask;
        }

        private Task HideAddDocumentMenuAsync()
        {
            this.IsOpenedAddDocumentMenu = false;

            return Task.CompletedTask;
        }

        /// <summary>
        /// Handles the add-document menu choice. When a picker returns a result, the document form
        /// opens for this case with that file.
        /// </summary>
        private async Task ActionSelectedAddDocumentMenuItemAsync(ActionMenuItem<DocumentActionType> actionMenuItem)
        {
            try
            {
                switch (actionMenuItem.Action)
                {
                    case DocumentActionType.AddCamera:
                        // A null result means the user cancelled capture or picking, so the
                        // document form does not open.
                        var photo = await this.mediaService.CapturePhotoAsync();

                        if (photo != null)
                            await this.NavigationService.NavigateToAsync("DocumentForm", new DocumentFormNavigationParameters(photo, Case));
                        break;

                    case DocumentActionType.AddImport:
                        var file = await this.mediaService.PickFileAsync();

                        if (file != null)
                            await this.NavigationService.NavigateToAsync("DocumentForm", new DocumentFormNavigationParameters(file, Case));
                        break;
                    case DocumentActionType.AddImportGallery:
                        var filePhoto = await this.mediaService.PickPhotoAsync();

                        if (filePhoto != null)
                            await this.NavigationService.NavigateToAsync("DocumentForm", new DocumentFormNavigationParameters(filePhoto, Case));
                        break;
                }
            }
            catch (FeatureNotSupportedException)
            {
                // A device without the needed feature gets a translated warning instead of the
                // generic error.
                await this.ShowErrorAsync(this.TranslationService.GetString("General.FeatureNotSupportedException"), TranslationService.GetString("Generic.Warning"));
            }
            catch (PermissionException)
            {
                var captionTitle = TranslationService.GetString("Generic.Warning");
                var bodyMessage = TranslationService.GetString("General.PermissionException");
                var okText = TranslationService.GetString("General.OpenAppDeviceSystemSetting");

                // DisplayAlert returns true only for the accept button, and accept is left at
                // default here. The translated "open settings" text is passed as the cancel
                // button, so choosing it returns false, and that is the case that opens the app's
                // system settings.
                var actionPerformed = await Application.Current.MainPage.DisplayAlert(captionTitle, bodyMessage, default, okText);
                if (!actionPerformed)
                {
                    await this.platformService.OpenAppSettingsAsync();
                }
            }
            catch (Exception ex)
            {
                await this.ShowErrorAsync(ex);
            }
        }
        // Fine menu contestuale

        private void SetView()
        {
            // Lists seven tabs in position order. Each gets its type, its translated title and
            // whether it is selected at this moment, and the Notes tab passes an extra true.
            CaseOverviewItemTabViews = new List<CaseOverviewItemTabView>
            {
            new CaseOverviewItemTabView(CaseOverviewItemTabView.CaseOverviewItemType.Overview, TranslationService.GetString("Case.Overview.Overview"), this.TabSelectedIndex == (int)CaseOverviewItemTabView.CaseOverviewItemType.Overview),
            new CaseOverviewItemTabView(CaseOverviewItemTabView.CaseOverviewItemType.Parties, TranslationService.GetString("Case.Overview.Parties"), this.TabSelectedIndex == (int)CaseOverviewItemTabView.CaseOverviewItemType.Parties),
            new CaseOverviewItemTabView(CaseOverviewItemTabView.CaseOverviewItemType.Documents, TranslationService.GetString("Case.Overview.AllDocumentsMobile"), this.TabSelectedIndex == (int)CaseOverviewItemTabView.CaseOverviewItemType.Documents),
            new CaseOverviewItemTabView(CaseOverviewItemTabView.CaseOverviewItemType.Calendar, TranslationService.GetString("Case.Overview.Calendar"), this.TabSelectedIndex == (int)CaseOverviewItemTabView.CaseOverviewItemType.Calendar),
            new CaseOverviewItemTabView(CaseOverviewItemTabView.CaseOverviewItemType.TasksAndDeadlines, TranslationService.GetString("Case.Overview.TasksAndDeadlines"), this.TabSelectedIndex == (int)CaseOverviewItemTabView.CaseOverviewItemType.TasksAndDeadlines),
            new CaseOverviewItemTabView(CaseOverviewItemTabView.CaseOverviewItemType.Timesheets, TranslationService.GetString("Case.Overview.Timesheets"), this.TabSelectedIndex == (int)CaseOverviewItemTabView.CaseOverviewItemType.Timesheets),
            new CaseOverviewItemTabView(CaseOverviewItemTabView.CaseOverviewItemType.Notes, TranslationService.GetString("Case.Overview.Notes"), this.TabSelectedIndex == (int)CaseOverviewItemTabView.CaseOverviewItemType.Notes, true)
            };
        }

        /// <summary>
        /// Resets the screen to its empty state and fills the fixed menus. Only the constructor
        /// calls it.
        /// </summary>
        private void SetDataView()
        {
            // Clearing the loaded flag makes the next OnEntered load the case from scratch.
            isLoaded = false;

            IsDrawerOpened = false;

            // Setting 0 when the index is already 0 is no change, so the setter's appearance
            // update does not run. On back from another tab it does run.
            TabSelectedIndex = 0;

            // Hearings are reset through the service, which owns that collection.
            caseService.ResetHearings();

            CaseNotes.Clear();
            RecentCaseNotes.Clear();

            Documents.Clear();
            RecentDocuments.Clear();

            RecentUpcomingAppointments.Clear();
            RecentClientContacts.Clear();

            TasksDeadlines.Clear();
            RecentTasksDeadlines.Clear();
            Appointments.Clear();

            // The contact tree and case are cleared so a previous case never shows while the next
            // one loads.
            caseService.ClientContacts = null;
            Case = null;
            // A fresh empty overview replaces the old one instead of null, so bindings read an
            // object with no figures.
            TimesheetOverview = new CaseFinancialOverview();

            // The filters return to their first values, and the two fixed menus are filled.
            SetFiltersDataView();
            SetDataViewCalendarMenu();
            SetDataViewAddDocumentMenu();

            // Same space-then-empty sequence as when clearing the search. It makes the setter
            // register a change, so an empty document search fires during reset whenever the
            // Documents tab is the selected one.
            SearchTextList = " ";
            SearchTextList = string.Empty;
        }

        /// <summary>
        /// Takes a tab position despite the parameter name and stores it. The index setter then
        /// updates the tab appearance.
        /// </summary>
        private Task ChangeSelectedTabAsync(int caseOverviewItemTabViewId)
        {
            TabSelectedIndex = caseOverviewItemTabViewId;
            return Task.CompletedTask;
        }

        /// <summary>
        /// For example, selecting the tab whose Id is Documents sets Selected true on that tab and
        /// false on the other six.
        /// </summary>
        private Task ChangeAppareanceTabsCustom(CaseOverviewItemTabView.CaseOverviewItemType caseOverviewItemTabViewId)
        {
            // Exactly one tab, the one whose Id matches, is marked selected.
            CaseOverviewItemTabViews.ForEach(t => t.Selected = t.Id == caseOverviewItemTabViewId);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Opens case details for the loaded case and passes no note.
        /// </summary>
        private async Task GotoDetailsAsync()
        {
            await NavigationService.NavigateToAsync("CaseDetails", new CaseNavigationParameters(Case, 0, false, null));
        }

        /// <summary>
        /// The same page serves editing when a note is passed. No note is passed here, so it opens
        /// empty.
        /// </summary>
        private async Task GoToNewNoteAsync()
        {
            await NavigationService.NavigateToAsync("NewCaseNote", new CaseNavigationParameters(Case, 0, false, null));
        }

        /// <summary>
        /// Opens the timesheet form for a new entry on this case.
        /// </summary>
        private async Task GoToNewTimesheetAsync()
        {
            await NavigationService.NavigateToAsync("TimesheetForm", new TimesheetNavigationParameters(Case));
        }

        private async Task OpenContactAsync(object obj)
        {
            // Parties, identities and users are all opened on the identity page, each by its own
            // id field. Other objects are ignored.
            var identityParty = obj as IdentityParty;
            if (identityParty != null)
            {
                await NavigationService.NavigateToAsync("Identity", new ShowIdentityParameter(identityParty.IdentityId));
                return;
            }

            var identity = obj as Identity;
            if (identity != null)
            {
                await NavigationService.NavigateToAsync("Identity", new ShowIdentityParameter(identity.Id));
                return;
            }

            var user = obj as User;
            if (user != null)
            {
                await NavigationService.NavigateToAsync("Identity", new ShowIdentityParameter(user.Id));
            }
        }

        private async Task SetAsRecentCase()
        {
            try
            {
                // Failing to mark the case as recent shows an error but does not stop the rest of
                // the load.
                await this.caseService.SetAsRecentCaseAsync(this.Case.Id);
            }
            catch (Exception ex)
            {
                await this.ShowErrorAsync(ex);
            }
        }

        /// <summary>
        /// This is async void, so errors are caught here. The shell is re-enabled in finally even
        /// when loading fails.
        /// </summary>
        public override async void OnEntered(object parameter)
        {
            try
            {
                // Re-entering the page, for example when returning from a pushed form, does not
                // reload the case. SetDataView resets the flag to false.
                if (isLoaded)
                    return;

                var navigationParamenters = parameter as CaseNavigationParameters;
                // The navigation parameter must be a CaseNavigationParameters. Any other value
                // makes this line throw, and the catch below reports it. The tab bar is hidden
                // when the page was opened from case detail.
                IsTabBarVisible = !navigationParamenters.FromCaseDetail;

                // Sets the hearing section's first busy and visible state before the load starts.
                SetHearingsInitialState();

                await ExecuteAsync(async () =>
                {
                    // There is a fixed 300 ms wait before the case starts loading.
                    await Task.Delay(300);

                    // The case must load before anything else, because every loader below reads
                    // Case.Id. LoadCaseAsync reports a failed or null case itself instead of
                    // throwing, so the loaders still run.
                    await LoadCaseAsync(navigationParamenters.CaseId);

                    // Runs after LoadCaseAsync, so Case.Id is available.
                    await SetAsRecentCase();

                    // clear true restarts every paged list from its first page.
                    await LoadAllAsync(true);
                }, true, false);

                // The base handler is called only after the awaited load block has returned.
                base.OnEntered(parameter);
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
            finally
            {
                IsEnableShell = true;
            }
        }

        /// <summary>
        /// Loads the case and publishes it through the Case property, which the loaders read.
        /// Errors are shown here and not rethrown.
        /// </summary>
        private async Task LoadCaseAsync(long caseId)
        {
            try
            {
                Case = await caseService.GetCaseAsync(caseId, true);

                // A missing case is turned into an exception so it is reported through the same
                // error path as a failed request.
                if (Case == null)
                    throw new Exception("Case not found");
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex, null, true);
            }
        }

        /// <summary>
        /// The clear argument reaches only the paged lists. The recent and overview loaders keep
        /// their own defaults.
        /// </summary>
        private async Task LoadAllAsync(bool clear = false)
        {
            // All sections load in parallel. Each loader catches and shows its own errors, so one
            // failing section does not stop the others from finishing.
            await Task.WhenAll(
                this.IsTimesheetCreationBlockedForArchivedCaseAsync(),
                LoadHearingsAsync(),
                LoadRecentClientsContactsAsync(),
                LoadRecentUpcomingAppointmentsAsync(),
                LoadRecentTasksDeadlinesAsync(),
                LoadTimesheetOverviewAsync(),
                LoadRecentDocumentsAsync(),
                LoadRecentNotesAsync(),
                LoadClientsContactsAsync(),
                LoadTasksDeadlinesAsync(clear),
                LoadAppointmentListAsync(clear),
                LoadTimesheetListAsync(clear),
                LoadNotesAsync(clear),
                LoadDocumentsAsync(clear)
            );
        }

        private void SetHearingsInitialState()
        {
            // The hearings spinner is shown only when no hearings are loaded yet, or always on
            // iOS. Elsewhere, a refresh keeps existing hearings on screen without a spinner.
            IsBusyHearings = CanShowHearingSpinner();
            IsVisibleHearings = true;
        }

        /// <summary>
        /// Fetches the hearings for the case, then recomputes the selected hearing.
        /// </summary>
        private async Task LoadHearingsAsync(bool clear = true)
        {
            IsVisibleHearings = true;
            var showSpinner = CanShowHearingSpinner();
            try
            {
                // The spinner is raised only for a clearing load, and only when
                // CanShowHearingSpinner allows it.
                if (clear && showSpinner)
                    IsBusyHearings = true;

                await caseService.GetHearingsAsync(Case.Id, clear);

                // The spinner is cleared right after the fetch, before the selected hearing is
                // recomputed. The finally block clears it again in case the fetch threw.
                if (showSpinner)
                    IsBusyHearings = false;

                await caseService.UpdateSelectedHearingsAsync();

                // HearingSelectedIndex is read straight from caseService and has no setter, so the
                // change must be raised by hand after the service updates it.
                OnPropertyChanged("HearingSelectedIndex");
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
            finally
            {
                if (showSpinner)
                    IsBusyHearings = false;

                // The hearings section stays visible during loading and is hidden afterwards only
                // when the list is empty or null.
                IsVisibleHearings = Hearings?.Count > 0;
            }
        }

        /// <summary>
        /// With Hearings null, the comparison is null == 0, which is false, so the spinner shows
        /// only on iOS. An empty list gives true on every platform.
        /// </summary>
        private bool CanShowHearingSpinner()
        {
            return Hearings?.Count == 0 || Device.RuntimePlatform == Device.iOS;
        }

        /// <summary>
        /// Reads Case.IsArchived, so it needs the loaded case. A failure shows the error and leaves
        /// the previous value.
        /// </summary>
        private async Task IsTimesheetCreationBlockedForArchivedCaseAsync()
        {
            try
            {
                var isTimesheetCreationBlockedForArchivedCase =
                    await timesheetService.IsTimesheetCreationBlockedForArchivedCaseAsync(cancellationToken: CancellationToken.None);

                // Creation is blocked only when the server setting is on and this case is
                // archived. An active case is never blocked.
                this.BlockCreationTimesheetOnArchivedCasesEnabled = isTimesheetCreationBlockedForArchivedCase &&
                                                                    this.Case.IsArchived;
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
        }

        /// <summary>
        /// Loads case notes. A clearing load raises the spinner and restarts, while an incremental
        /// load keeps it down. The finally block lowers the flag in both cases.
        /// </summary>
        private async Task LoadNotesAsync(bool clear = false)
        {
            try
            {
                if (clear)
                    IsBusyNotes = true;

                // The service returns whether more pages remain, and that result decides the
                // threshold below.
                if (await caseService.SearchNotesAsync(Case.Id, clear))
                {
                    // A threshold of 5 lets the list ask for the next page when five items remain.
                    // A value of -1 turns incremental loading off once the service reports no more
                    // pages.
                    RemainingItemsCaseNotesThreshold = 5;
                }
                else
                {
                    RemainingItemsCaseNotesThreshold = -1;
                }

                OnPropertyChanged(nameof(CaseNotesTotalCount));

                // A short pause runs after each load before the busy flag clears in finally.
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
            finally
            {
                IsBusyNotes = false;
            }
        }

        /// <summary>
        /// Recent notes default to a clearing load, so the spinner shows each time.
        /// </summary>
        private async Task LoadRecentNotesAsync(bool clear = true)
        {
            try
            {
                if (clear)
                    IsBusyRecentNotes = true;

                await caseService.SearchRecentsNotesAsync(Case.Id, clear);

                OnPropertyChanged(nameof(RecentCaseNotesTotalCount));

                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
            finally
            {
                IsBusyRecentNotes = false;
            }
        }

        /// <summary>
        /// With searchText null, the current SearchTextList is used. Off the Documents tab that
        /// text is empty, so a load started while another tab is selected, as during a full load,
        /// is unfiltered.
        /// </summary>
        private async Task LoadDocumentsAsync(bool clear = false, string searchText = null)
        {
            try
            {
                if (clear)
                    IsBusyDocuments = true;

                // The selected sort order goes with every page request.
                if (await caseService.SearchDocumentsAsync(Case.Id, this.SelectedDocumentsOrder, clear,
                    searchText ?? this.SearchTextList))
                {
                    RemainingItemsDocumentsThreshold = 5;
                }
                else
                {
                    RemainingItemsDocumentsThreshold = -1;
                }

                OnPropertyChanged(nameof(DocumentsTotalCount));

                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
            finally
            {
                IsBusyDocuments = false;
            }
        }

        private async Task LoadRecentDocumentsAsync(bool clear = true)
        {
            try
            {
                // This returns early while a load is running. Several message handlers and
                // LoadAllAsync can request recent documents close together, and only one of those
                // requests runs at a time.
                if (IsBusyRecentDocuments)
                    return;

                // The guard above only blocks clearing loads, because a call with clear false
                // never raises the busy flag.
                if (clear)
                    IsBusyRecentDocuments = true;

                await caseService.SearchRecentsDocumentsAsync(Case.Id, clear);

                OnPropertyChanged(nameof(RecentDocumentsTotalCount));

                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
            finally
            {
                IsBusyRecentDocuments = false;
            }
        }

        private async Task LoadRecentClientsContactsAsync(bool clear = true)
        {
            try
            {
                if (clear)
                    IsBusyRecentClientContacts = true;

                await caseService.SearchRecentClientContactsAsync(Case.Id, clear);

                OnPropertyChanged(nameof(RecentClientContactsTotalCount));

                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
            finally
            {
                IsBusyRecentClientContacts = false;
            }
        }

        /// <summary>
        /// Loads the full contact tree. Both the count and the tree property are raised, since
        /// neither has a setter.
        /// </summary>
        private async Task LoadClientsContactsAsync(bool clear = true)
        {
            try
            {
                if (clear)
                    IsBusyClientContacts = true;

                await caseService.SearchClientContactsAsync(Case.Id, clear);

                OnPropertyChanged(nameof(ClientContactsTotalCount));
                OnPropertyChanged(nameof(ClientContactsTreeView));

                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
            finally
            {
                IsBusyClientContacts = false;
            }
        }

        /// <summary>
        /// The appointment list is searched with empty text and the case id.
        /// </summary>
        private async Task LoadAppointmentListAsync(bool clear = false)
        {
            try
            {
                if (clear)
                    IsBusyAppointmentList = true;

                if (await appointmentService.SearchAsync(clear, string.Empty, Case.Id))
                {
                    RemainingAppointmentsThreshold = 5;
                }
                else
                {
                    RemainingAppointmentsThreshold = -1;
                }

                OnPropertyChanged(nameof(AppointmentsTotalCount));

                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
            finally
            {
                IsBusyAppointmentList = false;
            }
        }

        /// <summary>
        /// After each page, the four totals are raised because they live in the timesheet service.
        /// </summary>
        private async Task LoadTimesheetListAsync(bool clear = false)
        {
            try
            {
                if (clear)
                    IsBusyTimesheetList = true;

                if (await this.timesheetService.SearchAsync(clear, string.Empty, this.Case.Id))
                {
                    RemainingTimesheetsThreshold = 5;
                }
                else
                {
                    RemainingTimesheetsThreshold = -1;
                }

                OnPropertyChanged(nameof(TimesheetsTotalCount));
                OnPropertyChanged(nameof(TimesheetsTotalExpenses));
                OnPropertyChanged(nameof(TimesheetsTotalFees));
                OnPropertyChanged(nameof(TimesheetsTotalTime));

                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
            finally
            {
                IsBusyTimesheetList = false;
            }
        }

        private async Task LoadRecentUpcomingAppointmentsAsync(bool clear = true)
        {
            try
            {
                if (clear)
                    IsBusyRecentUpcomingAppointments = true;

                await caseService.SearchRecentUpcomingAppointmentsAsync(Case.Id, clear);

                OnPropertyChanged(nameof(RecentUpcomingAppointmentsTotalCount));

                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
            finally
            {
                IsBusyRecentUpcomingAppointments = false;
            }
        }

        /// <summary>
        /// Loads tasks and deadlines with the live category and status selections, then recomputes
        /// the filter flag from them.
        /// </summary>
        protected override async Task LoadTasksDeadlinesAsync(bool clear = false, CancellationToken cancellationToken = default)
        {
            try
            {
                if (clear)
                    IsBusyTasksDeadlines = true;

                if (await caseService.SearchTasksDeadlinesAsync(Case.Id, SelectedTaskCategoryFilter, SelectedTaskStatusFilter, clear))
                {
                    // Tasks and deadlines request the next page earlier than the other lists, when
                    // 25 items remain.
                    RemainingItemsTasksDeadlinesThreshold = 25;
                }
                else
                {
                    RemainingItemsTasksDeadlinesThreshold = -1;
                }

                OnPropertyChanged(nameof(TasksDeadlinesTotalCount));

                CheckFilterTasksAndDeadlinesIsSet();

                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
            finally
            {
                IsBusyTasksDeadlines = false;
            }
        }


        public override async Task LoadRecentTasksDeadlinesAsync(bool clear = true)
        {
            try
            {
                if (clear)
                    IsBusyRecentTasksDeadlines = true;

                await caseService.SearchRecentTasksDeadlinesAsync(Case.Id, clear);

                OnPropertyChanged(nameof(TasksDeadlinesRecentTotalCount));

                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
            finally
            {
                IsBusyRecentTasksDeadlines = false;
            }
        }

        /// <summary>
        /// Loads the financial overview for the case and builds the chart rows from it. A null
        /// result leaves the chart and overview unchanged and the empty flag true.
        /// </summary>
        private async Task LoadTimesheetOverviewAsync()
        {
            try
            {
                IsBusyTimesheetOverview = true;
                IsTimesheetNulled = true;

                var financial = await caseService.GetTimesheetOverviewAsync(Case.Id);
                if (financial != null)
                {
                    // The backing field is written directly, so no change notification fires here.
                    // The explicit OnPropertyChanged calls below are what refresh
                    // TimesheetOverview and ChartData in the view.
                    caseFinancialOverview = financial;

                    ChartData.Clear();

                    // Three rows are built in a fixed order: fees, expenses, disbursements. Each
                    // row splits into not billed, billed and not billable. A missing section
                    // becomes zeros, so the chart always has three rows.
                    ChartData.Add(new TimesheetChartData()
                    {
                        Name = this.TranslationService.GetString("General.Fees"),
                        NotBilled =  Decimal.ToDouble(financial.Fees?.FeesNotBilled ?? Decimal.Zero),
                        Billed = Decimal.ToDouble(financial.Fees?.FeesBilled ?? Decimal.Zero),
                        NotBillable = Decimal.ToDouble(financial.Fees?.FeesNotbillable ?? Decimal.Zero)
                    });

                    ChartData.Add(new TimesheetChartData()
                    {
                        Name = this.TranslationService.GetString("General.Expenses"),
                        NotBilled =  Decimal.ToDouble(financial.Expenses?.ExpensesNotBilled ?? Decimal.Zero),
                        Billed = Decimal.ToDouble(financial.Expenses?.ExpensesBilled ?? Decimal.Zero),
                        NotBillable = Decimal.ToDouble(financial.Expenses?.ExpensesNotbillable ?? Decimal.Zero)
                    });

                    ChartData.Add(new TimesheetChartData()
                    {
                        Name = this.TranslationService.GetString("General.Disbursement"),
                        NotBilled =  Decimal.ToDouble(financial.Disbursements?.DisbursementsNotBilled ?? Decimal.Zero),
                        Billed = Decimal.ToDouble(financial.Disbursements?.DisbursementsBilled ?? Decimal.Zero),
                        NotBillable = Decimal.ToDouble(financial.Disbursements?.DisbursementsNotbillable ?? Decimal.Zero)
                    });

                    // The timesheet area counts as empty when the fee hours total is zero or
                    // missing, even if billed or unbilled amounts exist for expenses or
                    // disbursements. If the service returns null, the flag stays true from the
                    // start of the method.
                    IsTimesheetNulled = (caseFinancialOverview != null && (caseFinancialOverview.Fees?.FeesHoursTotal ?? 0) == 0);

                    // For example, a FeesHoursTotal of 0 with 500 in billed expenses still sets
                    // the flag above to true, while the chart still holds its three rows.
                    OnPropertyChanged(nameof(TimesheetOverview));
                    OnPropertyChanged(nameof(ChartData));

                    await Task.Delay(100);
                }
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
            finally
            {
                IsBusyTimesheetOverview = false;
            }
        }

        /// <summary>
        /// Dispatches the document menu choice to its handler. Choices not listed here do nothing.
        /// </summary>
        private async Task ActionSelectedDocumentMenuItemAsync(ActionMenuItem<DocumentActionType> actionMenuItem)
        {
            switch (actionMenuItem.Action)
            {
                case DocumentActionType.Preview:
                    await GoToPreviewAsync();
                    break;
                case DocumentActionType.Share:
                    await ShareDocumentAsync();
                    break;
                case DocumentActionType.DeleteFollowUp:
                    await OpenDeleteFollowUpAsync();
                    break;
                case DocumentActionType.EditFollowUp:
                    await GoToEditFollowUpAsync();
                    break;
                case DocumentActionType.SetAsCompletedFollowUp:
                    await GoToSetAsCompletedFollowUp();
                    break;
                case DocumentActionType.NewFollowUp:
                    await GoToNewFollowUpAsync();
                    break;
                case DocumentActionType.Properties:
                    await GoToEditPropertiesAsync();
                    break;
            }
        }

        /// <summary>
        /// Opens the folder and document selector for this case under the loading overlay, after a
        /// fixed 300 ms wait.
        /// </summary>
        private async Task OpenDocumentsFolderAsync()
        {
            await ExecuteWithLoadingAsync(async () =>
            {
                await Task.Delay(300);

                await this.NavigationService.NavigateToAsync("FolderAndDocumentSelector",
                    new FolderAndDocumentSelectorNavigationParameters(this.Case, this.TranslationService.GetString("FolderAndDocumentSelector.BackCase")));
            });
        }

        /// <summary>
        /// Back clears all case collections and totals so the next case does not briefly show this
        /// case's data.
        /// </summary>
        public override Task OnBackButtonPressedAsync()
        {
            // All paged lists stop requesting more items before their collections are cleared.
            // Otherwise the now-empty lists could trigger page loads.
            RemainingAppointmentsThreshold = -1;
            RemainingItemsCaseNotesThreshold = -1;
            RemainingItemsDocumentsThreshold = -1;
            RemainingItemsTasksDeadlinesThreshold = -1;
            RemainingTimesheetsThreshold = -1;

            // Closes the drawer and returns to the first tab before the lists are emptied.
            IsDrawerOpened = false;

            TabSelectedIndex = 0;

            caseService.ResetHearings();

            CaseNotes.Clear();
            RecentCaseNotes.Clear();

            Documents.Clear();
            RecentDocuments.Clear();

            RecentUpcomingAppointments.Clear();
            RecentClientContacts.Clear();

            TasksDeadlines.Clear();
            RecentTasksDeadlines.Clear();
            Appointments.Clear();

            caseService.ClientContacts = null;

            TimesheetOverview = new CaseFinancialOverview();

            // The base back handling runs after the lists and totals are cleared.
            return base.OnBackButtonPressedAsync();
        }

        /// <summary>
        /// Does nothing, because each section here is loaded by its own loader instead of the base
        /// item hooks.
        /// </summary>
        protected override Task OnSelectedItemAsync(object item)
        {
            return Task.CompletedTask;
        }

        protected override Task OnLoadItemsAsync(bool clear = false, CancellationToken cancellationToken = default)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// The base class performs the completion itself. This override only adjusts the locally
        /// shown list and counts.
        /// </summary>
        public override async Task ConfirmCompletedTasksAsync()
        {
            await base.ConfirmCompletedTasksAsync();

            // OpenedTask is the task the base class confirmed. With none, nothing is adjusted
            // locally.
            if (OpenedTask != null)
            {
                if (OpenedTask.Status == TaskStatusState.Completed &&
                    SelectedTaskStatusFilter.Value == StatusFilterTask.ToDo)
                {
                    // A completed task is removed locally only under the To-do filter, which leaves
                    // completed tasks out. Under the other filters the list shows whatever the filter
                    // returned. The total is decremented by hand to match the removal.
                    TasksDeadlines.Remove(it => it.Id == OpenedTask.Id);

                    // For example, a total of 3 becomes 2, which matches the list after one
                    // removal.
                    --caseService.TotalTasksDeadlines;

                    // When the count reaches 0, First() is skipped, since it would throw on an
                    // empty list.
                    if (caseService.TotalTasksDeadlines > 0)
                    {
                        // After the removal, the first-item flag is moved to whatever is now the
                        // first task.
                        TasksDeadlines.ForEach(it => it.IsFirstItem = false);
                        TasksDeadlines.First().IsFirstItem = true;
                    }

                    OnPropertyChanged(nameof(TasksDeadlinesTotalCount));

                    // The overview's recent tasks reload so that the completed task leaves them
                    // too.
                    await LoadRecentTasksDeadlinesAsync();
                }
            }
        }
    }
}
