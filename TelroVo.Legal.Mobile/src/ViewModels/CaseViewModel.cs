/*
 * Drives a case list screen: two paged case lists (all cases and open cases) taken from
 * caseService, a segmented filter that switches between them and stores the choice in settings,
 * and three menus (per-case drawer, add menu, add-document menu). The constructor resolves
 * settings, builds every command, then SetView and SetDataView fill the filter and the menus
 * according to the user's permissions. When the page is entered, OnEntered runs OnLoadItemsAsync.
 * That reloads both lists while the search bar is shown, or recent cases when it is not. Load-more
 * commands append pages and reset the paging thresholds. Menu actions use SelectedCase, toggle the
 * open flags and navigate after an authorization check.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Toolkit.Mvvm.Input;
using Syncfusion.XForms.Buttons;
using TelroVo.Core.Mobile.Abstractions;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Models.Calendar;
using TelroVo.Legal.Mobile.Models.NavigationParameters;
using TelroVo.Legal.Mobile.Services;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.ViewModels
{
    public class CaseViewModel : WKViewModelMenuSearchBase
    {
        #region Attributes

        /// <summary>
        /// Used only when a media permission is refused, to open the app's system settings page.
        /// </summary>
        private readonly IPlatformService platformService;
        /// <summary>
        /// Supplies the camera, file and gallery pickers used by the add-document menu.
        /// </summary>
        private readonly MediaService mediaService;
        /// <summary>
        /// Resolved in the constructor rather than injected; it holds the persisted filter index
        /// read by SetView and written by the filter setter.
        /// </summary>
        private readonly ISettingsService settingsService;

        /// <summary>
        /// Starts at -1 so no load-more trigger is requested before the first search reports that
        /// more cases exist.
        /// </summary>
        private int remainingItemsCasesThreshold = -1;
        /// <summary>
        /// Same starting rule as the all-cases threshold, applied to the open-cases list.
        /// </summary>
        private int remainingItemsCasesOpenThreshold = -1;

        private bool visibleCases = false;

        private Case selectedCase;
        private bool isDrawerOpened = false;
        /// <summary>
        /// Rebuilt on every OpenMenuAsync call, so it only ever holds the actions for the case last
        /// passed to that method.
        /// </summary>
        private ObservableCollection<ActionMenuItem<RecentCaseAction>> menuItems = new ObservableCollection<ActionMenuItem<RecentCaseAction>>();

        /// <summary>
        /// Filled once by SetDataViewAddMenu from the user's permissions; entries are appended,
        /// never cleared.
        /// </summary>
        private ObservableCollection<ActionMenuItem<AddActionType>> addMenuItems = new ObservableCollection<ActionMenuItem<AddActionType>>();
        private bool isOpenedAddMenu = false;
        private bool isOpenNewItemsButtonVisible;

        /// <summary>
        /// Filled once by SetDataViewAddDocumentMenu, with entries that depend on the runtime
        /// platform.
        /// </summary>
        private ObservableCollection<ActionMenuItem<DocumentActionType>> addDocumentMenuItems = new ObservableCollection<ActionMenuItem<DocumentActionType>>();
        private bool isOpenedAddDocumentMenu = false;

        #endregion

        #region Propiedades

        /// <summary>
        /// Indica si estan visibles los casos
        /// </summary>
        public Boolean VisibleCases
        {
            get => visibleCases;
            set => SetProperty(ref visibleCases, value);
        }

        #endregion

        #region Propiedades Cases

        /// <summary>
        /// indica el listado de casos.
        /// </summary>
        public ObservableCollection<Case> Cases => caseService.Cases;

        /// <summary>
        /// Indica el comando cargar más casos.
        /// </summary>
        public IAsyncRelayCommand LoadMoreCasesCommand { get; }

        /// <summary>
        /// Indica el total de casos.
        /// </summary>
        public int CasesTotalCount => caseService.TotalCases;

        /// <summary>
        /// Indica el umbral para cargar más casos.
        /// </summary>
        public int RemainingItemsCasesThreshold
        {
            // Holds 5 while the service reports more cases and -1 otherwise; LoadCasesAsync and
            // LoadRecentCasesAsync are the only writers.
            get => remainingItemsCasesThreshold;
            set => SetProperty(ref remainingItemsCasesThreshold, value);
        }

        #endregion

        #region Propiedades CasesOpen

        /// <summary>
        /// indica el listado de casos.
        /// </summary>
        public ObservableCollection<Case> CasesOpen => caseService.CasesOpen;

        /// <summary>
        /// Indica el comando cargar más casos.
        /// </summary>
        public IAsyncRelayCommand LoadMoreCasesOpenCommand { get; }

        /// <summary>
        /// Indica el total de casos.
        /// </summary>
        public int CasesTotalCountOpen => caseService.TotalCasesOpen;

        /// <summary>
        /// Indica el umbral para cargar más casos.
        /// </summary>
        public int RemainingItemsCasesOpenThreshold
        {
            // Holds 5 or -1 by the same rule, written only by LoadCasesOpenAsync.
            get => remainingItemsCasesOpenThreshold;
            set => SetProperty(ref remainingItemsCasesOpenThreshold, value);
        }

        #endregion

        #region Propiedades Menu

        /// <summary>
        ///  Case selected.
        /// </summary>
        public Case SelectedCase
        {
            // Set by OpenMenuAsync before the drawer opens, so the drawer actions (details,
            // sub-cases, open) act on the case that was tapped.
            get => selectedCase;
            set => SetProperty(ref selectedCase, value);
        }


        /// <summary>
        /// Indica cuando el drwaer está abierto.
        /// </summary>
        public bool IsDrawerOpened
        {
            // The per-case drawer flag; search focus and showing the search bar also force it to
            // false.
            get => isDrawerOpened;
            set => SetProperty(ref isDrawerOpened, value);
        }

        /// <summary>
        /// Indica el comando para ir a detalles
        /// </summary>
        public IAsyncRelayCommand<Case> GotoOverviewCommand { get; }

        /// <summary>
        /// Indica el comando para cerrar el menú contextual.
        /// </summary>
        public IAsyncRelayCommand HideMenuCommand { get; }

        /// <summary>
        /// Indica el comando para abrir el menú contextual.
        /// </summary>
        public IAsyncRelayCommand<Case> OpenMenuCommand { get; }

        /// <summary>
        /// Lista de acciones del menú
        /// </summary>
        public ObservableCollection<ActionMenuItem<RecentCaseAction>> MenuItems
        {
            get => menuItems;
            set => SetProperty(ref menuItems, value);
        }

        /// <summary>
        /// Indica el comando de seleccion de opcion.
        /// </summary>
        public IAsyncRelayCommand<ActionMenuItem<RecentCaseAction>> SelectedMenuItemCommand { get; }

        #endregion

        #region Propiedades Menu Add

        /// <summary>
        /// Indica el comando para cerrar el menú contextual.
        /// </summary>
        public IAsyncRelayCommand HideAddMenuCommand { get; }

        /// <summary>
        /// Indica el comando para abrir el menú contextual.
        /// </summary>
        public IAsyncRelayCommand OpenAddMenuCommand { get; }

        /// <summary>
        /// Indica el comando de seleccion de opcion.
        /// </summary>
        public IAsyncRelayCommand<ActionMenuItem<AddActionType>> SelectedAddMenuItemCommand { get; }

        /// <summary>
        /// Aciones de add
        /// </summary>
        public ObservableCollection<ActionMenuItem<AddActionType>> AddMenuItems
        {
            get => addMenuItems;
            set => SetProperty(ref addMenuItems, value);
        }

        /// <summary>
        /// Indica cuando el menú está abierto.
        /// </summary>
        public bool IsOpenedAddMenu
        {
            // Toggled only by the open and hide add-menu commands.
            get => isOpenedAddMenu;
            set => SetProperty(ref isOpenedAddMenu, value);
        }

        /// <summary>
        /// Indica si esta visible el btn para abrir el menu de Items
        /// </summary>
        public bool IsOpenNewItemsButtonVisible
        {
            // Computed once in SetView, so a permission change after construction is not
            // reflected.
            get => isOpenNewItemsButtonVisible;
            set => SetProperty(ref isOpenNewItemsButtonVisible, value);
        }

        #endregion

        #region Propiedades Menu Add Document

        /// <summary>
        /// Indica el comando para cerrar el menú contextual.
        /// </summary>
        public IAsyncRelayCommand HideAddDocumentMenuCommand { get; }

        /// <summary>
        /// Indica el comando para abrir el menú contextual.
        /// </summary>
        public IAsyncRelayCommand OpenAddDocumentMenuCommand { get; }

        /// <summary>
        /// Indica el comando de seleccion de opcion.
        /// </summary>
        public IAsyncRelayCommand<ActionMenuItem<DocumentActionType>> SelectedAddDocumentMenuItemCommand { get; }

        /// <summary>
        /// Aciones de add
        /// </summary>
        public ObservableCollection<ActionMenuItem<DocumentActionType>> AddDocumentMenuItems
        {
            get => addDocumentMenuItems;
            set => SetProperty(ref addDocumentMenuItems, value);
        }


        /// <summary>
        /// Indica cuando el menú está abierto.
        /// </summary>
        public bool IsOpenedAddDocumentMenu
        {
            // Set to true when the add menu picks AddDocument, and to false by the hide commands,
            // including HideMenuAsync through OpenShowMenuAction.
            get => isOpenedAddDocumentMenu;
            set => SetProperty(ref isOpenedAddDocumentMenu, value);
        }

        #endregion

        #region Segmented Filters

        /// <summary>
        /// Starts true and the open-cases flag starts false, matching index 0. A stored index of 0
        /// therefore needs no setter change to show the all-cases list.
        /// </summary>
        private bool visibleAllCases = true;
        private bool visibleOpenCases = false;
        /// <summary>
        /// Defaults to 0. SetView replaces it with the persisted value.
        /// </summary>
        private int selectedCasesFilterSegmentedIndex;
        /// <summary>
        /// Indica si esta visible el los casos.
        /// </summary>
        public bool VisibleAllCases
        {
            get => visibleAllCases;
            set => SetProperty(ref visibleAllCases, value);
        }

        /// <summary>
        /// Indica si esta visible los casos abiertos.
        /// </summary>
        public bool VisibleOpenCases
        {
            get => visibleOpenCases;
            set => SetProperty(ref visibleOpenCases, value);
        }

        /// <summary>
        /// Segmented de etiquetas
        /// </summary>
        public ObservableCollection<SfSegmentItem> CasesFiltersSegmented { get; set; } = new ObservableCollection<SfSegmentItem>();

        /// <summary>
        /// Indica el index seleccionado para la etiquetas Segmented de Cases
        /// </summary>
        public int SelectedCasesFilterSegmentedIndex
        {
            get => selectedCasesFilterSegmentedIndex;
            set
            {
                // SetProperty returns true only when the value actually changes, so the flags and
                // the stored setting are updated only on a real switch. Example: moving from 0 to
                // 1 sets VisibleAllCases false, VisibleOpenCases true and saves 1. Any index other
                // than 0 or 1 hides both lists.
                if (SetProperty(ref selectedCasesFilterSegmentedIndex, value))
                {
                    VisibleAllCases = selectedCasesFilterSegmentedIndex == 0;
                    VisibleOpenCases = selectedCasesFilterSegmentedIndex == 1;
                    // Persisting here means the next construction of this view model restores the
                    // same segment through SetView.
                    settingsService.CaseFilterIndex = selectedCasesFilterSegmentedIndex;
                }

            }
        }
        #endregion

        #region Constructores

        /// <summary>
        /// The case and notification services go to the base class. caseService and
        /// authorizationService used below are members of that base.
        /// </summary>
        public CaseViewModel(CaseService caseService, MediaService mediaService,
            IAuthorizationService authorizationService, IPlatformService platformService,
            NotificationService notificationService) : base(authorizationService, caseService,
            notificationService, platformService)
        {
            // Called before anything else in the constructor. False is passed as the value.
            SetIsDisableAndroidDeviceBackButtonPressed(false);

            this.platformService = platformService;
            this.mediaService = mediaService;

            // Must run before SetView, because SetView reads CaseFilterIndex and the filter setter
            // it triggers writes CaseFilterIndex back.
            settingsService = ServiceHost.Services.Resolve<ISettingsService>();

            //case
            GotoOverviewCommand = new AsyncRelayCommand<Case>(GotoOverviewAsync);
            HideMenuCommand = new AsyncRelayCommand(HideMenuAsync);
            OpenMenuCommand = new AsyncRelayCommand<Case>(OpenMenuAsync);

            // Both load-more commands pass clear = false, so the service appends the next page
            // instead of restarting. The thresholds are then reset from the service's answer.
            LoadMoreCasesCommand = new AsyncRelayCommand(async () => await ExecuteAsync(async () => await LoadCasesAsync(false), false, false));
            LoadMoreCasesOpenCommand = new AsyncRelayCommand(async () => await ExecuteAsync(async () => await LoadCasesOpenAsync(false), false, false));

            SelectedMenuItemCommand = new AsyncRelayCommand<ActionMenuItem<RecentCaseAction>>(ActionSelectedAsync);

            //Menú add
            SelectedAddMenuItemCommand = new AsyncRelayCommand<ActionMenuItem<AddActionType>>(ActionSelectedAddMenuItemAsync);
            HideAddMenuCommand = new AsyncRelayCommand(HideAddMenuAsync);
            OpenAddMenuCommand = new AsyncRelayCommand(OpenAddMenuAsync);

            //document
            SelectedAddDocumentMenuItemCommand = new AsyncRelayCommand<ActionMenuItem<DocumentActionType>>(ActionSelectedAddDocumentMenuItemAsync);
            HideAddDocumentMenuCommand = new AsyncRelayCommand(HideAddDocumentMenuAsync);
            OpenAddDocumentMenuCommand = new AsyncRelayCommand(OpenAddDocumentMenuAsync);

            // SetView comes first so the filter and add-button visibility exist before SetDataView
            // fills the menus. Both append to collections, so they rely on running once per
            // instance.
            SetView();
            SetDataView();
        }

        #endregion

        #region Metodos Menu

        /// <summary>
        /// Dispatches a drawer choice. OpenCase reuses the overview navigation with the stored
        /// SelectedCase, while the other two read SelectedCase inside their own methods. An action
        /// with no case here does nothing.
        /// </summary>
        private async Task ActionSelectedAsync(ActionMenuItem<RecentCaseAction> actionMenuItem)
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
            }
        }
        #endregion

        #region Metodos

        /// <summary>
        /// Reads three permission names from the authorization service. The add button is visible
        /// if any one of them is present; TimesheetsPageCreate, which the add menu also checks,
        /// does not affect it.
        /// </summary>
        private void SetView()
        {
            var hasAuthorizationCreateAppointmentAndHearings = authorizationService.Contains("CreateAppointmentAndHearings");
            var hasAuthorizationCreateTasksAndDeadlines = authorizationService.Contains("CreateTasksAndDeadlines");
            var hasAuthorizationDocumentUpload = authorizationService.Contains("DocumentUpload");

            IsOpenNewItemsButtonVisible = hasAuthorizationCreateAppointmentAndHearings
                || hasAuthorizationCreateTasksAndDeadlines
                || hasAuthorizationDocumentUpload;

            // The item order defines the index meaning used by the filter setter: position 0 is
            // All and position 1 is Open. The enum names become the AutomationIds.
            CasesFiltersSegmented = new ObservableCollection<SfSegmentItem>
            {
                new SfSegmentItem(){Text = TranslationService.GetString("General.Filter.Cateogry.All"), AutomationId = CaseCategoryFilter.All.ToString()},
                new SfSegmentItem(){Text = TranslationService.GetString("General.Filter.Cateogry.Open"), AutomationId = CaseCategoryFilter.Open.ToString()},
            };

            // Restoring the stored index goes through the setter. A stored 1 switches the visible
            // list to open cases, and a stored 0 leaves the defaults untouched.
            SelectedCasesFilterSegmentedIndex = settingsService.CaseFilterIndex;
        }

        /// <summary>
        /// Replaces a null SelectedCase with an empty Case, so the drawer actions and bindings have
        /// a non-null object before any case is tapped.
        /// </summary>
        private void SetDataView()
        {
            if (SelectedCase == null)
            {
                SelectedCase = new Case();
            }

            IsDrawerOpened = false;

            #region AddMenu
            SetDataViewAddMenu();
            #endregion

            #region AddDocumentMenu
            SetDataViewAddDocumentMenu();
            #endregion
        }

        /// <summary>
        /// Asks the service for the next page of cases matching SearchText; clear = true starts the
        /// results over. The boolean result decides whether paging stays armed. Errors are shown to
        /// the user and not rethrown, so callers such as OnLoadItemsAsync continue with their next
        /// step.
        /// </summary>
        private async Task LoadCasesAsync(bool clear = false)
        {
            try
            {
                var hasMoreCases = await caseService.SearchCasesAsync(SearchText, clear);

                if (hasMoreCases)
                {
                    // Example: the service returns true, so the threshold becomes 5 and more cases
                    // are requested when five items remain unseen. On false it becomes -1, which
                    // in Xamarin.Forms turns the remaining-items trigger off.
                    RemainingItemsCasesThreshold = 5;
                }
                else
                {
                    RemainingItemsCasesThreshold = -1;
                }

                //Esto es necesario por la actualización de los controles por el tema de la caché por defecto de mvvm.
                await Task.Delay(100);
                // CasesTotalCount is read straight from the service with no backing field, so it
                // only refreshes when this notification is raised explicitly.
                OnPropertyChanged(nameof(CasesTotalCount));
            }
            catch (Exception exc)
            {
                await ShowErrorAsync(exc);
            }
        }

        /// <summary>
        /// Mirror of LoadCasesAsync for the open-cases list. It uses the open-cases search,
        /// threshold and total count, and the same 5 / -1 rule.
        /// </summary>
        private async Task LoadCasesOpenAsync(bool clear = false)
        {
            try
            {
                var hasMoreCases = await caseService.SearchCasesOpenAsync(SearchText, clear);

                if (hasMoreCases)
                {
                    RemainingItemsCasesOpenThreshold = 5;
                }
                else
                {
                    RemainingItemsCasesOpenThreshold = -1;
                }

                //Esto es necesario por la actualización de los controles por el tema de la caché por defecto de mvvm.
                await Task.Delay(100);
                OnPropertyChanged(nameof(CasesTotalCountOpen));
            }
            catch (Exception exc)
            {
                await ShowErrorAsync(exc);
            }
        }

        /// <summary>
        /// Used when the search bar is hidden. The service loads recent cases without a search
        /// text, and the threshold is forced to -1, so this list never pages.
        /// </summary>
        private async Task LoadRecentCasesAsync(bool clear = false)
        {
            try
            {
                await caseService.LoadRecentCasesAsync(clear);

                RemainingItemsCasesThreshold = -1;

                //Esto es necesario por la actualización de los controles por el tema de la caché por defecto de mvvm.
                await Task.Delay(100);
                OnPropertyChanged(nameof(CasesTotalCount));
            }
            catch (Exception exc)
            {
                await ShowErrorAsync(exc);
            }
        }

        /// <summary>
        /// Takes the case as a parameter rather than reading SelectedCase, so it serves both the
        /// tap command and the drawer's OpenCase action. A true result from the authorization check
        /// is stored in IsOpenedNotAuthorized and stops the navigation.
        /// </summary>
        private async Task GotoOverviewAsync(Case selectedCase)
        {
            await ExecuteAsync(async () =>
            {
                IsOpenedNotAuthorized = await authorizationService.CheckAuthorizationAsync(selectedCase.Id, "Case", "View");
                if (IsOpenedNotAuthorized) return;

                // Navegamos hacia la pantalla overview
                await NavigationService.NavigateToAsync("CaseOverview",
                    new CaseNavigationParameters(selectedCase.Id, (int)CaseDetailsSegmentOptions.Overview));
            }, false, false);
        }

        /// <summary>
        /// Closes the drawer before the authorization check, so it is closed even when navigation
        /// is refused. Unlike the overview, it passes the whole Case with no segment.
        /// </summary>
        private async Task GotoDetailsAsync()
        {
            await ExecuteAsync(async () =>
            {
                OpenShowMenu(false);

                IsOpenedNotAuthorized = await authorizationService.CheckAuthorizationAsync(SelectedCase.Id, "Case", "View");
                if (IsOpenedNotAuthorized) return;

                // Navegmaos hacia la pantalla detalles
                await NavigationService.NavigateToAsync("CaseDetails",
                    new CaseNavigationParameters(selectedCase));
            }, false, true);
        }

        /// <summary>
        /// Same flow as GotoDetailsAsync, but the parameters also carry the SubCases segment
        /// number. The CaseDetails page therefore opens on the linked-cases segment.
        /// </summary>
        private async Task GotoSubCasesAsync()
        {
            await ExecuteAsync(async () =>
            {
                OpenShowMenu(false);

                IsOpenedNotAuthorized = await authorizationService.CheckAuthorizationAsync(SelectedCase.Id, "Case", "View");
                if (IsOpenedNotAuthorized) return;

                // Navegamos hacia la pantalla detalles
                await NavigationService.NavigateToAsync("CaseDetails",
                    new CaseNavigationParameters(selectedCase,(int)CaseDetailsSegmentOptions.SubCases));
            }, false, true);
        }

        #endregion

        #region Métodos del menú

        /// <summary>
        /// Clears and rebuilds the drawer for the given case. Open and details are always present;
        /// the linked-cases entry is added only when the case reports sub-cases. The drawer then
        /// opens.
        /// </summary>
        private Task OpenMenuAsync(Case selectedCase)
        {
            SelectedCase = selectedCase;

            // Clearing first keeps entries from a previously opened case out of this drawer.
            MenuItems.Clear();
            MenuItems.Add(new ActionMenuItem<RecentCaseAction>(RecentCaseAction.OpenCase, "ActionMenu_Case_Open",
                string.Empty, TranslationService.GetString("Case.OpenCase"), "\uEBBC", "wk-icons.ttf"));
            MenuItems.Add(new ActionMenuItem<RecentCaseAction>(RecentCaseAction.GoDetails, "ActionMenu_CaseDetails",
                string.Empty, TranslationService.GetString("Case.CaseDetails"), "\uEBF5", "wk-icons.ttf"));

            if (selectedCase.ContainsSubCases)
            {
                MenuItems.Add(new ActionMenuItem<RecentCaseAction>(RecentCaseAction.GoSubCases, "ActionMenu_ShowLinkedCases",
                    string.Empty, TranslationService.GetString("Case.ShowLinkedCases"), Core.Mobile.Abstractions.Resources.WKIcons.Link, "wk-icons.ttf"));
            }

            OpenShowMenu(true);

            return Task.CompletedTask;
        }

        /// <summary>
        /// Closes the case drawer and also the add-document menu. Dismissing the drawer therefore
        /// leaves neither surface open.
        /// </summary>
        private Task HideMenuAsync()
        {
            OpenShowMenu(false);
            OpenShowMenuAction(false);

            return Task.CompletedTask;
        }

        private void OpenShowMenu(bool isVisible)
        {
            IsDrawerOpened = isVisible;
        }
        #endregion

        #region Métodos del menú Add

        /// <summary>
        /// Appends add actions in a fixed order: document, appointment, hearing, task, deadline,
        /// timesheet, note. Each of the first five is present only if its permission name is held,
        /// and the same name is stored on the item. Example: a user holding only
        /// CreateTasksAndDeadlines gets task, deadline and note.
        /// </summary>
        private void SetDataViewAddMenu()
        {
            if (authorizationService.Contains("DocumentUpload"))
                AddMenuItems.Add(new ActionMenuItem<AddActionType>(AddActionType.AddDocument, "ActionMenu_DocumentUpload_AddDocument",
                    "DocumentUpload", TranslationService.GetString("General.AddDocument"), "\uEBD7", "wk-icons.ttf"));

            if (authorizationService.Contains("CreateAppointmentAndHearings"))
            {
                AddMenuItems.Add(new ActionMenuItem<AddActionType>(AddActionType.AddAppointment, "ActionMenu_Appointment_Add",
                    "CreateAppointmentAndHearings", TranslationService.GetString("Case.Appointments.AddAppointment"), "\uEB91", "wk-icons.ttf"));

                AddMenuItems.Add(new ActionMenuItem<AddActionType>(AddActionType.AddHearing, "ActionMenu_Hearing_Add",
                    "CreateAppointmentAndHearings", TranslationService.GetString("Case.Appointments.AddHearing"), "\uE9EE", "wk-icons.ttf"));
            }

            if (authorizationService.Contains("CreateTasksAndDeadlines"))
            {
                AddMenuItems.Add(new ActionMenuItem<AddActionType>(AddActionType.AddTask, "ActionMenu_Task_Add",
                    "CreateTasksAndDeadlines", TranslationService.GetString("Case.Task.AddTask"), "\uEB5A", "wk-icons.ttf"));

                // This entry's icon comes from a different font file than the other entries.
                AddMenuItems.Add(new ActionMenuItem<AddActionType>(AddActionType.AddDeadline, "ActionMenu_Deadline_Add",
                    "CreateTasksAndDeadlines", TranslationService.GetString("Case.Task.AddDeadline"), "\uE91C", "icomoon.ttf"));
            }

            if (authorizationService.Contains("TimesheetsPageCreate"))
            {
                AddMenuItems.Add(new ActionMenuItem<AddActionType>(AddActionType.AddTimesheet, "ActionMenu_Timesheet_Add",
                    "TimesheetsPageCreate", TranslationService.GetString("Case.Timesheet.AddTimesheet"), "\uEBDE", "wk-icons.ttf"));
            }

            // Added with an empty permission string and no check, so the note action is present
            // for every user.
            AddMenuItems.Add(new ActionMenuItem<AddActionType>(AddActionType.AddNote, "ActionMenu_Note_Add",
                string.Empty, TranslationService.GetString("Case.Note.AddNote"), "\uEB56", "wk-icons.ttf"));
        }

        private Task OpenAddMenuAsync()
        {
            IsOpenedAddMenu = true;

            return Task.CompletedTask;
        }

        private Task HideAddMenuAsync()
        {
            IsOpenedAddMenu = false;

            return Task.CompletedTask;
        }

        /// <summary>
        /// Maps each add action to a navigation target. AddDocument opens the second-level document
        /// menu instead of navigating. Any exception is shown with its message and is not rethrown.
        /// </summary>
        private async Task ActionSelectedAddMenuItemAsync(ActionMenuItem<AddActionType> actionMenuItem)
        {
            try
            {
                switch (actionMenuItem.Action)
                {
                    case AddActionType.AddDocument:

                        await OpenAddDocumentMenuAsync();

                        break;
                    case AddActionType.AddAppointment:

                        // Appointment and hearing share one form; the calendar category in the
                        // parameters selects which is created. Task and deadline follow the same
                        // pattern with TaskForm.
                        await NavigationService.NavigateToAsync("AppointmentHearingForm",
                            new AppointmentHearingNavigationParameters(WKCalendarCategory.Appointment));

                        break;
                    case AddActionType.AddHearing:

                        await NavigationService.NavigateToAsync("AppointmentHearingForm",
                            new AppointmentHearingNavigationParameters(WKCalendarCategory.Hearing));

                        break;
                    case AddActionType.AddTask:

                        await NavigationService.NavigateToAsync("TaskForm",
                            new TasksNavigationParameters(WKCalendarCategory.Task));

                        break;
                    case AddActionType.AddDeadline:

                        await NavigationService.NavigateToAsync("TaskForm",
                            new TasksNavigationParameters(WKCalendarCategory.Deadline));

                        break;
                    case AddActionType.AddTimesheet:

                        await NavigationService.NavigateToAsync("TimesheetForm", new TimesheetNavigationParameters());

                        break;
                    case AddActionType.AddNote:

                        await NavigationService.NavigateToAsync("NewCaseNote");

                        break;
                }
            }
            catch (Exception exc)
            {
                await ShowErrorAsync(exc.Message, exc);
            }
        }

        #endregion

        #region Métodos del menú Add Document

        /// <summary>
        /// The camera entry is always added. Android adds one import entry, while iOS adds separate
        /// file and gallery entries. Any other platform gets the camera only. Every entry carries
        /// the DocumentUpload permission name.
        /// </summary>
        private void SetDataViewAddDocumentMenu()
        {
            AddDocumentMenuItems.Add(new ActionMenuItem<DocumentActionType>(DocumentActionType.AddCamera, "ActionMenu_DocumentUpload_AddCamera", "DocumentUpload",
                    TranslationService.GetString("General.AddCamera"), "\uEB4B", "wk-icons.ttf"));


            if (Device.RuntimePlatform == Device.Android)
            {
                AddDocumentMenuItems.Add(new ActionMenuItem<DocumentActionType>(DocumentActionType.AddImport, "ActionMenu_DocumentUpload_AddImport", "DocumentUpload",
                    TranslationService.GetString("General.AddImport"), "\uEB51", "wk-icons.ttf"));
            }
            else if (Device.RuntimePlatform == Device.iOS)
            {
                AddDocumentMenuItems.Add(new ActionMenuItem<DocumentActionType>(DocumentActionType.AddImport, "ActionMenu_DocumentUpload_AddImportFromFile", "DocumentUpload",
                    TranslationService.GetString("General.AddImportFromFile"), "\uEB51", "wk-icons.ttf"));

                AddDocumentMenuItems.Add(new ActionMenuItem<DocumentActionType>(DocumentActionType.AddImportGallery, "ActionMenu_DocumentUpload_AddImportFromGallery", "DocumentUpload",
                    TranslationService.GetString("General.AddImportFromGallery"), "\uEB51", "wk-icons.ttf"));
            }
        }

        private Task OpenAddDocumentMenuAsync()
        {
            IsOpenedAddDocumentMenu = true;

            return Task.CompletedTask;
        }

        private Task HideAddDocumentMenuAsync()
        {
            IsOpenedAddDocumentMenu = false;

            return Task.CompletedTask;
        }

        /// <summary>
        /// Each branch obtains a FileResult from the media service and navigates to DocumentForm
        /// only when the result is not null. A null result leaves the user on this page with no
        /// message.
        /// </summary>
        private async Task ActionSelectedAddDocumentMenuItemAsync(ActionMenuItem<DocumentActionType> actionMenuItem)
        {
            try
            {
                switch (actionMenuItem.Action)
                {
                    case DocumentActionType.AddCamera:

                        FileResult result = await mediaService.CapturePhotoAsync();

                        if (result != null)
                        {
                            await NavigationService.NavigateToAsync("DocumentForm", new DocumentFormNavigationParameters(result));
                        }

                        break;
                    case DocumentActionType.AddImport:

                        FileResult importResult = await mediaService.PickFileAsync();

                        if (importResult != null)
                        {
                            await NavigationService.NavigateToAsync("DocumentForm", new DocumentFormNavigationParameters(importResult));
                        }

                        break;
                    case DocumentActionType.AddImportGallery:

                        FileResult galleryResult = await mediaService.PickPhotoAsync();

                        if (galleryResult != null)
                        {
                            await NavigationService.NavigateToAsync("DocumentForm", new DocumentFormNavigationParameters(galleryResult));
                        }

                        break;
                }
            }
            catch (FeatureNotSupportedException)
            {
                await ShowErrorAsync(TranslationService.GetString("General.FeatureNotSupportedException"), TranslationService.GetString("Generic.Warning"));
            }
            catch (PermissionException)
            {
                // DisplayAlert returns false when the cancel button is pressed. The accept text is
                // null and the cancel button carries the open-settings label, so pressing it opens
                // the app's settings.
                if (!await Application.Current.MainPage.DisplayAlert(TranslationService.GetString("Generic.Warning"),
                        TranslationService.GetString("General.PermissionException"), null, TranslationService.GetString("General.OpenAppDeviceSystemSetting")))
                {
                    await platformService.OpenAppSettingsAsync();
                }
            }
            catch (Exception exc)
            {
                await ShowErrorAsync(exc);
            }
        }

        /// <summary>
        /// Despite its generic name, it only sets the add-document menu flag. HideMenuAsync calls
        /// it with false.
        /// </summary>
        private void OpenShowMenuAction(bool isVisible)
        {
            IsOpenedAddDocumentMenu = isVisible;
        }
        #endregion

        #region Overrides

        /// <summary>
        /// async void, so the whole body is wrapped: exceptions are shown rather than escaping to
        /// the caller. IsEnableShell is set to true in the finally block whether the load succeeds
        /// or fails.
        /// </summary>
        public async override void OnEntered(object parameter)
        {
            try
            {
                base.OnEntered(parameter);

                if (isLoaded) isLoaded = false;

                if (isLoaded) return;

                await ExecuteAsync(async () =>
                {
                    // clear = true makes OnLoadItemsAsync reload both filtered lists from the
                    // first page, or reload recent cases when the search bar is hidden.
                    await OnLoadItemsAsync(true);
                }, true, false);
            }
            catch (Exception exc)
            {
                await ShowErrorAsync(exc);
            }
            finally
            {
                IsEnableShell = true;
            }
        }

        /// <summary>
        /// With the search bar shown, a clearing load refreshes both lists so switching segments
        /// shows fresh data. A non-clearing load touches only the list behind the current segment.
        /// Without the search bar, recent cases are always reloaded with clear = true, whatever was
        /// passed.
        /// </summary>
        protected override async Task OnLoadItemsAsync(bool clear = false, CancellationToken cancellationToken = default)
        {
            if (ShowSearchBar)
            {
                if (clear)
                {
                    await LoadCasesAsync(clear);
                    await LoadCasesOpenAsync(clear);
                }

                else if (visibleOpenCases)
                {
                    await LoadCasesOpenAsync(clear);
                }
                else
                {
                    await LoadCasesAsync(clear);
                }
            }
            else
            {
                await LoadRecentCasesAsync(true);
            }
        }

        protected override Task OnSelectedItemAsync(object obj)
        {
            // Item selection is handled by GotoOverviewCommand and the drawer, so this base hook
            // does nothing.
            return Task.CompletedTask;
        }

        protected async override Task OnOpenGlobalSearchAsync()
        {
            // Carries the current search text into the global search page.
            await NavigationService.NavigateToAsync("GlobalSearch", new GlobalSearchNavigationParameters(SearchText));
        }

        protected async override Task OnOpenNotificationAsync()
        {
            await NavigationService.NavigateToAsync("Demo");
        }

        protected override Task OnSearchTextFocusedAsync()
        {
            // Closes the case drawer before the base class handles search focus.
            IsDrawerOpened = false;

            return base.OnSearchTextFocusedAsync();
        }

        protected override Task OnShowSearchBar(bool show)
        {
            // The drawer is closed only when the bar is being shown; hiding the bar leaves the
            // drawer state unchanged.
            if (show)
            {
                IsDrawerOpened = false;
            }

            return base.OnShowSearchBar(show);
        }

        #endregion
    }
}
