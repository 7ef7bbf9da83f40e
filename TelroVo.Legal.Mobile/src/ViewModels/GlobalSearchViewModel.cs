/*
 * Backs a search screen that runs one search text across five categories: cases, identities,
 * documents, calendar appointments, and tasks and deadlines. Each category appears as a tab
 * labelled with its hit count. The result lists and totals live in GlobalSearchService; this view
 * model reads them through and raises property-change notifications after each service call, and
 * it keeps the paging thresholds, the tab selection and the action menus itself. A full load first
 * counts all five categories in parallel, rebuilds the tabs from those counts and selects the
 * first non-empty one, then loads every list in parallel. Case, document and appointment menus
 * store the tapped item in a shared field that their later actions read, so a menu must be opened
 * before its actions run.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Toolkit.Mvvm.Input;
using Microsoft.Toolkit.Mvvm.Messaging;
using TinyHelpers.Extensions;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Legal.Mobile.Messaging;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Models.Calendar;
using TelroVo.Legal.Mobile.Models.NavigationParameters;
using TelroVo.Legal.Mobile.Models.TabViewModel;
using TelroVo.Legal.Mobile.Services;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.ViewModels
{
    /// <summary>
    /// The task and deadline list and total are overridden below to read from GlobalSearchService,
    /// so the inherited task handling works on global search results instead of its own source.
    /// </summary>
    public class GlobalSearchViewModel : WKViewModelTasksSearchBase<SearchTask>
    {
        /// <summary>
        /// Holds every result collection and total that this view model exposes. The collection and
        /// total properties read straight through to it, so a view sees a new total only when
        /// OnPropertyChanged is raised for the matching name after a service call.
        /// </summary>
        protected readonly GlobalSearchService globalSearchService;
        protected readonly CalendarService calendarService;
        private readonly DocumentService documentService;
        /// <summary>
        /// May be null. It is used only to open a saved preview PDF on platforms other than iOS.
        /// </summary>
        private readonly IPlatformService? platformService;

        /// <summary>
        /// Case the case drawer acts on. OpenMenuAsync sets it, and the open, details and sub-cases
        /// actions read it later.
        /// </summary>
        private Case selectedCase;
        private bool isDrawerOpened;
        private bool isMenuDocumentOpened;
        /// <summary>
        /// Document whose action sheet was opened last. The preview, share, open, follow-up and
        /// properties actions all read it, so OpenMenuDocumentAsync or GoToPreviewAsync must have
        /// set it first.
        /// </summary>
        private Document openedDocument;

        private bool isDeleteFollowUpOpened;
        private bool isMenuCompletedFollowUpOpened;

        #region Global Search Properties
        public ObservableCollection<Case> Cases
            => globalSearchService.Cases;

        public IAsyncRelayCommand LoadMoreCasesCommand { get; }

        /// <summary>
        /// Computed from the service, so it has no setter. GlobalSearchCountAsync and
        /// LoadCasesAsync raise PropertyChanged for this name after the service has updated the
        /// value.
        /// </summary>
        public int CasesTotalCount
            => globalSearchService.TotalCases;

        /// <summary>
        /// Starts at -1 before the first load. Each cases load sets 5 when the service call returns
        /// true and -1 when it returns false. With a Xamarin.Forms CollectionView bound to it, -1
        /// switches off the remaining-items trigger that drives the load-more command.
        /// </summary>
        private int remainingItemsCasesThreshold = -1;
        public int RemainingItemsCasesThreshold
        {
            get { return remainingItemsCasesThreshold; }
            set { SetProperty(ref remainingItemsCasesThreshold, value); }
        }

        public Case SelectedCase
        {
            get => selectedCase;
            set => SetProperty(ref selectedCase, value);
        }

        public bool IsDrawerOpened
        {
            get => isDrawerOpened;
            set => SetProperty(ref isDrawerOpened, value);
        }

        public IAsyncRelayCommand<Case> GotoOverviewCommand { get; }

        /// <summary>
        /// Drawer entries for SelectedCase, cleared and rebuilt by OpenMenuAsync each time the
        /// drawer opens.
        /// </summary>
        private ObservableCollection<ActionMenuItem<RecentCaseAction>> menuItems = new ObservableCollection<ActionMenuItem<RecentCaseAction>>();
        public ObservableCollection<ActionMenuItem<RecentCaseAction>> MenuItems
        {
            get => menuItems;
            set => SetProperty(ref menuItems, value);
        }

        public IAsyncRelayCommand<ActionMenuItem<RecentCaseAction>> SelectedMenuItemCommand { get; }

        public IAsyncRelayCommand HideMenuCommand { get; }

        public IAsyncRelayCommand<Case> OpenMenuCommand { get; }

        public ObservableCollection<Identity> Identities
            => globalSearchService.Identities;

        public IAsyncRelayCommand LoadMoreIdentitiesCommand { get; }

        public int IdentitiesTotalCount
            => globalSearchService.TotalIdentities;

        /// <summary>
        /// Follows the same 5 or -1 rule as the cases threshold and is set by LoadIdentitiesAsync.
        /// </summary>
        private int remainingItemsIdentitiesThreshold = -1;
        public int RemainingItemsIdentitiesThreshold
        {
            get { return remainingItemsIdentitiesThreshold; }
            set { SetProperty(ref remainingItemsIdentitiesThreshold, value); }
        }

        public IAsyncRelayCommand OpenContactCommand { get; }

        public ObservableCollection<Document> Documents
            => globalSearchService.Documents;

        public IAsyncRelayCommand LoadMoreDocumentsCommand { get; }

        public int DocumentsTotalCount
            => globalSearchService.TotalDocuments;

        /// <summary>
        /// Follows the same 5 or -1 rule as the cases threshold and is set by LoadDocumentsAsync.
        /// </summary>
        private int remainingItemsDocumentsThreshold = -1;
        public int RemainingItemsDocumentsThreshold
        {
            get { return remainingItemsDocumentsThreshold; }
            set { SetProperty(ref remainingItemsDocumentsThreshold, value); }
        }

        public bool IsMenuDocumentOpened
        {
            get => isMenuDocumentOpened;
            set => SetProperty(ref isMenuDocumentOpened, value);
        }

        public Document OpenedDocument
        {
            get => openedDocument;
            set => SetProperty(ref openedDocument, value);
        }

        public IAsyncRelayCommand HideMenuDocumentCommand { get; }

        public IAsyncRelayCommand<Document> OpenMenuDocumentCommand { get; }

        public IAsyncRelayCommand<Document> GoToPreviewCommand { get; }

        public IAsyncRelayCommand ShareDocumentCommand { get; }

        public IAsyncRelayCommand OpenDocumentCommand { get; }

        public IAsyncRelayCommand<ActionMenuItem<DocumentActionType>> SelectedDocumentMenuItemCommand { get; }

        /// <summary>
        /// Rebuilt by OpenMenuDocumentAsync each time a document sheet opens. If it stays empty,
        /// the sheet is not opened.
        /// </summary>
        private ObservableCollection<ActionMenuItem<DocumentActionType>> documentMenuItems = new ObservableCollection<ActionMenuItem<DocumentActionType>>();
        public ObservableCollection<ActionMenuItem<DocumentActionType>> DocumentMenuItems
        {
            get => documentMenuItems;
            set => SetProperty(ref documentMenuItems, value);
        }

        public bool IsDeleteFollowUpOpened
        {
            get => isDeleteFollowUpOpened;
            set => SetProperty(ref isDeleteFollowUpOpened, value);
        }

        public IAsyncRelayCommand GoToNewFollowUpCommand { get; }

        public IAsyncRelayCommand GoToEditFollowUpCommand { get; }

        public IAsyncRelayCommand OpenDeleteFollowUpCommand { get; }

        public IAsyncRelayCommand SetFollowUpAsCompletedCommand { get; }

        public IAsyncRelayCommand DismissFollowUpCommand { get; }

        public IAsyncRelayCommand ConfirmDeleteFollowUpCommand { get; }

        public IAsyncRelayCommand HideDeleteFollowUpCommand { get; }

        public IAsyncRelayCommand ConfirmCompletedFollowUpCommand { get; }

        public IAsyncRelayCommand HideCompletedFollowUpCommand { get; }

        public bool IsMenuCompletedFollowUpOpened
        {
            get => isMenuCompletedFollowUpOpened;
            set => SetProperty(ref isMenuCompletedFollowUpOpened, value);
        }

        public ObservableCollection<Appointment> Appointments
            => globalSearchService.Appointments;

        public IAsyncRelayCommand LoadMoreAppointmentsCommand { get; }

        public int AppointmentsTotalCount
            => globalSearchService.TotalAppointments;

        /// <summary>
        /// Follows the same 5 or -1 rule as the cases threshold and is set by LoadCalendarAsync.
        /// </summary>
        private int remainingItemsAppointmentsThreshold = -1;
        public int RemainingItemsAppointmentsThreshold
        {
            get { return remainingItemsAppointmentsThreshold; }
            set { SetProperty(ref remainingItemsAppointmentsThreshold, value); }
        }

        public IAsyncRelayCommand LoadMoreTasksDeadlinesCommand { get; }

        /// <summary>
        /// Unlike the other totals, this one and the two suggestion totals below are stored here.
        /// GlobalSearchCountAsync raises change notifications for their names when it is called
        /// with the timesheet or suggestion categories.
        /// </summary>
        private int timesheetsTotalCount;
        public int TimesheetsTotalCount 
        { 
            get => timesheetsTotalCount;
            set => SetProperty(ref timesheetsTotalCount, value);
        }

        private int casesSuggestionTotalCount;
        public int CasesSuggestionTotalCount
        {
            get => casesSuggestionTotalCount;
            set => SetProperty(ref casesSuggestionTotalCount, value);
        }

        private int identitiesSuggestionTotalCount;
        public int IdentitiesSuggestionTotalCount
        {
            get => identitiesSuggestionTotalCount;
            set => SetProperty(ref identitiesSuggestionTotalCount, value);
        }

        /// <summary>
        /// The document and appointment sheets and the follow-up and delete confirmations set this
        /// to false when shown and to true when hidden. The case drawer leaves it unchanged.
        /// </summary>
        private bool isTabBarVisibile;
        public bool IsTabBarVisible
        {
            get => isTabBarVisibile;
            set => SetProperty(ref isTabBarVisibile, value);
        }

        private int tabSelectedIndex;
        public int TabSelectedIndex
        {
            get => tabSelectedIndex;
            set
            {
                // Acts only when the value really changed and the tab list exists. It finds the
                // tab at that position and copies its Id into ListSelectedIndex; a tab whose Id is
                // zero or negative and differs from its position is ignored. Tabs from
                // SetGlobalSearchItemTabViews have Id equal to IndexTab, so for them the check
                // passes. For example, setting 3 finds the calendar tab with Id 3 and sets
                // ListSelectedIndex to 3, and that setter then marks tab 3 as selected.
                if (SetProperty(ref tabSelectedIndex, value) &&
                    GlobalSearchItemTabViews is not null)
                {
                    var tabSelection = GlobalSearchItemTabViews.Where(it => it.IndexTab == value).FirstOrDefault();
                    if (tabSelection is not null
                        && (tabSelection.Id == tabSelection.IndexTab || tabSelection.Id > 0))
                    {
                        // Skips the assignment when the list is already on that Id, so the
                        // ListSelectedIndex setter does not run again for nothing.
                        if (tabSelection.Id != ListSelectedIndex)
                            ListSelectedIndex = tabSelection.Id;
                    }
                }
            }
        }

        private int listSelectedIndex;
        public int ListSelectedIndex
        {
            get => listSelectedIndex;
            set
            {
                // The Count check keeps the indexer below in range for values past the end; for
                // example, 5 with five tabs does nothing. The Id stored in that slot, not the
                // index, decides which tab is shown as selected.
                if (SetProperty(ref listSelectedIndex, value) &&
                    GlobalSearchItemTabViews is not null &&
                    GlobalSearchItemTabViews.Count > listSelectedIndex)
                {
                    ChangeAppareanceTabsCustom(GlobalSearchItemTabViews[value].Id);
                }
            }
        }

        /// <summary>
        /// Rebuilt in place by SetGlobalSearchItemTabViews rather than replaced, so views bound to
        /// this instance keep their binding.
        /// </summary>
        private ObservableCollection<GlobalSearchItemTabView> globalSearchItemTabViews = new ObservableCollection<GlobalSearchItemTabView>();
        public ObservableCollection<GlobalSearchItemTabView> GlobalSearchItemTabViews
        {
            get => globalSearchItemTabViews;
            set => SetProperty(ref globalSearchItemTabViews, value);
        }

        /// <summary>
        /// Handles a tap on a tab. SetProperty raises nothing when the index is already equal, so
        /// the explicit PropertyChanging and PropertyChanged calls make bound views re-sync even
        /// when the current tab is tapped again.
        /// </summary>
        Task ChangeSelectedTabAsync(GlobalSearchItemTabView globalSearchItemTabView)
        {
            TabSelectedIndex = (globalSearchItemTabView.IndexTab);
            OnPropertyChanging(nameof(TabSelectedIndex));
            OnPropertyChanged(nameof(TabSelectedIndex));
            return Task.CompletedTask;
        }

        /// <summary>
        /// Sets Selected to true on each tab whose Id matches and to false on every other tab. The
        /// work is synchronous and the returned task is already complete.
        /// </summary>
        Task ChangeAppareanceTabsCustom(int globalSearchItemTabViewId)
        {
            GlobalSearchItemTabViews.ForEach(t => t.Selected = t.Id == globalSearchItemTabViewId);
            return Task.CompletedTask;
        }

        public IAsyncRelayCommand<GlobalSearchItemTabView> ChangeSelectedTabCommand { get; }

        #endregion

        /* TASKS AND DEADLINES */
        public override ObservableCollection<SearchTask> TasksDeadlines
            => globalSearchService.TasksDeadlines;
        /// <summary>
        /// Together with TasksDeadlines above, this points the inherited task logic at the
        /// service's task results and total. The base actions and the tab label therefore use the
        /// same number.
        /// </summary>
        public override int TasksDeadlinesTotalCount
            => globalSearchService.TotalTasksDeadlines;

        #region APPOINTMENTS
        /// <summary>
        /// Shows the delete confirmation for OpenedAppointment. The Delete menu action sets it, and
        /// a successful deletion or HideMenuAppointmentsAsync clears it.
        /// </summary>
        private bool isMenuDeleteAppointmentsConfirmOpened;
        public bool IsMenuDeleteAppointmentsConfirmOpened
        {
            get => isMenuDeleteAppointmentsConfirmOpened;
            set => SetProperty(ref isMenuDeleteAppointmentsConfirmOpened, value);
        }

        private bool isAppointmentsOpened;
        public bool IsAppointmentsOpened
        {
            get => isAppointmentsOpened;
            set => SetProperty(ref isAppointmentsOpened, value);
        }

        /// <summary>
        /// Rebuilt by OpenMenuAppointmentsAsync on each open. The appointment sheet opens only when
        /// at least one entry was added.
        /// </summary>
        private ObservableCollection<ActionMenuItem<AppointmentActionType>> menuItemsAppointments = new ObservableCollection<ActionMenuItem<AppointmentActionType>>();
        public ObservableCollection<ActionMenuItem<AppointmentActionType>> MenuItemsAppointments
        {
            get => menuItemsAppointments;
            set => SetProperty(ref menuItemsAppointments, value);
        }

        private bool isMenuAppointmentsOpened;
        public bool IsMenuAppointmentsOpened
        {
            get => isMenuAppointmentsOpened;
            set => SetProperty(ref isMenuAppointmentsOpened, value);
        }

        /// <summary>
        /// Appointment chosen from the list. The menu actions, the edit form and the delete
        /// confirmation all act on it.
        /// </summary>
        private Appointment openedAppointment;
        public Appointment OpenedAppointment
        {
            get => openedAppointment;
            set => SetProperty(ref openedAppointment, value);
        }

        public IAsyncRelayCommand LoadAppointmentsDeadlinesCommand { get; }

        public IAsyncRelayCommand HideMenuAppointmentsCommand { get; }

        public IAsyncRelayCommand<Appointment> OpenMenuAppointmentsCommand { get; }
        public IAsyncRelayCommand<ActionMenuItem<AppointmentActionType>> SelectedMenuItemAppointmentsCommand { get; }

        public IAsyncRelayCommand ConfirmDeleteAppointmentsCommand { get; }
        public IAsyncRelayCommand GoToEditAppointmentCommand { get; }

        #endregion
        /// <summary>
        /// Services are stored before any command is created, so every command handler can use
        /// them. Construction failures are caught at the end; a constructor cannot await, so the
        /// error display there is started without waiting for it.
        /// </summary>
        public GlobalSearchViewModel(
            IAuthorizationService authorizationService,
            CaseService caseService,
            GlobalSearchService globalSearchService,
            DocumentService documentService,
            CalendarService calendarService,
            IPlatformService? platformService,
            TaskService taskService,
            NotificationService notificationService)
            : base(authorizationService, caseService, taskService, notificationService, platformService)
        {
            try
            {
                this.globalSearchService = globalSearchService;
                this.documentService = documentService;
                this.calendarService = calendarService;
                this.platformService = platformService;
                // Sets the inherited flags for this screen: no skeleton placeholders, search-only
                // mode, task-case opening enabled, and SearchOnNullOrEmptyText off.
                IsSkeletonVisible = false;
                IsOnlySearch = true;
                IsTaskCaseOpenOptionEnable = true;
                SearchOnNullOrEmptyText = false;
                // The load-more commands call the loaders with clear left false. That mode also
                // turns on IsSearching, unlike the clear=true reloads that follow saves and
                // deletes.
                LoadMoreCasesCommand = new AsyncRelayCommand(async () => await LoadCasesAsync());
                LoadMoreIdentitiesCommand = new AsyncRelayCommand(async () => await LoadIdentitiesAsync());
                LoadMoreDocumentsCommand = new AsyncRelayCommand(async () => await LoadDocumentsAsync());
                LoadMoreTasksDeadlinesCommand = new AsyncRelayCommand(async () => await LoadTasksDeadlinesAsync());
                LoadMoreAppointmentsCommand = new AsyncRelayCommand(async () => await LoadCalendarAsync());
                ChangeSelectedTabCommand = new AsyncRelayCommand<GlobalSearchItemTabView>(ChangeSelectedTabAsync);

                GotoOverviewCommand = new AsyncRelayCommand<Case>(GotoOverviewAsync);
                HideMenuCommand = new AsyncRelayCommand(HideMenuAsync);
                OpenMenuCommand = new AsyncRelayCommand<Case>(OpenMenuAsync);
                SelectedMenuItemCommand = new AsyncRelayCommand<ActionMenuItem<RecentCaseAction>>(ActionSelectedAsync);
                // Typed on User, so the command parameter must be a User. It navigates to the
                // identity page using that user's Id.
                OpenContactCommand = new AsyncRelayCommand<User>(OpenContactAsync);
                GoToEditAppointmentCommand = new AsyncRelayCommand<object>(GoToEditAppointmentAsync);

                HideMenuAppointmentsCommand = new AsyncRelayCommand(HideMenuAppointmentsAsync);
                OpenMenuAppointmentsCommand = new AsyncRelayCommand<object>(OpenMenuAppointmentsAsync);
                SelectedMenuItemAppointmentsCommand = new AsyncRelayCommand<ActionMenuItem<AppointmentActionType>>(ActionSelectedAppointmentAsync);

                ConfirmDeleteAppointmentsCommand = new AsyncRelayCommand(ConfirmDeleteAppointmentsAsync);

                GoToNewFollowUpCommand = new AsyncRelayCommand(GoToNewFollowUpAsync);
                GoToEditFollowUpCommand = new AsyncRelayCommand(GoToEditFollowUpAsync);
                OpenDeleteFollowUpCommand = new AsyncRelayCommand(OpenDeleteFollowUpAsync);
                SetFollowUpAsCompletedCommand = new AsyncRelayCommand(SetFollowUpAsCompletedAsync);
                ConfirmDeleteFollowUpCommand = new AsyncRelayCommand(ConfirmDeleteUpAsync);
                HideDeleteFollowUpCommand = new AsyncRelayCommand(HideFollowUpDeleteAsync);
                ConfirmCompletedFollowUpCommand = new AsyncRelayCommand(ConfirmCompletedFollowUpAsync);
                HideCompletedFollowUpCommand = new AsyncRelayCommand(HideCompleteFollowUpAsync);

                ShareDocumentCommand = new AsyncRelayCommand(ShareDocumentAsync);
                OpenDocumentCommand = new AsyncRelayCommand(OpenDocumentAsync);
                HideMenuDocumentCommand = new AsyncRelayCommand(HideMenuDocumentAsync);
                OpenMenuDocumentCommand = new AsyncRelayCommand<object>(OpenMenuDocumentAsync);
                GoToPreviewCommand = new AsyncRelayCommand<object>(GoToPreviewAsync);
                SelectedDocumentMenuItemCommand = new AsyncRelayCommand<ActionMenuItem<DocumentActionType>>(ActionSelectedDocumentMenuItemAsync);

                //Message Register 
                Messenger.Register<CaseFollowupDocumentCreatedMessage>(this, async (r, m) =>
                {
                    // Runs when a follow-up document message arrives, including the one
                    // ConfirmCompletedFollowUpAsync sends. The documents total is refreshed first
                    // and the list is then reloaded from the start; any failure is shown instead
                    // of escaping the handler.
                    try
                    {
                        await GlobalSearchCountAsync(GlobalSearchCategory.Documents);
                        await LoadDocumentsAsync(true);
                    }
                    catch (Exception ex)
                    {
                        await ShowErrorAsync(ex);
                    }
                });

                //Messaging Register TASKS
                Messenger.Register<SaveTasksMessage>(this, async (r, m) =>
                {
                    // Runs after tasks are saved. The tasks and deadlines total is refreshed, then
                    // the list is reloaded from the start.
                    try
                    {
                        await GlobalSearchCountAsync(GlobalSearchCategory.TasksAndDeadlines);
                        await LoadTasksDeadlinesAsync(true);
                    }
                    catch (Exception ex)
                    {
                        await ShowErrorAsync(ex);
                    }
                });
                //Messaging Register APPOINTMENTS AND HEARINGS
                Messenger.Register<SaveAppointmentHearingMessage>(this, async (r, m) =>
                {
                    // Runs after an appointment or hearing is saved or deleted, including the
                    // deletion made on this screen. The calendar total and list are refreshed in
                    // that order.
                    try
                    {
                        await GlobalSearchCountAsync(GlobalSearchCategory.Calendar);
                        await LoadCalendarAsync(true);
                    }
                    catch (Exception ex)
                    {
                        await ShowErrorAsync(ex);
                    }
                });
                // Runs last, so SelectedCase is not null before any view binds to it.
                SetDataView();
            }
            catch (Exception ex)
            {
                ShowErrorAsync(ex);
            }
        }

        private async Task OpenContactAsync(User identity)
        {
            await NavigationService.NavigateToAsync("Identity", new ShowIdentityParameter(identity.Id));
        }

        /// <summary>
        /// Gives SelectedCase an empty Case when none is set, so bindings and the case actions do
        /// not see null before the first drawer is opened.
        /// </summary>
        private void SetDataView()
        {
            if (SelectedCase is null)
            {
                SelectedCase = new();
            }
        }

        /// <summary>
        /// Runs a case drawer entry against SelectedCase, which OpenMenuAsync set when the drawer
        /// opened. Unknown actions do nothing, and any failure is shown as an error.
        /// </summary>
        private async Task ActionSelectedAsync(ActionMenuItem<RecentCaseAction> actionMenuItem)
        {
            try
            {
                switch (actionMenuItem.Action)
                {
                    case RecentCaseAction.OpenCase:
                        await GotoOverviewAsync(SelectedCase);
                        break;

                    case RecentCaseAction.GoDetails:
                        await GotoDetailsAsync();
                        break;

                    case RecentCaseAction.GoSubCases:
                        await GotoSubCasesAsync();
                        break;

                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
        }

        /// <summary>
        /// Takes the case as an argument, so the list tap, the drawer entry and the appointment
        /// menu can all use it. A true result from the authorization check stops here before any
        /// loading indicator appears; only the navigation itself runs inside
        /// ExecuteWithLoadingAsync.
        /// </summary>
        private async Task GotoOverviewAsync(Case selectedCase)
        {
            await ExecuteAsync(async () =>
            {
                IsOpenedNotAuthorized = await authorizationService.CheckAuthorizationAsync(selectedCase.Id, "Case", "View");
                if (IsOpenedNotAuthorized)
                {
                    return;
                }
                await ExecuteWithLoadingAsync(async () =>
                    await NavigationService.NavigateToAsync("CaseOverview", new CaseNavigationParameters(selectedCase.Id)));
            }, false, true);
        }

        /// <summary>
        /// Uses the same authorization gate as the overview. It then closes the drawer before
        /// navigating to the details page with the whole SelectedCase.
        /// </summary>
        private async Task GotoDetailsAsync()
        {
            await ExecuteAsync(async () =>
            {
                IsOpenedNotAuthorized = await authorizationService.CheckAuthorizationAsync(SelectedCase.Id, "Case", "View");
                if (IsOpenedNotAuthorized)
                {
                    return;
                }
                OpenShowMenu(false);
                await NavigationService.NavigateToAsync("CaseDetails", new CaseNavigationParameters(SelectedCase));
            }, false, true);
        }

        /// <summary>
        /// Uses the same gate as the details action but passes 1 as the second navigation argument.
        /// Here the drawer is closed only after the navigation call returns.
        /// </summary>
        private async Task GotoSubCasesAsync()
        {
            await ExecuteAsync(async () =>
            {
                IsOpenedNotAuthorized = await authorizationService.CheckAuthorizationAsync(SelectedCase.Id, "Case", "View");
                if (IsOpenedNotAuthorized)
                {
                    return;
                }
                await NavigationService.NavigateToAsync("CaseDetails", new CaseNavigationParameters(SelectedCase, 1));
                OpenShowMenu(false);
            }, false, true);
        }

        /// <summary>
        /// Rebuilds the drawer for the tapped case and opens it. SelectedCase is set first because
        /// the entries carry no case and the actions read that field later. Every case gets the
        /// open and details entries, and the linked-cases entry is added only when the case
        /// contains sub-cases. A case without sub-cases therefore shows two entries, and one with
        /// sub-cases shows three.
        /// </summary>
        private Task OpenMenuAsync(Case selectedCase)
        {
            try
            {
                SelectedCase = selectedCase;
                MenuItems.Clear();
                MenuItems.Add(new ActionMenuItem<RecentCaseAction>(RecentCaseAction.OpenCase, "ActionMenu_Case_Open", "", TranslationService.GetString("Case.OpenCase"), "\uEBBC"));
                MenuItems.Add(new ActionMenuItem<RecentCaseAction>(RecentCaseAction.GoDetails, "ActionMenu_CaseDetails", "", TranslationService.GetString("Case.CaseDetails"), "\uEBF5"));
                if (selectedCase.ContainsSubCases)
                {
                    MenuItems.Add(new ActionMenuItem<RecentCaseAction>(RecentCaseAction.GoSubCases, "ActionMenu_ShowLinkedCases", "", TranslationService.GetString("Case.ShowLinkedCases"), ""));
                }
                OpenShowMenu(true);
            }
            catch (Exception ex)
            {
                ShowErrorAsync(ex);
            }
            return Task.CompletedTask;
        }

        private Task HideMenuAsync()
        {
            OpenShowMenu(false);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Changes only the drawer flag. Unlike the document and appointment sheets, the tab bar is
        /// left as it is.
        /// </summary>
        private void OpenShowMenu(bool isVisible)
        {
            IsDrawerOpened = isVisible;
        }

        #region Document Sheet
        /// <summary>
        /// The limit comes from the user's mobile share setting in megabytes and is converted to
        /// bytes by multiplying by 1048576 (1024 × 1024). For example, a limit of 10 allows up to
        /// 10,485,760 bytes. A larger document gets the too-large message, formatted with its title
        /// and the limit, without any loading indicator.
        /// </summary>
        private async Task ShareDocumentAsync()
        {
            int maxSize = IdentityService.User.GetMobileMaxSizeMBShareFile();

            if (openedDocument.Size > (maxSize * 1048576))
            {
                var siteMessage = string.Format(TranslationService.GetString("Case.Document.DocumentTooLargeForShare"), openedDocument.Title, maxSize);
                await ShowTranslatedErrorAsync(siteMessage, TranslationService.GetString("Case.Document.Share"));
                return;
            }

            // The sheet is closed inside the loading wrapper before sharing. Share errors are
            // shown with a translated prefix followed by the exception message and are not passed
            // on.
            await ExecuteWithLoadingAsync(async () =>
            {
                try
                {
                    IsMenuDocumentOpened = false;
                    await caseService.ShareDocumentAsync(OpenedDocument);
                }
                catch (Exception ex)
                {
                    string title = TranslationService.GetString("Case.Document.ShareError") + ": " + ex.Message;
                    await ShowErrorAsync(title, ex);
                }
            });

        }

        /// <summary>
        /// Checks the View right for OpenedDocument before the loading indicator appears. A true
        /// result ends here and the sheet stays open.
        /// </summary>
        private async Task OpenDocumentAsync()
        {
            IsOpenedNotAuthorized = await authorizationService.CheckAuthorizationAsync(OpenedDocument.Id, "Document", "View");
            if (IsOpenedNotAuthorized)
            {
                return;
            }

            await ExecuteWithLoadingAsync(async () =>
            {
                try
                {
                    IsMenuDocumentOpened = false;
                    await caseService.OpenDocumentAsync(OpenedDocument);
                }
                catch (Exception ex)
                {
                    string title = TranslationService.GetString("Case.Document.OpenError") + ": " + ex.Message;
                    await ShowErrorAsync(title, ex);
                }
            });
        }

        /// <summary>
        /// Dispatches a document sheet entry for OpenedDocument. Share, edit follow-up and new
        /// follow-up repeat the View check at tap time. Properties needs both the Property and View
        /// checks, and GoToEditPropertiesAsync checks Property once more. A return inside a case
        /// leaves the sheet open.
        /// </summary>
        private async Task ActionSelectedDocumentMenuItemAsync(ActionMenuItem<DocumentActionType> actionMenuItem)
        {
            await ExecuteAsync(async () =>
            {
                try
                {
                    switch (actionMenuItem.Action)
                    {
                        // Called without an argument, so GoToPreviewAsync works on the
                        // OpenedDocument stored when the sheet opened.
                        case DocumentActionType.Preview:
                            await GoToPreviewAsync();
                            break;
                        case DocumentActionType.Share:
                            IsOpenedNotAuthorized = await authorizationService.CheckAuthorizationAsync(OpenedDocument.Id, "Document", "View");
                            if (IsOpenedNotAuthorized)
                            {
                                return;
                            }

                            await ShareDocumentAsync();
                            break;
                        // Delete and set-as-completed only open confirmation sheets. The service
                        // calls happen later in ConfirmDeleteUpAsync and
                        // ConfirmCompletedFollowUpAsync.
                        case DocumentActionType.DeleteFollowUp:
                            await OpenDeleteFollowUpAsync();
                            break;
                        case DocumentActionType.EditFollowUp:
                            IsOpenedNotAuthorized = await authorizationService.CheckAuthorizationAsync(OpenedDocument.Id, "Document", "View");
                            if (IsOpenedNotAuthorized)
                            {
                                return;
                            }
                            await GoToEditFollowUpAsync();
                            break;
                        case DocumentActionType.SetAsCompletedFollowUp:
                            await GoToSetAsCompletedFollowUp();
                            break;
                        case DocumentActionType.NewFollowUp:
                            IsOpenedNotAuthorized = await authorizationService.CheckAuthorizationAsync(OpenedDocument.Id, "Document", "View");
                            if (IsOpenedNotAuthorized)
                            {
                                return;
                            }
                            await GoToNewFollowUpAsync();
                            break;
                        case DocumentActionType.Properties:
                            IsOpenedNotAuthorized = await authorizationService.CheckAuthorizationAsync(OpenedDocument.Id, "Document", "Property");
                            if (IsOpenedNotAuthorized)
                            {
                                return;
                            }
                            IsOpenedNotAuthorized = await authorizationService.CheckAuthorizationAsync(OpenedDocument.Id, "Document", "View");
                            if (IsOpenedNotAuthorized)
                            {
                                return;
                            }
                            await GoToEditPropertiesAsync();
                            break;
                        // The case id is read with null propagation, so a document without a case
                        // reaches IsAuthorizedToOpenCase as null. Navigation happens only when
                        // that check returns true.
                        case DocumentActionType.OpenCase:
                            if (!await IsAuthorizedToOpenCase(openedDocument?.Case?.Id))
                            {
                                return;
                            }
                            await NavigationService.NavigateToAsync("CaseOverview", new CaseNavigationParameters(openedDocument.Case.Id));
                            break;
                        default:
                            break;
                    }
                }
                catch (Exception ex)
                {
                    await ShowErrorAsync(ex);
                }
            }, false, true);
        }

        #region Follow Up
        /// <summary>
        /// Swaps the document sheet for the delete confirmation. HideMenuDocumentAsync runs first
        /// because it shows the tab bar, and OpenShowDeleteFollowUp then hides it again. Reversing
        /// the order would leave the tab bar visible under the confirmation.
        /// </summary>
        private Task OpenDeleteFollowUpAsync()
        {
            HideMenuDocumentAsync();
            OpenShowDeleteFollowUp(true);

            return Task.CompletedTask;
        }

        /// <summary>
        /// Uses the same order as the delete flow: the sheet is closed first, so the completion
        /// modal's hidden tab bar is the final state.
        /// </summary>
        private Task SetFollowUpAsCompletedAsync()
        {
            HideMenuDocumentAsync();
            ShowCompletedFollowUpModal(true);

            return Task.CompletedTask;
        }


        /// <summary>
        /// Deletes the follow-up of OpenedDocument. FollowUpId.Value throws for a document without
        /// a follow-up id, and the catch shows that as a translated exception. On success the
        /// confirmation closes, the documents total and list are refreshed, and the tabs are
        /// rebuilt with updateCount true. The labels then carry the new count and the current tab
        /// stays selected.
        /// </summary>
        private async Task ConfirmDeleteUpAsync()
        {
            try
            {
                var response = await documentService.DeleteFollowUpAsync(openedDocument.FollowUpId.Value);
                if (response.Success)
                {
                    OpenShowDeleteFollowUp(false);
                    await GlobalSearchCountAsync(GlobalSearchCategory.Documents);
                    await LoadDocumentsAsync(true);
                    SetGlobalSearchItemTabViews(true);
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
        /// Closes both the confirmation and the document sheet. Each call leaves the tab bar
        /// visible.
        /// </summary>
        private Task HideFollowUpDeleteAsync()
        {
            OpenShowDeleteFollowUp(false);
            HideMenuDocumentAsync();

            return Task.CompletedTask;
        }

        /// <summary>
        /// Closes any open overlay, then opens the follow-up form with the document and its case.
        /// The navigation parameters are the same ones GoToNewFollowUpAsync uses.
        /// </summary>
        private async Task GoToEditFollowUpAsync()
        {
            OpenShowDeleteFollowUp(false);
            await HideMenuDocumentAsync();

            await NavigationService.NavigateToAsync("NewFollowUp", new FollowUpNavigationParameter(OpenedDocument, OpenedDocument.Case));
        }

        /// <summary>
        /// Closes the delete confirmation and the sheet, then shows the completion modal. The modal
        /// call comes last, so the tab bar ends up hidden.
        /// </summary>
        private async Task GoToSetAsCompletedFollowUp()
        {
            OpenShowDeleteFollowUp(false);
            await HideMenuDocumentAsync();
            ShowCompletedFollowUpModal(true);
        }

        private async Task GoToNewFollowUpAsync()
        {
            OpenShowDeleteFollowUp(false);
            await HideMenuDocumentAsync();

            await NavigationService.NavigateToAsync("NewFollowUp", new FollowUpNavigationParameter(OpenedDocument, OpenedDocument.Case));
        }

        /// <summary>
        /// Links tab bar visibility to the confirmation: when the confirmation is visible the tab
        /// bar is hidden, and the reverse.
        /// </summary>
        private void OpenShowDeleteFollowUp(bool isVisible)
        {
            IsDeleteFollowUpOpened = isVisible;
            IsTabBarVisible = !isVisible;
        }

        #endregion

        /// <summary>
        /// Takes an optional item. From the list command it replaces OpenedDocument; from the sheet
        /// it is omitted and the stored document is used. An argument that is not a Document sets
        /// OpenedDocument to null, and the method returns. The View, SaveAsPdf and CopyDocTo checks
        /// run in that order, and the first true result stops the preview with the sheet still
        /// open.
        /// </summary>
        private async Task GoToPreviewAsync(object document = null)
        {
            await ExecuteWithLoadingAsync(async () =>
            {
                if (document is not null)
                {
                    OpenedDocument = document as Document;
                }
                if (OpenedDocument is null) return;
                IsOpenedNotAuthorized = await authorizationService.CheckAuthorizationAsync(OpenedDocument.Id, "Document", "View");
                if (IsOpenedNotAuthorized)
                {
                    return;
                }
                IsOpenedNotAuthorized = await authorizationService.CheckAuthorizationAsync(OpenedDocument.Id, "Document", "SaveAsPdf");
                if (IsOpenedNotAuthorized)
                {
                    return;
                }
                IsOpenedNotAuthorized = await authorizationService.CheckAuthorizationAsync(OpenedDocument.Id, "Document", "CopyDocTo");
                if (IsOpenedNotAuthorized)
                {
                    return;
                }
                await HideMenuDocumentAsync();

                // Refers to the same document as OpenedDocument in both call forms. The
                // unavailable-preview message shows its title and extension.
                var doc = document as Document ?? openedDocument;
                if (!doc.IsPreviewAvailable)
                {
                    var message = string.Format(TranslationService.GetString("Case.Document.DocumentUnavailableForPreview"), doc.Title, doc.Extension);
                    await ShowTranslatedErrorAsync(message, TranslationService.GetString("Case.Document.Preview"));
                    return;
                }

                // A user without the DocumentPreview claim gets no message here; the sheet has
                // already been closed above.
                if (!authorizationService.Contains("DocumentPreview"))
                {
                    return;
                }

                // Uses the same megabyte-to-byte conversion as sharing, with the preview limit.
                // For example, a limit of 5 refuses files larger than 5,242,880 bytes.
                int maxSizeToPreview = IdentityService.User.GetMobileMaxSizeMBPreviewFile();

                if (doc.Size > (maxSizeToPreview * 1048576))
                {
                    var message = string.Format(TranslationService.GetString("Case.Document.DocumentTooLargeForPreview"), doc.Title, maxSizeToPreview);
                    await ShowTranslatedErrorAsync(message, TranslationService.GetString("Case.Document.Preview"));
                    return;
                }
                try
                {
                    // The preview is first saved to a local file. On iOS the in-app PdfViewer page
                    // shows it; other platforms pass the path to the platform service.
                    var filePath = await caseService.SavePreviewAsync(doc);
                    if (Device.RuntimePlatform == Device.iOS)
                    {
                        await NavigationService.NavigateToAsync("PdfViewer", filePath);
                        return;
                    }

                    await platformService.OpenPdfAsync(filePath);
                }
                catch (Exception ex)
                {
                    IsSpinnerVisible = false;
                    await ShowErrorAsync(ex);
                }
            });
        }

        /// <summary>
        /// Marks the follow-up of OpenedDocument as completed; a missing FollowUpId throws and is
        /// shown as a translated exception. On success the documents are recounted and reloaded,
        /// and then a CaseFollowupDocumentCreatedMessage is sent with null. This view model's own
        /// handler also receives that message, so the total and list are refreshed a second time.
        /// </summary>
        private async Task ConfirmCompletedFollowUpAsync()
        {
            await ExecuteWithLoadingAsync(async () =>
            {
                try
                {
                    var response = await documentService.SetFollowUpAsCompletedAsync(OpenedDocument.FollowUpId.Value);
                    if (response.Success)
                    {
                        ShowCompletedFollowUpModal(false);
                        await GlobalSearchCountAsync(GlobalSearchCategory.Documents);
                        await LoadDocumentsAsync(true);
                        Messenger.Send(new CaseFollowupDocumentCreatedMessage(null));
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

        private Task HideCompleteFollowUpAsync()
        {
            ShowCompletedFollowUpModal(false);

            return Task.CompletedTask;
        }

        /// <summary>
        /// Uses the same tab bar rule as the delete confirmation: the modal and the tab bar are
        /// never shown together by this method.
        /// </summary>
        private void ShowCompletedFollowUpModal(bool isVisible)
        {
            IsMenuCompletedFollowUpOpened = isVisible;
            IsTabBarVisible = !isVisible;
        }

        /// <summary>
        /// Builds the document sheet from the user's claims and the document's own flags, in a
        /// fixed order: preview, share, open case, properties, then the follow-up group. With the
        /// EditFollowUp claim, a document with a follow-up gets edit, complete and delete, and one
        /// without gets new. The sheet opens only when the list is not empty, so a user with no
        /// matching claims and no case access sees nothing.
        /// </summary>
        private async Task OpenMenuDocumentAsync(object document)
        {
            OpenedDocument = document as Document;
            DocumentMenuItems.Clear();

            bool userClaims = authorizationService.Contains("DocumentPreview");
            if (userClaims && openedDocument.IsPreviewAvailable)
            {
                DocumentMenuItems.Add(new ActionMenuItem<DocumentActionType>(DocumentActionType.Preview, "ActionMenu_Document_Preview", "DocumentPreview", TranslationService.GetString("Case.Document.Preview"), "\uEAB0"));
            }
            userClaims = authorizationService.Contains("DocumentShare");
            if (userClaims && openedDocument.IsShareAvailable)
            {
                DocumentMenuItems.Add(new ActionMenuItem<DocumentActionType>(DocumentActionType.Share, "ActionMenu_Document_Share", "DocumentShare", TranslationService.GetString("Case.Document.Share"), "\uEB83"));
            }
            if (await IsAuthorizedToOpenCase(OpenedDocument?.Case?.Id))
            {
                DocumentMenuItems.Add(new ActionMenuItem<DocumentActionType>(DocumentActionType.OpenCase, "ActionMenu_Document_OpenCase", "", TranslationService.GetString("Case.Tasks.OpenCase"), "\uEBBC"));
            }
            userClaims = authorizationService.Contains("EditDocumentProperties");
            // Uses the non-short-circuit &, so both flags are read. With plain bools the result is
            // the same as with &&.
            if (OpenedDocument.IsPropertiesAvailable & userClaims)
            {
                DocumentMenuItems.Add(new ActionMenuItem<DocumentActionType>(DocumentActionType.Properties, "ActionMenu_Document_EditProperties", "EditDocumentProperties", TranslationService.GetString("Case.Document.Properties"), ""));
            }

            if (DocumentMenuItems.Count > 0)
            {
                // This item, built from the single true argument, is placed after the first group
                // only when that group has at least one entry.
                DocumentMenuItems.Add(new ActionMenuItem<DocumentActionType>(true));
            }

            userClaims = authorizationService.Contains("EditFollowUp");
            if (userClaims)
            {
                if (OpenedDocument.HasFollowUp)
                {
                    DocumentMenuItems.Add(new ActionMenuItem<DocumentActionType>(DocumentActionType.EditFollowUp, "ActionMenu_FollowUp_Edit", "EditFollowUp", TranslationService.GetString("Case.Document.EditFollowUp"), "\uEB56"));
                    DocumentMenuItems.Add(new ActionMenuItem<DocumentActionType>(DocumentActionType.SetAsCompletedFollowUp, "ActionMenu_FollowUp_SetAsCompleted", "EditFollowUp", TranslationService.GetString("Case.Document.SetAsCompletedFollowUp"), "\uEBA0"));
                    DocumentMenuItems.Add(new ActionMenuItem<DocumentActionType>(DocumentActionType.DeleteFollowUp, "ActionMenu_FollowUp_Delete", "EditFollowUp", TranslationService.GetString("Case.Document.DeleteFollowUp"), ""));
                }
                else
                {
                    DocumentMenuItems.Add(new ActionMenuItem<DocumentActionType>(DocumentActionType.NewFollowUp, "ActionMenu_FollowUp_Add", "EditFollowUp", TranslationService.GetString("Case.Document.NewFollowUp"), "\uEBB8"));
                }
            }

            if (DocumentMenuItems.Count > 0)
            {
                IsMenuDocumentOpened = true;
                IsTabBarVisible = false;
            }
        }

        /// <summary>
        /// Closes the overlays before the Property check, so a refusal still leaves the sheet
        /// closed. When allowed, it opens the properties form using the document Id.
        /// </summary>
        private async Task GoToEditPropertiesAsync()
        {
            OpenShowDeleteFollowUp(false);
            await HideMenuDocumentAsync();

            IsOpenedNotAuthorized = await authorizationService.CheckAuthorizationAsync(OpenedDocument.Id, "Document", "Property");
            if (IsOpenedNotAuthorized)
            {
                return;
            }

            await NavigationService.NavigateToAsync("DocumentPropertiesForm", new DocumentPropertiesFormNavigationParameters(OpenedDocument.Id));
        }

        /// <summary>
        /// Completes synchronously, so callers that do not await it still see both flags changed as
        /// soon as it returns.
        /// </summary>
        private Task HideMenuDocumentAsync()
        {
            IsMenuDocumentOpened = false;
            IsTabBarVisible = true;

            return Task.CompletedTask;
        }
        #endregion
        /// <summary>
        /// Rebuilds the five category tabs from the current totals. With updateCount false, both
        /// indices go back to 0 and SetCurrentTabPosition then moves to the first non-empty
        /// category. With true, the indices are kept and only the labels change. Tabs are added in
        /// the order Cases, Identities, Documents, Calendar, then Tasks and Deadlines, and the
        /// indices 0 to 4 in SetCurrentTabPosition rely on that order.
        /// </summary>
        private void SetGlobalSearchItemTabViews(bool updateCount = false)
        {

            if (!updateCount)
            {
                // These resets run while the old tabs are still in the list, so their setters act
                // on the previous tabs before Clear.
                TabSelectedIndex = (0);
                ListSelectedIndex = (0);
            }
            GlobalSearchItemTabViews.Clear();
            SetGlobalSearchItemTabView("General.GlobaSearch.Cases", CasesTotalCount, GlobalSearchCategory.Cases);
            SetGlobalSearchItemTabView("General.GlobaSearch.Identities", IdentitiesTotalCount, GlobalSearchCategory.Identities);
            SetGlobalSearchItemTabView("General.GlobaSearch.Documents", DocumentsTotalCount, GlobalSearchCategory.Documents);
            SetGlobalSearchItemTabView("General.GlobaSearch.Calendar", AppointmentsTotalCount, GlobalSearchCategory.Calendar);
            SetGlobalSearchItemTabView("General.GlobaSearch.TasksAndDeadlines", TasksDeadlinesTotalCount, GlobalSearchCategory.TasksAndDeadlines);

            if (!updateCount)
            {
                SetCurrentTabPosition();
            }

            // The tab's position in the list becomes both its Id and its IndexTab. The label is
            // the translated name followed by the total in brackets, so a name N with 7 hits
            // becomes "N (7)". Selected is true only for the tab at the current TabSelectedIndex.
            void SetGlobalSearchItemTabView(string translateString, int totalCount, GlobalSearchCategory globalSearchCategory)
            {
                GlobalSearchItemTabViews.Add(
                    new GlobalSearchItemTabView(
                        GlobalSearchItemTabViews.Count,
                        GlobalSearchItemTabViews.Count,
                        $"{TranslationService.GetString(translateString)} ({totalCount})",
                        TabSelectedIndex == GlobalSearchItemTabViews.Count));
            }
        }

        /// <summary>
        /// Selects the first category with any hits, checked in tab order. For example, 0 cases, 0
        /// identities and 4 documents selects tab 2. When the tab index changes, its setter already
        /// moves ListSelectedIndex, so the second assignment then does nothing. When every total is
        /// 0, nothing changes and the tab stays where the caller left it, which is 0 after a full
        /// rebuild.
        /// </summary>
        private void SetCurrentTabPosition()
        {
            if (CasesTotalCount > 0)
            {
                TabSelectedIndex = (0);
                ListSelectedIndex = (0);
            }
            else if (IdentitiesTotalCount > 0)
            {
                TabSelectedIndex = (1);
                ListSelectedIndex = (1);
            }
            else if (DocumentsTotalCount > 0)
            {
                TabSelectedIndex = (2);
                ListSelectedIndex = (2);
            }
            else if (AppointmentsTotalCount > 0)
            {
                TabSelectedIndex = (3);
                ListSelectedIndex = (3);
            }
            else if (TasksDeadlinesTotalCount > 0)
            {
                TabSelectedIndex = (4);
                ListSelectedIndex = (4);
            }
        }

        /// <summary>
        /// Copies the search text from the navigation parameter only when the current SearchText is
        /// null or empty. For example, null takes the parameter's text, while "contract" is kept.
        /// Other parameter types reach the base unchanged.
        /// </summary>
        public override void OnEntered(object parameter)
        {
            try
            {
                if (parameter is GlobalSearchNavigationParameters globalSearchNavigationParameters)
                {
                    if (SearchText is null
                        || (!SearchText.Equals(globalSearchNavigationParameters.Search) && string.IsNullOrEmpty(SearchText)))
                    {
                        SearchText = globalSearchNavigationParameters.Search;
                    }
                }

                base.OnEntered(parameter);
            }
            catch (Exception ex)
            {
                ShowErrorAsync(ex);
            }
        }

        /// <summary>
        /// Item taps are handled by the per-category commands, so the base selection hook does
        /// nothing here.
        /// </summary>
        protected override Task OnSelectedItemAsync(object obj)
        {
            return Task.CompletedTask;
        }

        

        /// <summary>
        /// Counts come first, so the tabs are built and the default tab is chosen before any list
        /// fills. The lists then load with the same clear flag and token. Failures are shown rather
        /// than rethrown.
        /// </summary>
        protected override async Task OnLoadItemsAsync(bool clear = false, CancellationToken cancellationToken = default)
        {
            try
            {
                await LoadAllGlobalSearchCountAsync(cancellationToken);
                await LoadAllGlobalSearchAsync(clear, cancellationToken);
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
        }


        /// <summary>
        /// The five counts run at the same time. The tab rebuild is in finally, so it happens even
        /// when a count fails or is cancelled, using whatever totals the service holds at that
        /// point.
        /// </summary>
        private async Task LoadAllGlobalSearchCountAsync(CancellationToken cancellationToken = default)
        {
            try
            {
                await Task.WhenAll(
                        GlobalSearchCountAsync(GlobalSearchCategory.Cases, cancellationToken),
                        GlobalSearchCountAsync(GlobalSearchCategory.Identities, cancellationToken),
                        GlobalSearchCountAsync(GlobalSearchCategory.Documents, cancellationToken),
                        GlobalSearchCountAsync(GlobalSearchCategory.Calendar, cancellationToken),
                        GlobalSearchCountAsync(GlobalSearchCategory.TasksAndDeadlines, cancellationToken)
                    );
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
            finally
            {
                SetGlobalSearchItemTabViews();
            }
        }

        /// <summary>
        /// Loads all five lists at the same time. Each loader catches its own exceptions and sets
        /// IsSearching to false when it finishes, so the flag drops as soon as the first loader
        /// ends.
        /// </summary>
        private async Task LoadAllGlobalSearchAsync(bool clear = false, CancellationToken cancellationToken = default)
        {
            await Task.WhenAll(
                LoadCasesAsync(clear, cancellationToken),
                LoadIdentitiesAsync(clear, cancellationToken),
                LoadDocumentsAsync(clear, cancellationToken),
                LoadCalendarAsync(clear, cancellationToken),
                LoadTasksDeadlinesAsync(clear, cancellationToken)
            );
        }

        /// <summary>
        /// Asks the service to refresh one category's total for the current SearchText.
        /// PropertyChanged is raised for the matching total only when the service returns true, and
        /// bindings then read the value from the service again. A category outside the mapping
        /// raises nothing. A cancelled token is ignored silently; other errors are shown.
        /// </summary>
        private async Task GlobalSearchCountAsync(GlobalSearchCategory globalSearchCategory, CancellationToken cancellationToken = default)
        {
            try
            {
                var result = await globalSearchService.GlobalSearchCountAsync(globalSearchCategory, SearchText, cancellationToken);

                if (result)
                {
                    var onpropertyChangedValue = globalSearchCategory switch
                    {
                        GlobalSearchCategory.Cases => nameof(CasesTotalCount),
                        GlobalSearchCategory.Identities => nameof(IdentitiesTotalCount),
                        GlobalSearchCategory.Documents => nameof(DocumentsTotalCount),
                        GlobalSearchCategory.Calendar => nameof(AppointmentsTotalCount),
                        GlobalSearchCategory.TasksAndDeadlines => nameof(TasksDeadlinesTotalCount),
                        GlobalSearchCategory.Timesheets => nameof(TimesheetsTotalCount),
                        GlobalSearchCategory.CasesSuggestion => nameof(CasesSuggestionTotalCount),
                        GlobalSearchCategory.IdentitiesSuggestion => nameof(IdentitiesSuggestionTotalCount),
                        _ => null
                    };

                    if (onpropertyChangedValue != null)
                        OnPropertyChanged(onpropertyChangedValue);
                }

            }
            catch (OperationCanceledException ex) when (ex.CancellationToken.IsCancellationRequested)
            {
                // No worries...
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
        }


        /// <summary>
        /// Shows the pattern all five loaders share. Clear false, the load-more mode, turns on
        /// IsSearching; clear true, a full reload, does not; finally always turns it off. The
        /// service's boolean result sets the paging threshold to 5 or -1, and the total is
        /// announced again in both cases.
        /// </summary>
        private async Task LoadCasesAsync(bool clear = false, CancellationToken cancellationToken = default)
        {
            try
            {
                if (!clear)
                {
                    IsSearching = true;
                }

                if (await globalSearchService.CasesGlobalSearchAsync(clear, cancellationToken))
                {
                    RemainingItemsCasesThreshold = 5;
                }
                else
                {
                    RemainingItemsCasesThreshold = -1;
                }

                OnPropertyChanged(nameof(CasesTotalCount));

                // On iOS, when there is at least one case, the method waits one second before
                // returning. Because finally runs afterwards, IsSearching stays true for that
                // extra second.
                if (Cases.Any() && Device.RuntimePlatform == Device.iOS)
                {
                    await Task.Delay(1000);
                }
            }
            catch (OperationCanceledException ex) when (ex.CancellationToken.IsCancellationRequested)
            {
                // No worries...
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
            finally
            {
                IsSearching = false;
            }
        }

        /// <summary>
        /// Same pattern as LoadCasesAsync, for identities and without the iOS delay.
        /// </summary>
        private async Task LoadIdentitiesAsync(bool clear = false, CancellationToken cancellationToken = default)
        {
            try
            {
                if (!clear)
                {
                    IsSearching = true;
                }

                if (await globalSearchService.IdentitiesGlobalSearchAsync(clear, cancellationToken))
                {
                    RemainingItemsIdentitiesThreshold = 5;
                }
                else
                {
                    RemainingItemsIdentitiesThreshold = -1;
                }
                OnPropertyChanged(nameof(IdentitiesTotalCount));
            }
            catch (OperationCanceledException ex) when (ex.CancellationToken.IsCancellationRequested)
            {
                // No worries...
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
            finally
            {
                IsSearching = false;
            }
        }

        /// <summary>
        /// Overrides the inherited loader with the same pattern as LoadCasesAsync. It sets
        /// RemainingItemsTasksDeadlinesThreshold, which the base class declares.
        /// </summary>
        protected override async Task LoadTasksDeadlinesAsync(bool clear = false, CancellationToken cancellationToken = default)
        {
            try
            {
                if (!clear)
                {
                    IsSearching = true;
                }

                if (await globalSearchService.TasksDeadlinesGlobalSearchAsync(clear, cancellationToken))
                {
                    RemainingItemsTasksDeadlinesThreshold = 5;
                }
                else
                {
                    RemainingItemsTasksDeadlinesThreshold = -1;
                }
                OnPropertyChanged(nameof(TasksDeadlinesTotalCount));
            }
            catch (OperationCanceledException ex) when (ex.CancellationToken.IsCancellationRequested)
            {
                // No worries...
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
            finally
            {
                IsSearching = false;
            }
        }

        /// <summary>
        /// Same pattern as LoadCasesAsync, for calendar appointments.
        /// </summary>
        private async Task LoadCalendarAsync(bool clear = false, CancellationToken cancellationToken = default)
        {
            try
            {
                if (!clear)
                {
                    IsSearching = true;
                }

                if (await globalSearchService.CalendarGlobalSearchAsync(clear, cancellationToken))
                {
                    RemainingItemsAppointmentsThreshold = 5;
                }
                else
                {
                    RemainingItemsAppointmentsThreshold = -1;
                }
                OnPropertyChanged(nameof(AppointmentsTotalCount));
            }
            catch (OperationCanceledException ex) when (ex.CancellationToken.IsCancellationRequested)
            {
                // No worries...
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
            finally
            {
                IsSearching = false;
            }
        }

        /// <summary>
        /// Same pattern as LoadCasesAsync, for documents.
        /// </summary>
        private async Task LoadDocumentsAsync(bool clear = false, CancellationToken cancellationToken = default)
        {
            try
            {
                if (!clear)
                {
                    IsSearching = true;
                }

                if (await globalSearchService.DocumentGlobalSearchAsync(clear, cancellationToken))
                {
                    RemainingItemsDocumentsThreshold = 5;
                }
                else
                {
                    RemainingItemsDocumentsThreshold = -1;
                }
                OnPropertyChanged(nameof(DocumentsTotalCount));
            }
            catch (OperationCanceledException ex) when (ex.CancellationToken.IsCancellationRequested)
            {
                // No worries...
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
            finally
            {
                IsSearching = false;
            }
        }

        public override Task OnBackButtonPressedAsync()
        {
            return base.OnBackButtonPressedAsync();
        }

        #region APPOITMENTS
        #region Global Search APPOITMENTS

        /// <summary>
        /// Runs an appointment sheet entry for OpenedAppointment. For delete,
        /// HideMenuAppointmentsAsync must run first: it clears the confirmation flag and shows the
        /// tab bar, so the two lines after it hide the tab bar again and raise the confirmation.
        /// Reversing the order would cancel the confirmation.
        /// </summary>
        private async Task ActionSelectedAppointmentAsync(ActionMenuItem<AppointmentActionType> actionMenuItem)
        {
            switch (actionMenuItem.Action)
            {
                case AppointmentActionType.Edit:
                    await HideMenuAppointmentsAsync();
                    await GoToEditAppointmentAsync(OpenedAppointment);
                    break;
                case AppointmentActionType.Delete:
                    await HideMenuAppointmentsAsync();
                    IsTabBarVisible = false;
                    IsMenuDeleteAppointmentsConfirmOpened = true;
                    break;
                case AppointmentActionType.OpenCase:
                    await GotoOverviewAsync(OpenedAppointment.Case);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Stores the appointment, then opens the appointment and hearing form with its category,
        /// its case and its Id.
        /// </summary>
        public Task GoToEditAppointmentAsync(object objectAppointemnt)
        {
            OpenedAppointment = (Appointment)objectAppointemnt;
            NavigationService.NavigateToAsync("AppointmentHearingForm", new AppointmentHearingNavigationParameters(openedAppointment.TypeCategory, OpenedAppointment.Case, OpenedAppointment?.Id));
            return Task.CompletedTask;
        }

        private Task HideMenuAppointmentsAsync()
        {
            IsMenuDeleteAppointmentsConfirmOpened = false;
            IsTabBarVisible = true;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Builds the appointment sheet. Edit and delete depend on claims, and open case depends on
        /// IsAuthorizedToOpenCase for the appointment's case. isTypeHear only chooses between the
        /// hearing and appointment automation ids; the labels use the same generic translations.
        /// The sheet opens only when at least one entry was added.
        /// </summary>
        private async Task OpenMenuAppointmentsAsync(object objectAppointemnt)
        {
            OpenedAppointment = (Appointment)objectAppointemnt;
            bool isTypeHear = OpenedAppointment?.TypeCategory == WKCalendarCategory.Hearing;

            MenuItemsAppointments.Clear();

            if (authorizationService.Contains("EditAppointmentAndHearings"))
            {
                MenuItemsAppointments.Add(new ActionMenuItem<AppointmentActionType>(AppointmentActionType.Edit,
                    isTypeHear ? "ActionMenu_Hearing_Edit" : "ActionMenu_Appointment_Edit", "EditAppointmentAndHearings", TranslationService.GetString("Case.Appointments.EditGeneric"), "\uEB56"));
            }
            if (await IsAuthorizedToOpenCase(OpenedAppointment?.Case?.Id))
            {
                MenuItemsAppointments.Add(new ActionMenuItem<AppointmentActionType>(AppointmentActionType.OpenCase,
                    isTypeHear ? "ActionMenu_Hearing_OpenCase" : "ActionMenu_Appointment_OpenCase", "", TranslationService.GetString("Case.Tasks.OpenCase"), "\uEBBC"));
            }
            if (authorizationService.Contains("DeleteAppointmentAndHearings"))
            {
                MenuItemsAppointments.Add(new ActionMenuItem<AppointmentActionType>(AppointmentActionType.Delete,
                    isTypeHear ? "ActionMenu_Hearing_Delete" : "ActionMenu_Appointment_Delete", "DeleteAppointmentAndHearings", TranslationService.GetString("Case.Appointments.DeleteGeneric"), "\uEB84"));
            }

            if (MenuItemsAppointments.Count > 0)
            {
                IsMenuAppointmentsOpened = true;
                IsTabBarVisible = false;
            }

        }

        /// <summary>
        /// Deletes OpenedAppointment. On success the confirmation closes, the calendar list reloads
        /// from the start, and SaveAppointmentHearingMessage is sent; this view model's own handler
        /// also receives it and recounts and reloads the calendar. The tab labels are then rebuilt
        /// with the current tab kept. A failed response shows a translated error and leaves the
        /// confirmation open.
        /// </summary>
        private async Task ConfirmDeleteAppointmentsAsync()
        {

            await ExecuteWithLoadingAsync(async () =>
            {
                try
                {
                    var response = await calendarService.DeleteAppointmentAsync(OpenedAppointment.Id);
                    if (response.Success)
                    {
                        OpenShowDeleteAppointments(false);
                        // WhenAll over a single task behaves the same as awaiting that task.
                        await Task.WhenAll(
                            LoadCalendarAsync(true)
                        );

                        Messenger.Send(new SaveAppointmentHearingMessage(null));
                        SetGlobalSearchItemTabViews(true);
                    }
                    else
                    {
                        await ShowTranslatedErrorAsync("Case.Overview.DetailErrorDeleteAppointment", "Case.Overview.TitleErrorDeleteAppointment");
                    }
                }
                catch (Exception ex)
                {
                    await ShowTranslatedErrorAsync(ex, "Case.Overview.Exception");
                }

            });
        }

        /// <summary>
        /// After a task is deleted through the inherited flow, the tab labels are rebuilt with the
        /// selected tab kept, and then the base completion runs.
        /// </summary>
        protected override Task OnCompletedDeleteTaskAsync()
        {
            SetGlobalSearchItemTabViews(true);
            return base.OnCompletedDeleteTaskAsync();
        }

        /// <summary>
        /// Uses the same tab bar rule as the follow-up confirmations: showing the confirmation
        /// hides the tab bar, and hiding it shows the tab bar again.
        /// </summary>
        private void OpenShowDeleteAppointments(bool isVisible)
        {
            IsMenuDeleteAppointmentsConfirmOpened = isVisible;
            IsTabBarVisible = !isVisible;
        }

        #endregion
        #endregion
    }
}
