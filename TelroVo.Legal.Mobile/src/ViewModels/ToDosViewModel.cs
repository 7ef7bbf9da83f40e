/*
 * Drives a two-tab to-do screen. One tab lists tasks and deadlines; the other lists follow-ups,
 * split into "assigned to me" and "created by me". The lists and their totals live in the case and
 * document services, and this class only passes them through and starts searches. OnLoadItemsAsync
 * runs all three searches together, and the messenger registrations rerun it whenever a follow-up
 * is created, completed or deleted, or tasks are saved. Each filter panel keeps a snapshot of the
 * applied choice so that closing without applying puts it back. Follow-up actions first store the
 * chosen item in FollowUp, then open a menu or dialog that reads it.
 */
using Syncfusion.XForms.Buttons;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Legal.Mobile.Helpers;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Models.FollowUps;
using TelroVo.Legal.Mobile.Models.NavigationParameters;
using TelroVo.Legal.Mobile.Models.TabViewModel;
using TelroVo.Legal.Mobile.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using System.Collections.Generic;
using Microsoft.Toolkit.Mvvm.Input;
using TelroVo.Legal.Mobile.Extensions;
using Microsoft.Toolkit.Mvvm.Messaging;
using TelroVo.Legal.Mobile.Messaging;

namespace TelroVo.Legal.Mobile.ViewModels
{
    /// <summary>
    /// Search text, the messenger, translation, navigation, identity and the loading and error
    /// helpers used below are inherited from the search base class, which is typed to SearchTask
    /// for the tasks list.
    /// </summary>
    public class ToDosViewModel : WKViewModelTasksSearchBase<SearchTask>
    {
        #region private string

        /// <summary>
        /// Holds the follow-up collections and totals that FollowUpAssignedToMe,
        /// FollowUpCreatedByMe and the count properties read directly, so this class keeps no
        /// copies of its own.
        /// </summary>
        private readonly DocumentService documentService;
        /// <summary>
        /// Used to open PDF previews on platforms other than iOS.
        /// </summary>
        private readonly IPlatformService platformService;
        private string placeholderCustomSearch;
        private int tabSelectedIndex;
        private bool isDrawerOpened;

        #endregion

        #region public string
        /// <summary>
        /// Search placeholder text, which the TabSelectedIndex setter switches to match the active
        /// tab.
        /// </summary>
        public string PlaceholderCustomSearch
        {
            get
            {
                return this.placeholderCustomSearch;
            }

            set
            {
                this.SetProperty(ref this.placeholderCustomSearch, value);
            }
        }
        public int TabSelectedIndex
        {
            get
            {
                return this.tabSelectedIndex;
            }

            set
            {
                // Side effects run only when the value really changes and points inside the tab
                // list. Setting 1 switches the placeholder to the document-title-or-case text and
                // marks the follow-ups tab selected. Setting 5 with two tabs stores the value but
                // updates nothing.
                if (this.SetProperty(ref this.tabSelectedIndex, value)
                    && this.ToDosItemTabViews != null && this.ToDosItemTabViews.Count > tabSelectedIndex)
                {
                    this.PlaceholderCustomSearch = tabSelectedIndex == 0 ? this.TranslationService.GetString("General.Search.SearchBySubjectDescriptionLocation") : this.TranslationService.GetString("General.Search.SearchByDocumentTitleOrCase");
                    // The returned task is discarded, which is harmless because
                    // ChangeAppareanceTabsCustom finishes synchronously and returns a completed
                    // task.
                    _ = this.ChangeAppareanceTabsCustom(this.ToDosItemTabViews[value].Id);
                }
            }
        }

        /// <summary>
        /// Search focus and showing the search bar force this to false.
        /// </summary>
        public bool IsDrawerOpened
        {
            get
            {
                return this.isDrawerOpened;
            }

            set
            {
                this.SetProperty(ref this.isDrawerOpened, value);
            }
        }

        /// <summary>
        /// Built once in SetView, and it must exist before TabSelectedIndex is set, because the
        /// setter reads it.
        /// </summary>
        public IList<ToDosItemTabView> ToDosItemTabViews { get; set; }

        /// <summary>
        /// Takes the tab index from the view and routes it through TabSelectedIndex, so the
        /// placeholder and the tab highlight update together.
        /// </summary>
        public IAsyncRelayCommand<int> ChangeSelectedTabCommand { get; }

        #endregion
        /// <summary>
        /// The constructor builds the commands, subscribes to reload messages and then sets up the
        /// tabs and default filters, in that order.
        /// </summary>
        public ToDosViewModel(DocumentService documentService,
                               CaseService caseService,
                               IAuthorizationService authorizationService,
                               IPlatformService platformService,
                               TaskService taskService,
                               NotificationService notificationService) : base(
                                                                   authorizationService,
                                                                   caseService,
                                                                   taskService,
                                                                   notificationService,
                                                                   platformService)
        {

            this.SetIsDisableAndroidDeviceBackButtonPressed(false);
            this.documentService = documentService;
            this.platformService = platformService;
            IsTaskCaseOpenOptionEnable = true;


            this.ChangeSelectedTabCommand = new AsyncRelayCommand<int>(this.ChangeSelectedTabAsync);

            // Show and hide both go through one method with a flag, so opening takes a snapshot of
            // the filters and hiding restores it.
            this.ShowFiltersFollowUpsCommand = new AsyncRelayCommand(async () => await this.SetVisibleFiltersFollowUpsAsync(true));
            this.HiddenFiltersFollowUpsCommand = new AsyncRelayCommand(async () => await this.SetVisibleFiltersFollowUpsAsync(false));
            this.SetFiltersFollowUpsCommand = new AsyncRelayCommand(this.SetFiltersFollowUpsAsync);
            this.RemoveFilterFollowUpCommand = new AsyncRelayCommand<ItemFilter>(this.RemoveFilterFollowUpAsync);
            // Load-more calls leave clear at its default of false, unlike the full reloads, which
            // pass clear: true.
            this.LoadMoreAssignedToMeCommand = new AsyncRelayCommand(async () => { await LoadAssignedToMeAsync(); });
            this.LoadMoreCreatedByMeCommand = new AsyncRelayCommand(async () => { await LoadCreatedByMeAsync(); });
            this.SelectedMenuItemCommand = new AsyncRelayCommand<ActionMenuItem<FollowUpActionType>>(this.ActionSelectedAsync);
            this.HideMenuEditCommand = new AsyncRelayCommand(this.HideMenuEditAsync);
            this.OpenMenuEditCommand = new AsyncRelayCommand<FollowUp>(this.OpenMenuEditAsync);
            this.OpenDeleteFollowUpCommand = new AsyncRelayCommand(this.OpenDeleteFollowUpAsync);
            this.ConfirmDeleteFollowUpCommand = new AsyncRelayCommand(this.ConfirmDeleteUpAsync);
            this.HideDeleteFollowUpCommand = new AsyncRelayCommand(this.HideFollowUpDeleteAsync);
            this.ConfirmCompletedFollowUpCommand = new AsyncRelayCommand(this.ConfirmCompletedAsync);
            this.OpenMenuSetAsCompletedCommand = new AsyncRelayCommand<FollowUp>(this.OpenMenuSetAsCompletedAsync);
            this.GoToPreviewFollowUpByTapCommand = new AsyncRelayCommand<FollowUp>(this.GoToPreviewFollowUpAsync);

            this.ShowFiltersTasksDeadlinesCommand = new AsyncRelayCommand(async () => await this.SetVisibleFiltersTasksDeadlinesAsync(true));
            this.HiddenFiltersTasksDeadlinesCommand = new AsyncRelayCommand(async () => await this.SetVisibleFiltersTasksDeadlinesAsync(false));
            this.SetFiltersTasksDeadlinesCommand = new AsyncRelayCommand(this.SetFiltersTasksDeadlinesAsync);
            this.RemoveFilterTasksDeadlinesCommand = new AsyncRelayCommand<ItemFilter>(this.RemoveFilterTaskAndDeadlinesAsync);

            // Any follow-up change message or saved-tasks message reloads all three lists from
            // scratch. This class sends CaseFollowupDocumentCreatedMessage itself after completing
            // or deleting a follow-up, so its own actions refresh through this path too.
            this.Messenger.Register<CaseFollowupDocumentCreatedMessage>(this, async (r, m) => await this.ExecuteAsync(async () => await this.OnLoadItemsAsync(clear: true)));
            this.Messenger.Register<SaveTasksMessage>(this, async (r, m) => await this.ExecuteAsync(async () => await this.OnLoadItemsAsync(clear: true)));

            this.SetView();
            this.SetDataView();
            this.IsTabBarVisible = true;
        }

        /// <summary>
        /// Closes the drawer and all three follow-up overlays before the base class handles search
        /// focus.
        /// </summary>
        protected override Task OnSearchTextFocusedAsync()
        {

            this.IsDrawerOpened = false;
            this.IsMenuFollowUpOpened = false;
            this.IsMenuCompletedFollowUpOpened = false;
            this.IsDeleteFollowUpOpened = false;
            return base.OnSearchTextFocusedAsync();
        }

        /// <summary>
        /// The overlays are closed only when the bar is being shown. Hiding the bar leaves them as
        /// they are.
        /// </summary>
        protected override Task OnShowSearchBar(bool show)
        {
            if (show)
            {
                this.IsDrawerOpened = false;
                this.IsMenuFollowUpOpened = false;
                this.IsMenuCompletedFollowUpOpened = false;
                this.IsDeleteFollowUpOpened = false;
            }
            return base.OnShowSearchBar(show);
        }

        /// <summary>
        /// This is async void, so the try block shows every exception from loading instead of
        /// letting it escape. The finally block turns IsEnableShell back on whatever happens.
        /// </summary>
        public override async void OnEntered(object parameter)
        {
            try
            {
                base.OnEntered(parameter);

                // The loaded flag is cleared when the search bar is hidden, so entering the screen
                // reloads. With the search bar open and the data already loaded, the method
                // returns early and the current results stay. If nothing was loaded yet, it always
                // reloads.
                if (!this.ShowSearchBar && this.isLoaded)
                {
                    this.isLoaded = false;
                }

                if (this.isLoaded)
                {
                    return;
                }

                await this.ExecuteAsync(async () => await this.OnLoadItemsAsync(clear: true), true);
            }
            catch (Exception ex)
            {
                await this.ShowErrorAsync(ex);
            }
            finally
            {
                this.IsEnableShell = true;
            }
        }

        #region Methods

        /// <summary>
        /// Each tab's Selected flag comes from the current index. At construction the index is 0,
        /// so the tasks tab starts selected.
        /// </summary>
        private void SetView()
        {

            this.ToDosItemTabViews = new List<ToDosItemTabView>
            {
                new ToDosItemTabView(ToDosItemTabView.TodDosViewItemType.TasksAndDeadlines, this.TranslationService.GetString("ToDos.TasksAndDeadlines"), tabSelectedIndex == 0),
                new ToDosItemTabView(ToDosItemTabView.TodDosViewItemType.FollowUps, this.TranslationService.GetString("ToDos.FollowUps"), tabSelectedIndex == 1)
            };
        }
        /// <summary>
        /// The placeholder is set explicitly here. At construction the field is already 0, so
        /// setting TabSelectedIndex to 0 changes nothing and its setter's side effects do not run.
        /// </summary>
        private void SetDataView()
        {
            this.PlaceholderCustomSearch = this.TranslationService.GetString("General.Search.SearchBySubjectDescriptionLocation");
            this.IsDrawerOpened = false;
            this.TabSelectedIndex = 0;
            this.SetFiltersDataView();
        }


        /// <summary>
        /// Default selections are chosen by position: element 0 for follow-up status, task category
        /// and task status, and element 2 for urgency. The matching snapshot fields get the same
        /// values, so closing a panel straight away keeps the defaults. The remove-filter methods
        /// reset to these same positions, so the indexes must stay in step. If a default is not the
        /// All or AllStatuses entry, the filtered flags report true from the start.
        /// </summary>
        private void SetFiltersDataView()
        {
            //Follows
            this.StatusFilters = FilterExtensions.GetFilters<FollowUpStatusFilter>();
            this.SelectedFollowUpStatusFilter = this.StatusFilters.ElementAt(0);
            this.newSelectedFollowUpStatusFilter = this.SelectedFollowUpStatusFilter;

            this.UrgentFilters = FilterExtensions.GetFilters<FollowUpUrgentFilter>();
            this.SelectedFollowUpUrgentFilter = this.UrgentFilters.ElementAt(2);
            this.newSelectedFollowUpUrgentFilter = this.SelectedFollowUpUrgentFilter;

            // Segment 0 is assigned-to-me and segment 1 is created-by-me, matching how
            // SelectedFollowUpFilterSegmentedIndex picks the visible list and its total.
            this.FollowUpFiltersSegmented = new ObservableCollection<SfSegmentItem>
            {
                new SfSegmentItem
                {
                    Text = this.TranslationService.GetString("General.Filter.Cateogry.AssignedToMe"),
                    AutomationId = FollowUpCategoryFilter.AssignedToMe.ToString()
                },
                new SfSegmentItem
                {
                    Text = this.TranslationService.GetString("General.Filter.Cateogry.CreatedByMe"),
                    AutomationId = FollowUpCategoryFilter.CreatedByMe.ToString()
                }
            };

            //Tasks
            this.TaskCategoryFilters = FilterExtensions.GetFilters<TaskCategoryFilter>();
            this.SelectedTaskCategoryFilter = this.TaskCategoryFilters.ElementAt(0);
            this.newSelectedTaskCategoryFilter = this.SelectedTaskCategoryFilter;

            this.TaskStatusFilters = FilterExtensions.GetFilters<StatusFilterTask>();
            this.SelectedTaskStatusFilter = this.TaskStatusFilters.ElementAt(0);
            this.newSelectedTaskStatusFilter = this.SelectedTaskStatusFilter;
        }
        #endregion

        #region Follow
        /// <summary>
        /// -1 is the value used when no further items are to be requested. The loaders set 5 when
        /// the service search returns true, and every filter change resets both fields to -1 before
        /// reloading.
        /// </summary>
        private int remainingItemsAssignedToMeThreshold = -1;
        private int remainingItemsCreatedByMeThreshold = -1;
        /// <summary>
        /// Starts true to match segment 0 being selected.
        /// </summary>
        private bool visibleFollowUpAssignedToMe = true;
        private bool visibleFollowUpCreatedByMe;
        private bool isMenuFollowUpOpened;
        private bool isSearchOpened;
        private string txtSearch;
        /// <summary>
        /// The follow-up that the open menu or dialog acts on. After a dialog closes it is reset to
        /// a fresh empty instance rather than null.
        /// </summary>
        private FollowUp followUp = new FollowUp();
        /// <summary>
        /// Rebuilt in place by the two menu builders, which call Clear and then Add.
        /// </summary>
        private ObservableCollection<ActionMenuItem<FollowUpActionType>> menuItems = new ObservableCollection<ActionMenuItem<FollowUpActionType>>();
        private bool followUpsFiltered;
        private bool visibleFilterFollowUps;
        private int selectedFollowUpFilterSegmentedIndex;
        /// <summary>
        /// Each "newSelected" field holds the choice in force when its panel opened, and hiding the
        /// panel copies it back into the matching Selected property.
        /// </summary>
        private ItemFilter<FollowUpStatusFilter> newSelectedFollowUpStatusFilter;
        private ItemFilter<FollowUpStatusFilter> selectedFollowUpStatusFilter;
        private ItemFilter<FollowUpUrgentFilter> newSelectedFollowUpUrgentFilter;
        private ItemFilter<FollowUpUrgentFilter> selectedFollowUpUrgentFilter;
        private bool isDeleteFollowUpOpened;
        private bool isMenuCompletedFollowUpOpened;
        private bool isVibleEntrypointSearchTasksAndDeadlines;

        public int SelectedFollowUpFilterSegmentedIndex
        {
            get
            {
                return this.selectedFollowUpFilterSegmentedIndex;
            }

            set
            {
                // A real change shows one list, hides the other and copies that list's total.
                // Switching to 1, for example, shows created-by-me and sets FollowUpTotalCount to
                // CreatedByMeTotalCount.
                if (this.SetProperty(ref this.selectedFollowUpFilterSegmentedIndex, value))
                {
                    VisibleFollowUpAssignedToMe = this.selectedFollowUpFilterSegmentedIndex == 0;
                    VisibleFollowUpCreatedByMe = this.selectedFollowUpFilterSegmentedIndex == 1;
                    FollowUpTotalCount = this.selectedFollowUpFilterSegmentedIndex == 0 ? this.AssignedToMeTotalCount : this.CreatedByMeTotalCount;
                }
            }
        }

        public bool VisibleFollowUpAssignedToMe
        {
            get
            {
                return this.visibleFollowUpAssignedToMe;
            }

            set
            {
                this.SetProperty(ref this.visibleFollowUpAssignedToMe, value);
            }
        }

        public ObservableCollection<SfSegmentItem> FollowUpFiltersSegmented { get; set; } = new ObservableCollection<SfSegmentItem>();

        public ObservableCollection<ItemFilter> SelectedFiltersFollowUp { get; } = new ObservableCollection<ItemFilter>();

        /// <summary>
        /// This is the service's own collection, so removing an item here, as ConfirmCompletedAsync
        /// does, changes the service's data.
        /// </summary>
        public ObservableCollection<FollowUp> FollowUpAssignedToMe => this.documentService.FollowsAssignedToMe;

        public IAsyncRelayCommand LoadMoreAssignedToMeCommand { get; }

        /// <summary>
        /// Read from the service each time, so ConfirmCompletedAsync lowers it by decrementing the
        /// service field.
        /// </summary>
        public int AssignedToMeTotalCount => this.documentService.TotalFollowsAssignedToMe;

        public int RemainingItemsAssignedToMeThreshold
        {
            get => this.remainingItemsAssignedToMeThreshold;
            set => this.SetProperty(ref this.remainingItemsAssignedToMeThreshold, value);
        }

        public bool VisibleFollowUpCreatedByMe
        {
            get
            {
                return this.visibleFollowUpCreatedByMe;
            }

            set
            {
                this.SetProperty(ref this.visibleFollowUpCreatedByMe, value);
            }
        }

        /// <summary>
        /// Same pass-through as the assigned list, for follow-ups the user created.
        /// </summary>
        public ObservableCollection<FollowUp> FollowUpCreatedByMe => this.documentService.FollowsCreateByMe;

        public int CreatedByMeTotalCount => this.documentService.TotalFollowsCreateByMe;

        public IAsyncRelayCommand LoadMoreCreatedByMeCommand { get; }

        public int RemainingItemsCreatedByMeThreshold
        {
            get => this.remainingItemsCreatedByMeThreshold;
            set => this.SetProperty(ref this.remainingItemsCreatedByMeThreshold, value);
        }

        public ObservableCollection<ActionMenuItem<FollowUpActionType>> MenuItems
        {
            get
            {
                return this.menuItems;
            }

            set
            {
                this.SetProperty(ref this.menuItems, value);
            }
        }

        public IAsyncRelayCommand<ActionMenuItem<FollowUpActionType>> SelectedMenuItemCommand { get; }

        public bool IsMenuFollowUpOpened
        {
            get
            {
                return this.isMenuFollowUpOpened;
            }

            set
            {
                this.SetProperty(ref this.isMenuFollowUpOpened, value);
            }
        }

        public bool IsSearchOpened
        {
            get
            {
                return this.isSearchOpened;
            }

            set
            {
                this.SetProperty(ref this.isSearchOpened, value);
            }
        }

        /// <summary>
        /// The loaders do not read this; they read SearchText.
        /// </summary>
        public string TextSearch
        {
            get
            {
                return this.txtSearch;
            }

            set
            {
                this.SetProperty(ref this.txtSearch, value);
            }
        }

        /// <summary>
        /// Set only by CheckFiltersFollowUpsIsSet.
        /// </summary>
        public bool FollowUpsFiltered
        {
            get
            {
                return this.followUpsFiltered;
            }

            set
            {
                this.SetProperty(ref this.followUpsFiltered, value);
            }
        }

        public bool VisibleFilterFollowUps
        {
            get
            {
                return this.visibleFilterFollowUps;
            }

            set
            {
                this.SetProperty(ref this.visibleFilterFollowUps, value);
            }
        }

        /// <summary>
        /// The applied status filter. The loaders read its backing field, so a null value throws
        /// there and is reported by the loaders' catch blocks.
        /// </summary>
        public ItemFilter<FollowUpStatusFilter> SelectedFollowUpStatusFilter
        {
            get
            {
                return this.selectedFollowUpStatusFilter;
            }

            set
            {
                this.SetProperty(ref this.selectedFollowUpStatusFilter, value);
            }
        }

        public ItemFilter<FollowUpUrgentFilter> SelectedFollowUpUrgentFilter
        {
            get
            {
                return this.selectedFollowUpUrgentFilter;
            }

            set
            {
                this.SetProperty(ref this.selectedFollowUpUrgentFilter, value);
            }
        }

        public IEnumerable<ItemFilter<FollowUpStatusFilter>> StatusFilters { get; set; }

        public IEnumerable<ItemFilter<FollowUpUrgentFilter>> UrgentFilters { get; set; }

        public IAsyncRelayCommand ShowFiltersFollowUpsCommand { get; }

        public IAsyncRelayCommand HiddenFiltersFollowUpsCommand { get; }

        public IAsyncRelayCommand SetFiltersFollowUpsCommand { get; }

        public IAsyncRelayCommand SelectionChangedCommand { get; set; }

        public IAsyncRelayCommand<ItemFilter> RemoveFilterFollowUpCommand { get; }

        public FollowUp FollowUp
        {
            get
            {
                return this.followUp;
            }

            set
            {
                this.SetProperty(ref this.followUp, value);
            }
        }
        public bool IsDeleteFollowUpOpened
        {
            get
            {
                return this.isDeleteFollowUpOpened;
            }

            set
            {
                this.SetProperty(ref this.isDeleteFollowUpOpened, value);
            }
        }

        public IAsyncRelayCommand HideMenuEditCommand { get; }

        public IAsyncRelayCommand<FollowUp> OpenMenuEditCommand { get; }

        public IAsyncRelayCommand<FollowUp> OpenMenuSetAsCompletedCommand { get; }

        public IAsyncRelayCommand<FollowUp> GoToPreviewFollowUpByTapCommand { get; }

        public IAsyncRelayCommand OpenDeleteFollowUpCommand { get; }

        public IAsyncRelayCommand DismissFollowUpCommand { get; }

        public IAsyncRelayCommand ConfirmDeleteFollowUpCommand { get; }

        public IAsyncRelayCommand HideDeleteFollowUpCommand { get; }

        public bool IsMenuCompletedFollowUpOpened
        {
            get
            {
                return this.isMenuCompletedFollowUpOpened;
            }

            set
            {
                this.SetProperty(ref this.isMenuCompletedFollowUpOpened, value);
            }
        }

        public IAsyncRelayCommand ConfirmCompletedFollowUpCommand { get; }

        private void CheckFiltersFollowUpsIsSet()
        {
            // A null selection counts as filtered, because null compared with All is unequal. With
            // urgency All and status AllStatuses, the result is false.
            this.FollowUpsFiltered = this.SelectedFollowUpUrgentFilter?.Value != FollowUpUrgentFilter.All
                || this.SelectedFollowUpStatusFilter?.Value != FollowUpStatusFilter.AllStatuses;
        }

        /// <summary>
        /// Applies the choices made in the panel: it updates the flag, resets both thresholds,
        /// rebuilds the chips, closes the panel and reloads.
        /// </summary>
        private async Task SetFiltersFollowUpsAsync()
        {
            this.CheckFiltersFollowUpsIsSet();
            this.RemainingItemsAssignedToMeThreshold = -1;
            this.RemainingItemsCreatedByMeThreshold = -1;

            // The chips are rebuilt from scratch, urgency first and then status, and only for
            // values other than the "all" entries.
            this.SelectedFiltersFollowUp.Clear();
            if (this.SelectedFollowUpUrgentFilter.Value != FollowUpUrgentFilter.All)
                this.SelectedFiltersFollowUp.Add(this.SelectedFollowUpUrgentFilter);
            if (this.SelectedFollowUpStatusFilter.Value != FollowUpStatusFilter.AllStatuses)
                this.SelectedFiltersFollowUp.Add(this.SelectedFollowUpStatusFilter);

            // The panel is closed directly rather than through
            // SetVisibleFiltersFollowUpsAsync(false), so the new choices stay applied instead of
            // being replaced by the snapshot.
            this.VisibleFilterFollowUps = false;
            this.IsTabBarVisible = true;
            // OnLoadItemsAsync reloads the tasks list too, not only the two follow-up lists.
            await this.ExecuteAsync(async () => await this.OnLoadItemsAsync(clear: true), true);
        }

        /// <summary>
        /// The chip's runtime type decides which selection goes back to its default position. Both
        /// follow-up lists are then reloaded from scratch, along with the tasks list.
        /// </summary>
        private async Task RemoveFilterFollowUpAsync(ItemFilter filter)
        {
            this.RemainingItemsAssignedToMeThreshold = -1;
            this.RemainingItemsCreatedByMeThreshold = -1;
            this.SelectedFiltersFollowUp.Remove(filter);
            if (filter is ItemFilter<FollowUpUrgentFilter>)
            {
                this.SelectedFollowUpUrgentFilter = this.UrgentFilters.ElementAt(2);
            }
            if (filter is ItemFilter<FollowUpStatusFilter>)
            {
                this.SelectedFollowUpStatusFilter = this.StatusFilters.ElementAt(0);
            }
            this.CheckFiltersFollowUpsIsSet();
            await this.ExecuteAsync(async () => await this.OnLoadItemsAsync(clear: true), true);
        }

        /// <summary>
        /// Opening stores the current choices, skipping any that are null so an earlier snapshot is
        /// kept. Closing copies the snapshot back, which drops picks that were never applied. The
        /// tab bar is hidden while the panel is open.
        /// </summary>
        private Task SetVisibleFiltersFollowUpsAsync(bool isVisible)
        {
            this.VisibleFilterFollowUps = isVisible;
            this.IsTabBarVisible = !isVisible;
            if (isVisible)
            {
                if (this.SelectedFollowUpUrgentFilter != null)
                {
                    this.newSelectedFollowUpUrgentFilter = this.SelectedFollowUpUrgentFilter;
                }
                if (this.SelectedFollowUpStatusFilter != null)
                {
                    this.newSelectedFollowUpStatusFilter = this.SelectedFollowUpStatusFilter;
                }
            }
            else
            {
                this.SelectedFollowUpUrgentFilter = this.newSelectedFollowUpUrgentFilter;
                this.SelectedFollowUpStatusFilter = this.newSelectedFollowUpStatusFilter;
            }
            return Task.CompletedTask;
        }

        public ObservableCollection<FollowUp> FollowUps { get; } = new ObservableCollection<FollowUp>();
        #endregion

        /// <summary>
        /// Marks exactly the tab whose Id matches as selected and every other tab as not selected.
        /// </summary>
        private Task ChangeAppareanceTabsCustom( ToDosItemTabView.TodDosViewItemType todosItemTabViewId)
        {
            ToDosItemTabViews.ForEach(t => t.Selected = t.Id == todosItemTabViewId);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Goes through TabSelectedIndex rather than the field, so the setter's placeholder and
        /// highlight updates run.
        /// </summary>
        private Task ChangeSelectedTabAsync(int tabIndex)
        {
            this.TabSelectedIndex = tabIndex;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Searches with the applied status and urgency filters and the current SearchText. A true
        /// result sets the threshold to 5, anything else to -1. The shared total changes only while
        /// segment 0 is showing. Errors are shown here and not rethrown, so one failing list does
        /// not fault the Task.WhenAll in OnLoadItemsAsync.
        /// </summary>
        private async Task LoadAssignedToMeAsync(bool clear = false)
        {
            try
            {
                if (await documentService.SearchFollowUpsAssignedToMeAsync(
                    this.selectedFollowUpStatusFilter.Value,
                    this.selectedFollowUpUrgentFilter.Value,
                    FollowUpCategoryFilter.AssignedToMe,
                    fullTextFilter: SearchText,
                    clear: clear))
                {
                    this.RemainingItemsAssignedToMeThreshold = 5;
                }
                else
                {
                    this.RemainingItemsAssignedToMeThreshold = -1;
                }

                if (this.selectedFollowUpFilterSegmentedIndex == 0)
                {
                    this.FollowUpTotalCount = this.AssignedToMeTotalCount;
                }

                this.CheckFiltersFollowUpsIsSet();
            }
            catch (Exception ex)
            {
                await this.ShowErrorAsync(ex);
            }

        }

        /// <summary>
        /// The same steps as LoadAssignedToMeAsync for the created-by-me list. The shared total is
        /// copied only while segment 1 is showing.
        /// </summary>
        private async Task LoadCreatedByMeAsync(bool clear = false)
        {
            try
            {
                if (await documentService.SearchFollowUpsCreateByMeAsync(this.selectedFollowUpStatusFilter.Value,
                    this.selectedFollowUpUrgentFilter.Value,
                    FollowUpCategoryFilter.CreatedByMe,
                    fullTextFilter: SearchText,
                    clear: clear))
                {
                    this.RemainingItemsCreatedByMeThreshold = 5;
                }
                else
                {
                    this.RemainingItemsCreatedByMeThreshold = -1;
                }

                if (this.selectedFollowUpFilterSegmentedIndex == 1)
                {
                    this.FollowUpTotalCount = this.CreatedByMeTotalCount;
                }

                this.CheckFiltersFollowUpsIsSet();
            }
            catch (Exception ex)
            {
                await this.ShowErrorAsync(ex);
            }

        }

        /// <summary>
        /// Builds a menu with only the set-as-completed action. FollowUp is stored and the menu is
        /// cleared in all cases, but the menu opens only when the EditFollowUp permission is
        /// present.
        /// </summary>
        private Task OpenMenuSetAsCompletedAsync(FollowUp followUp)
        {
            this.FollowUp = followUp;
            this.MenuItems.Clear();

            if (this.authorizationService.Contains($"EditFollowUp"))
            {
                this.MenuItems.Add(new ActionMenuItem<FollowUpActionType>(
                    FollowUpActionType.SetAsCompleted,
                    "ActionMenu_FollowUp_SetAsCompleted",
                    "EditFollowUp",
                    this.TranslationService.GetString("Case.Document.SetAsCompletedFollowUp"),
                    "\uEBA0",
                    "wk-icons.ttf"));
                this.OpenShowMenuEditFollowUp(true);
            }

            return Task.CompletedTask;
        }

        private async Task ActionSelectedAsync(ActionMenuItem<FollowUpActionType> actionMenuItem)
        {
            // Edit and preview pass null, so they act on the FollowUp stored when the menu opened.
            // Action values not listed here do nothing.
            switch (actionMenuItem.Action)
            {
                case FollowUpActionType.SetAsCompleted:
                    this.OpenShowCompletedFollowUp(true);
                    break;
                case FollowUpActionType.Delete:
                    this.OpenShowDeleteFollowUp(true);
                    break;
                case FollowUpActionType.Edit:
                    await this.GoToEditFollowUpAsync(null);
                    break;
                case FollowUpActionType.ShareDocument:
                    await this.ShareDocumentOfFollowUpAsync();
                    break;
                case FollowUpActionType.PreviewDocument:
                    await this.OpenPreviewDocumentOfFollowUpAsync(null);
                    break;
                case FollowUpActionType.OpenCase:
                    await this.OpenCase(this.followUp.Case.Id);
                    break;
            }
        }

        /// <summary>
        /// Closes the menu first. A true result from the authorization check is kept in
        /// IsOpenedNotAuthorized and stops the share. The limit is in megabytes and compared in
        /// bytes: a 10 MB limit is 10,485,760 bytes, so a 12,000,000-byte document gets the
        /// too-large message.
        /// </summary>
        private async Task ShareDocumentOfFollowUpAsync()
        {
            this.OpenShowMenuEditFollowUp(false);
            this.IsOpenedNotAuthorized = await this.authorizationService.CheckAuthorizationAsync(this.followUp.Document.Id, "Document", "View");
            if (this.IsOpenedNotAuthorized)
            {
                return;
            }
            var mobileMaxSizeMBShareFile = base.IdentityService.User.GetMobileMaxSizeMBShareFile();
            if (followUp.Document.Size > mobileMaxSizeMBShareFile * 1024 * 1024)
            {
                string message = string.Format(this.TranslationService.GetString("Case.Document.DocumentTooLargeForShare"), followUp.Document.Title, mobileMaxSizeMBShareFile);
                await base.ShowTranslatedErrorAsync(message, this.TranslationService.GetString("Case.Document.Share"));
            }
            else
            {
                // Share failures are caught inside the loading wrapper and shown with the
                // translated share-error text followed by the exception message.
                await base.ExecuteWithLoadingAsync(async () =>
                {
                    try
                    {
                        await caseService.ShareDocumentAsync(followUp.Document);
                    }
                    catch (Exception ex)
                    {
                        string messageFriendly = this.TranslationService.GetString("Case.Document.ShareError") + ": " + ex.Message;
                        await this.ShowErrorAsync(messageFriendly, ex);
                    }
                });
            }

        }

        /// <summary>
        /// Uses the argument when given, otherwise the stored FollowUp. The document must pass both
        /// the View and the CopyDocTo checks, fit the preview size limit, and report preview as
        /// available. Each failure path ends with no preview opened.
        /// </summary>
        private async Task OpenPreviewDocumentOfFollowUpAsync(FollowUp followUpDocument = null)
        {
            await base.ExecuteWithLoadingAsync(async () =>
            {
                try
                {
                    this.OpenShowMenuEditFollowUp(false);
                    var followUpPreview = followUpDocument ?? this.followUp;
                    this.IsOpenedNotAuthorized = await this.authorizationService.CheckAuthorizationAsync(followUpPreview.Document.Id, "Document", "View");
                    if (this.IsOpenedNotAuthorized)
                    {
                        return;
                    }
                    this.IsOpenedNotAuthorized = await this.authorizationService.CheckAuthorizationAsync(followUpPreview.Document.Id, "Document", "CopyDocTo");
                    if (this.IsOpenedNotAuthorized)
                    {
                        return;
                    }
                    var mobileMaxSizeMBPreviewFile = this.IdentityService.User.GetMobileMaxSizeMBPreviewFile();
                    if (followUpPreview.Document.Size > mobileMaxSizeMBPreviewFile * 1024 * 1024)
                    {
                        string message = string.Format(TranslationService.GetString("Case.Document.DocumentTooLargeForPreview"), followUpPreview.Document.Title, mobileMaxSizeMBPreviewFile);
                        await base.ShowTranslatedErrorAsync(message, this.TranslationService.GetString("Case.Document.Preview"));
                    }
                    else
                    {
                        var document = followUpPreview.Document;
                        if (!document.IsPreviewAvailable)
                        {
                            string messageFriendly = string.Format(this.TranslationService.GetString("Case.Document.DocumentUnavailableForPreview"), document.Title, document.Extension);
                            await base.ShowTranslatedErrorAsync(messageFriendly, this.TranslationService.GetString("Case.Document.Preview"));
                        }
                        else
                        {
                            try
                            {
                                // A second loading wrapper runs inside the outer one, around
                                // saving the preview and opening it.
                                await base.ExecuteWithLoadingAsync(async () =>
                                {
                                    var pdfFilePath = await caseService.SavePreviewAsync(followUpPreview.Document);
                                    // On iOS the saved PDF opens in the in-app PdfViewer page.
                                    // Other platforms hand the file path to the platform service.
                                    if (Device.RuntimePlatform == "iOS")
                                    {
                                        await base.NavigationService.NavigateToAsync("PdfViewer", pdfFilePath);
                                    }
                                    else
                                    {
                                        await platformService.OpenPdfAsync(pdfFilePath);
                                    }
                                });
                            }
                            catch (Exception ex)
                            {
                                IsSpinnerVisible = false;
                                await this.ShowErrorAsync(ex);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    await this.ShowErrorAsync(ex);
                }
            });

        }

        /// <summary>
        /// Asks the service to complete the stored follow-up. On failure the dialog stays open and
        /// a translated error is shown.
        /// </summary>
        private async Task ConfirmCompletedAsync()
        {
            await base.ExecuteWithLoadingAsync(async () =>
            {
                try
                {
                    var result = await documentService.SetFollowUpAsCompletedAsync(this.FollowUp.Id);
                    if (result.Success)
                    {
                        this.OpenShowCompletedFollowUp(false);

                        // The same follow-up may appear in both lists, so each list is checked and
                        // its copy marked Closed.
                        var followUpItemAssignedToMe = this.FollowUpAssignedToMe.FirstOrDefault(x => x.Id == this.FollowUp.Id);
                        if (followUpItemAssignedToMe != null)
                        {
                            followUpItemAssignedToMe.Status = FollowUpStatus.Closed;
                            // The item is removed and the service total lowered only when the
                            // status filter is AllStatuses. Under any other status filter the item
                            // stays and shows the Closed status.
                            if (this.SelectedFollowUpStatusFilter.Value == FollowUpStatusFilter.AllStatuses)
                            {
                                this.FollowUpAssignedToMe.Remove(followUpItemAssignedToMe);
                                this.documentService.TotalFollowsAssignedToMe--;
                            }
                        }

                        var followUpCreatedByMe = this.FollowUpCreatedByMe.FirstOrDefault(x => x.Id == this.FollowUp.Id);
                        if (followUpCreatedByMe != null)
                        {
                            followUpCreatedByMe.Status = FollowUpStatus.Closed;
                            if (this.SelectedFollowUpStatusFilter.Value == FollowUpStatusFilter.AllStatuses)
                            {
                                this.FollowUpCreatedByMe.Remove(followUpCreatedByMe);
                                this.documentService.TotalFollowsCreateByMe--;
                            }
                        }

                        // Recomputes the total for the visible segment from the service totals,
                        // which may just have been decremented.
                        this.FollowUpTotalCount = this.selectedFollowUpFilterSegmentedIndex == 0 ? AssignedToMeTotalCount : CreatedByMeTotalCount;
                        // The change notification is raised even when the value is unchanged;
                        // SetProperty on its own raises it only when the value differs.
                        this.OnPropertyChanged(nameof(FollowUpTotalCount));
                        this.FollowUp = new FollowUp();
                        // Sending this message triggers the full reload registered in the
                        // constructor.
                        this.Messenger.Send(new CaseFollowupDocumentCreatedMessage(null));
                    }
                    else
                    {
                        await base.ShowTranslatedErrorAsync("Case.Overview.DetailErrorCompletedFollowUp", "Case.Overview.TitleErrorCompletedFollowUp");
                    }
                }
                catch (Exception ex)
                {
                    await base.ShowTranslatedErrorAsync(ex, "Case.Overview.Exception");
                }

            });
        }

        /// <summary>
        /// The completion dialog and the tab bar are shown in opposition: one is visible only while
        /// the other is hidden.
        /// </summary>
        private void OpenShowCompletedFollowUp(bool isVisible)
        {
            this.IsMenuCompletedFollowUpOpened = isVisible;
            this.IsTabBarVisible = !isVisible;
        }

        /// <summary>
        /// Menu entries are added in a fixed order: preview, share, open case, then the edit group.
        /// Preview and share need both a permission and the document's matching flag, and a null
        /// document counts as unavailable. The menu opens only if at least one entry was added.
        /// </summary>
        private async Task OpenMenuEditAsync(FollowUp followUp)
        {
            await base.ExecuteWithLoadingAsync(async () =>
            {
                try
                {
                    this.FollowUp = followUp;
                    this.MenuItems.Clear();
                    if (this.authorizationService.Contains($"DocumentPreview"))
                    {
                        if (followUp.Document?.IsPreviewAvailable ?? false)
                        {
                            this.MenuItems.Add(new ActionMenuItem<FollowUpActionType>(
                                FollowUpActionType.PreviewDocument,
                                "ActionMenu_Document_Preview",
                                "DocumentPreview",
                                this.TranslationService.GetString("Case.Document.PreviewDocument"),
                                "\uEAB0",
                                "wk-icons.ttf"));
                        }
                    }
                    if (this.authorizationService.Contains($"DocumentShare"))
                    {
                        if (followUp.Document?.IsShareAvailable ?? false)
                        {
                            this.MenuItems.Add(new ActionMenuItem<FollowUpActionType>(
                                FollowUpActionType.ShareDocument,
                                "ActionMenu_Document_Share",
                                "DocumentShare",
                                this.TranslationService.GetString("Case.Document.ShareDocument"),
                                "\uEB83",
                                "wk-icons.ttf"));
                        }
                    }

                    if (await this.IsAuthorizedToOpenCase(followUp.Case?.Id))
                    {
                        MenuItems.Add(new ActionMenuItem<FollowUpActionType>(
                           FollowUpActionType.OpenCase,
                           "ActionMenu_FollowUp_OpenCase",
                           "",
                           this.TranslationService.GetString("Case.Tasks.OpenCase"),
                           "\uEBBC",
                           "wk-icons.ttf"));
                    }

                    if (this.authorizationService.Contains($"EditFollowUp"))
                    {
                        // The item built with only a flag goes in only when earlier entries exist.
                        // For example, a user who has only EditFollowUp, on a follow-up with no
                        // document and no case access, gets three entries and no flag item.
                        if (this.MenuItems.Count > 0)
                        {
                            this.MenuItems.Add(new ActionMenuItem<FollowUpActionType>(true));
                        }

                        // Set-as-completed and Edit receive whether the follow-up is not Closed as
                        // their last argument. Delete is built without that argument.
                        this.MenuItems.Add(new ActionMenuItem<FollowUpActionType>(
                            FollowUpActionType.SetAsCompleted,
                            "ActionMenu_FollowUp_SetAsCompleted",
                            "EditFollowUp",
                            this.TranslationService.GetString("Case.Document.SetAsCompletedFollowUp"),
                            "\uEBA0",
                            "wk-icons.ttf", followUp.Status != FollowUpStatus.Closed));

                        this.MenuItems.Add(new ActionMenuItem<FollowUpActionType>(
                            FollowUpActionType.Edit,
                            "ActionMenu_FollowUp_Edit",
                            "EditFollowUp",
                            this.TranslationService.GetString("Case.Document.EditFollowUp"),
                            "\uEB56",
                           "wk-icons.ttf", followUp.Status != FollowUpStatus.Closed));

                        this.MenuItems.Add(new ActionMenuItem<FollowUpActionType>(
                            FollowUpActionType.Delete,
                            "ActionMenu_FollowUp_Delete",
                            "EditFollowUp",
                            this.TranslationService.GetString("Case.Document.DeleteFollowUp"),
                            "",
                            "wk-icons.ttf"));
                    }
                    this.OpenShowMenuEditFollowUp(this.MenuItems.Count > 0);
                }
                catch (Exception ex)
                {
                    await this.ShowErrorAsync(ex);
                }

            });

        }

        /// <summary>
        /// Clears the stored follow-up as well as closing the menu.
        /// </summary>
        private Task HideMenuEditAsync()
        {
            this.FollowUp = new FollowUp();
            this.OpenShowMenuEditFollowUp(false);
            return Task.CompletedTask;
        }

        /// <summary>
        /// The tab bar is hidden exactly while the action menu is open.
        /// </summary>
        private void OpenShowMenuEditFollowUp(bool isVisible)
        {
            this.IsMenuFollowUpOpened = isVisible;
            this.IsTabBarVisible = !isVisible;
        }

        /// <summary>
        /// With an argument, editing requires the EditFollowUp permission and a status other than
        /// Closed. The menu path passes null and skips those two checks, using the stored FollowUp
        /// instead. Both paths still require View access on an attached document before navigating.
        /// </summary>
        private async Task GoToEditFollowUpAsync(FollowUp followUp = null)
        {
            this.OpenShowMenuEditFollowUp(false);
            if (followUp != null)
            {
                if (this.authorizationService.Contains($"EditFollowUp") && followUp.Status != FollowUpStatus.Closed)
                {
                    if (followUp.Document != null)
                    {
                        this.IsOpenedNotAuthorized = await this.authorizationService.CheckAuthorizationAsync(followUp.Document.Id, "Document", "View");
                        if (this.IsOpenedNotAuthorized)
                        {
                            return;
                        }
                    }

                    await this.NavigationService.NavigateToAsync("NewFollowUp", new FollowUpNavigationParameter(followUp, false));
                }
            }
            else
            {
                if (this.FollowUp.Document != null)
                {
                    this.IsOpenedNotAuthorized = await this.authorizationService.CheckAuthorizationAsync(this.FollowUp.Document.Id, "Document", "View");
                    if (this.IsOpenedNotAuthorized)
                    {
                        return;
                    }
                }
                await this.NavigationService.NavigateToAsync("NewFollowUp", new FollowUpNavigationParameter(this.FollowUp, false));
            }
        }

        /// <summary>
        /// Tap entry point that previews the tapped follow-up rather than the stored one.
        /// </summary>
        private async Task GoToPreviewFollowUpAsync(FollowUp followUp = null)
        {
            await this.OpenPreviewDocumentOfFollowUpAsync(followUp);
        }

        /// <summary>
        /// Replaces the menu with the delete dialog and keeps FollowUp, because
        /// ConfirmDeleteUpAsync reads its Id.
        /// </summary>
        private Task OpenDeleteFollowUpAsync()
        {
            this.OpenShowMenuEditFollowUp(false);
            this.OpenShowDeleteFollowUp(true);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Closes all three follow-up overlays at once and clears the stored follow-up.
        /// </summary>
        private Task HideFollowUpDeleteAsync()
        {
            this.FollowUp = new FollowUp();
            this.OpenShowDeleteFollowUp(false);
            this.OpenShowMenuEditFollowUp(false);
            this.OpenShowCompletedFollowUp(false);
            return Task.CompletedTask;
        }

        private void OpenShowDeleteFollowUp(bool isVisible)
        {
            this.IsDeleteFollowUpOpened = isVisible;
            this.IsTabBarVisible = !isVisible;
        }

        /// <summary>
        /// No item is removed locally. On success the message sent below triggers the full reload
        /// that refreshes the lists and totals. On failure the dialog stays open.
        /// </summary>
        private async Task ConfirmDeleteUpAsync()
        {
            await base.ExecuteWithLoadingAsync(async () =>
            {
                try
                {
                    var result = await documentService.DeleteFollowUpAsync(this.FollowUp.Id);
                    if (result.Success)
                    {
                        this.OpenShowDeleteFollowUp(false);
                        this.Messenger.Send(new CaseFollowupDocumentCreatedMessage(null));
                    }
                    else
                    {
                        await base.ShowTranslatedErrorAsync("Case.Overview.DetailErrorDeleteFollowUp", "Case.Overview.TitleErrorDeleteFollowUp");
                    }
                }
                catch (Exception ex)
                {
                    await base.ShowTranslatedErrorAsync(ex, "Case.Overview.Exception");
                }
            });
        }


        /// <summary>
        /// Tapping an item in the list does nothing through this hook. Follow-up taps use their own
        /// commands.
        /// </summary>
        protected override Task OnSelectedItemAsync(object obj) => Task.CompletedTask;
        #region Tasks and Deadlines


        private int followUpTotalCount;

        /// <summary>
        /// Total for whichever follow-up segment is visible. It is set by the segment setter, the
        /// two loaders and ConfirmCompletedAsync.
        /// </summary>
        public int FollowUpTotalCount
        {
            get
            {
                return this.followUpTotalCount;
            }

            set
            {
                this.SetProperty(ref this.followUpTotalCount, value);
            }
        }

        /// <summary>
        /// Computed by CheckEntryPointSearchTasksAndDeadlinesIsSet.
        /// </summary>
        public bool IsVibleEntrypointSearchTasksAndDeadlines
        {
            get
            {
                return isVibleEntrypointSearchTasksAndDeadlines;
            }

            set
            {
                this.SetProperty(ref this.isVibleEntrypointSearchTasksAndDeadlines, value);
            }
        }

        private bool tasksDeadlinesFiltered;

        /// <summary>
        /// Pass-through to the case service's collection; ConfirmCompletedTasksAsync removes items
        /// from it directly.
        /// </summary>
        public override ObservableCollection<SearchTask> TasksDeadlines => this.caseService.TasksDeadlinesGeneral;

        /// <summary>
        /// Total count of tasks and deadlines.
        /// </summary>
        public override int TasksDeadlinesTotalCount => this.caseService.TasksDeadlinesGeneralTotalCount;

        public bool TasksDeadlinesFiltered
        {
            get
            {
                return this.tasksDeadlinesFiltered;
            }

            set
            {
                this.SetProperty(ref this.tasksDeadlinesFiltered, value);
            }
        }

        private bool visibleFilterTasksDeadlines;

        private ItemFilter<TaskCategoryFilter> newSelectedTaskCategoryFilter;

        private ItemFilter<TaskCategoryFilter> selectedTaskCategoryFilter;

        private ItemFilter<StatusFilterTask> newSelectedTaskStatusFilter;

        private ItemFilter<StatusFilterTask> selectedTaskStatusFilter;

        public bool VisibleFilterTasksDeadlines
        {
            get
            {
                return this.visibleFilterTasksDeadlines;
            }

            set
            {
                this.SetProperty(ref this.visibleFilterTasksDeadlines, value);
            }
        }

        /// <summary>
        /// Gets or sets the selected case task category filter.
        /// </summary>
        public ItemFilter<TaskCategoryFilter> SelectedTaskCategoryFilter
        {
            get
            {
                return this.selectedTaskCategoryFilter;
            }

            set
            {
                this.SetProperty(ref this.selectedTaskCategoryFilter, value);
            }
        }

        /// <summary>
        /// Gets or sets the selected case task status filter.
        /// </summary>
        public ItemFilter<StatusFilterTask> SelectedTaskStatusFilter
        {
            get
            {
                return this.selectedTaskStatusFilter;
            }

            set
            {
                this.SetProperty(ref this.selectedTaskStatusFilter, value);
            }
        }

        /// <summary>
        /// Gets the case task status filter values.
        /// </summary>
        public IEnumerable<ItemFilter<StatusFilterTask>> TaskStatusFilters { get; set; }

        public IEnumerable<ItemFilter<TaskCategoryFilter>> TaskCategoryFilters { get; set; }

        /// <summary>
        /// Chips for the applied task filters, rebuilt by SetFiltersTasksDeadlinesAsync and trimmed
        /// by RemoveFilterTaskAndDeadlinesAsync.
        /// </summary>
        public ObservableCollection<ItemFilter> SelectedFiltersTasksDeadlines { get; set; } = new ObservableCollection<ItemFilter>();
        /// <summary>
        /// Gets the show filters case task command.
        /// </summary>
        public IAsyncRelayCommand ShowFiltersTasksDeadlinesCommand { get; }

        /// <summary>
        /// Gets the hidden filters case task command.
        /// </summary>
        public IAsyncRelayCommand HiddenFiltersTasksDeadlinesCommand { get; }

        /// <summary>
        /// Gets the set filters case task command.
        /// </summary>
        public IAsyncRelayCommand SetFiltersTasksDeadlinesCommand { get; }

        /// <summary>
        /// Gets the remove filter case task command.
        /// </summary>
        public IAsyncRelayCommand<ItemFilter> RemoveFilterTasksDeadlinesCommand { get; }

        private void CheckFilterTasksAndDeadlinesIsSet()
        {
            // As with follow-ups, a null selection counts as filtered. The entry-point flag is
            // recomputed every time this runs.
            this.TasksDeadlinesFiltered = this.SelectedTaskStatusFilter?.Value != StatusFilterTask.All
            || this.SelectedTaskCategoryFilter?.Value != TaskCategoryFilter.All;
            CheckEntryPointSearchTasksAndDeadlinesIsSet();
        }
        private void CheckEntryPointSearchTasksAndDeadlinesIsSet()
        {
            // False only when non-blank search text returns no tasks. For example, with the search
            // text "x" and a total of 0 the flag is false, while blank text keeps it true even
            // with 0 results.
            this.IsVibleEntrypointSearchTasksAndDeadlines = this.TasksDeadlinesTotalCount != 0 || string.IsNullOrWhiteSpace(this.SearchText);
        }



        /// <summary>
        /// Unlike the follow-up path, only the tasks list is reloaded here, and the tab bar is left
        /// as it is. The panel is closed directly, so the new choices are not replaced by the
        /// snapshot.
        /// </summary>
        private async Task SetFiltersTasksDeadlinesAsync()
        {
            CheckFilterTasksAndDeadlinesIsSet();
            this.RemainingItemsTasksDeadlinesThreshold = -1;
            this.SelectedFiltersTasksDeadlines.Clear();

            if (this.SelectedTaskCategoryFilter.Value != TaskCategoryFilter.All)
                this.SelectedFiltersTasksDeadlines.Add(this.SelectedTaskCategoryFilter);
            if (this.SelectedTaskStatusFilter.Value != StatusFilterTask.All)
                this.SelectedFiltersTasksDeadlines.Add(this.SelectedTaskStatusFilter);

            this.VisibleFilterTasksDeadlines = false;

            await this.LoadTasksDeadlinesAsync(clear: true);
        }

        /// <summary>
        /// Works like the follow-up panel, but without null checks and without changing the tab
        /// bar.
        /// </summary>
        private Task SetVisibleFiltersTasksDeadlinesAsync(bool isVisible)
        {
            this.VisibleFilterTasksDeadlines = isVisible;

            if (isVisible)
            {
                this.newSelectedTaskStatusFilter = this.SelectedTaskStatusFilter;
                this.newSelectedTaskCategoryFilter = this.SelectedTaskCategoryFilter;
            }
            else
            {
                this.SelectedTaskStatusFilter = this.newSelectedTaskStatusFilter;
                this.SelectedTaskCategoryFilter = this.newSelectedTaskCategoryFilter;
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Resets the matching selection to element 0 of its list, then reloads only the tasks list
        /// from scratch.
        /// </summary>
        private async Task RemoveFilterTaskAndDeadlinesAsync(ItemFilter filter)
        {
            this.RemainingItemsTasksDeadlinesThreshold = -1;
            this.SelectedFiltersTasksDeadlines.Remove(filter);
            if (filter is ItemFilter<TaskCategoryFilter>)
            {
                this.SelectedTaskCategoryFilter = this.TaskCategoryFilters.ElementAt(0);
            }
            if (filter is ItemFilter<StatusFilterTask>)
            {
                this.SelectedTaskStatusFilter = this.TaskStatusFilters.ElementAt(0);
            }
            CheckFilterTasksAndDeadlinesIsSet();
            await LoadTasksDeadlinesAsync(clear: true);
        }

        protected override async Task LoadTasksDeadlinesAsync(bool clear = false, CancellationToken cancellationToken = default)
        {
            try
            {
                // The busy flag is raised only for full reloads, not for load-more, but the
                // finally block always clears it.
                if (clear)
                {
                    this.IsBusyTasksDeadlines = true;
                }

                // The whole filter objects are passed rather than their values. The owner id is
                // read null-safely from the current user.
                if (await this.caseService.SearchTasksDeadlinesGeneralAsync(
                    ownerId: this.IdentityService?.User?.IdentityId,
                    filterCategoryTask: this.SelectedTaskCategoryFilter,
                    filterStatusTask: this.SelectedTaskStatusFilter,
                    searchText: this.SearchText,
                    clear: clear))
                {
                    this.RemainingItemsTasksDeadlinesThreshold = 5;
                }
                else
                {
                    this.RemainingItemsTasksDeadlinesThreshold = -1;
                }
                // The total is a computed pass-through, so its change has to be announced by hand
                // after each search.
                this.OnPropertyChanged(nameof(this.TasksDeadlinesTotalCount));
                CheckFilterTasksAndDeadlinesIsSet();
                // Waits 100 ms before the finally block clears the busy flag.
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                await base.ShowErrorAsync(ex);
            }
            finally
            {
                this.IsBusyTasksDeadlines = false;
            }
        }
        #endregion

        /// <summary>
        /// All three searches start together and read the same SearchText and applied filters. Each
        /// one catches its own errors, so this await completes even if one search fails.
        /// </summary>
        protected override async Task OnLoadItemsAsync(bool clear = false, CancellationToken cancellationToken = default)
        {
            await Task.WhenAll(
                this.LoadAssignedToMeAsync(clear),
                this.LoadCreatedByMeAsync(clear),
                this.LoadTasksDeadlinesAsync(clear));
        }

        /// <summary>
        /// Carries the current search text over to the global search page.
        /// </summary>
        protected override async Task OnOpenGlobalSearchAsync()
        {
            await base.NavigationService.NavigateToAsync("GlobalSearch", new GlobalSearchNavigationParameters(this.SearchText));
        }

        public override async Task ConfirmCompletedTasksAsync()
        {
            // The base class completes the task first, so the check below sees the task's updated
            // status.
            await base.ConfirmCompletedTasksAsync();

            // A completed task is removed from the list only when the status filter is To-do, which
            // leaves completed tasks out, and the service total is lowered to match. Under any other
            // status filter the item stays and its status change alone is shown.
            if (this.OpenedTask != null && this.OpenedTask.Status == TaskStatusState.Completed && SelectedTaskStatusFilter.Value == StatusFilterTask.ToDo)
            {
                this.TasksDeadlines.Remove(this.OpenedTask as SearchTask);
                this.caseService.TasksDeadlinesGeneralTotalCount--;
                // The service total was changed directly, so the computed property needs a manual
                // change notice.
                this.OnPropertyChanged(nameof(this.TasksDeadlinesTotalCount));
            }
        }
    }
}
