/*
 * Backs search screens that list tasks and deadlines. On top of the menu-search base it adds
 * per-item action menus, confirmation overlays and navigation. Derived classes supply the list,
 * its total count and the loader. The commands here build a menu from the user's permissions and
 * route the chosen action to the edit form, the case overview, or one of two confirmation flags.
 * OpenedTask is the shared state: it is set when a menu or navigation starts, and the confirm
 * commands later complete or delete that task. Opening a menu or confirmation hides the tab bar,
 * and closing it shows the tab bar again.
 */
using Microsoft.Toolkit.Mvvm.Input;
using Microsoft.Toolkit.Mvvm.Messaging;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Legal.Mobile.Messaging;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Models.Calendar;
using TelroVo.Legal.Mobile.Models.NavigationParameters;
using TelroVo.Legal.Mobile.Services;

namespace TelroVo.Legal.Mobile.ViewModels
{
    /// <summary>
    /// The T parameter lets derived screens hold a more specific Appointment type in
    /// TasksDeadlines, while menus and commands work with plain Appointment values.
    /// </summary>
    public abstract class WKViewModelTasksSearchBase<T> : WKViewModelMenuSearchBase where T : Appointment
    {
        /// <summary>
        /// Used here only for deletion; marking a task completed goes through caseService from the
        /// base class.
        /// </summary>
        protected readonly TaskService taskService;
        /// <summary>
        /// Shows or hides the completion confirmation; HideMenuTasksAsync and
        /// OpenShowSetAsCompletedTasks reset it.
        /// </summary>
        private bool isMenuSetAsCompletedTasksConfirmOpened;
        private bool isMenuDeleteTasksConfirmOpened;
        private bool isBusyTasksDeadlines = false;
        private bool isTasksOpened = false;
        private bool isMenuTasksOpened = false;
        /// <summary>
        /// The task that the menu, edit, overview and confirm actions work on. The confirm commands
        /// read it without a null check, so a task must have been opened first.
        /// </summary>
        private Appointment openedTask;
        /// <summary>
        /// The case handed to TaskForm when adding a task or deadline. It stays in place when
        /// OpenNewMenuAsync receives null.
        /// </summary>
        private Case currentCase;
        private bool isMenuActionOpened = false;
        /// <summary>
        /// The list bound by the search UI. ConfirmCompletedTasksAsync changes item status in place
        /// here instead of reloading.
        /// </summary>
        public abstract ObservableCollection<T> TasksDeadlines { get; }

        public abstract int TasksDeadlinesTotalCount { get; }
        /// <summary>
        /// Starts at -1, and this class changes it only through the property setter.
        /// </summary>
        private int remainingItemsTasksDeadlinesThreshold = -1;

        /// <summary>
        /// Implemented by derived screens; the delete flow passes clear as true to request a reload
        /// from scratch.
        /// </summary>
        protected abstract Task LoadTasksDeadlinesAsync(bool clear = false, CancellationToken cancellationToken = default);

        public bool IsMenuSetAsCompletedTasksConfirmOpened
        {
            get => isMenuSetAsCompletedTasksConfirmOpened;
            set => SetProperty(ref isMenuSetAsCompletedTasksConfirmOpened, value);
        }
        public bool IsMenuDeleteTasksConfirmOpened
        {
            get => isMenuDeleteTasksConfirmOpened;
            set => SetProperty(ref isMenuDeleteTasksConfirmOpened, value);
        }

        /// <summary>
        /// Null unless a derived class overrides it, so the completion flow checks for null before
        /// searching it.
        /// </summary>
        public virtual ObservableCollection<T> RecentTasksDeadlines { get; }

        public bool IsBusyTasksDeadlines
        {
            get => isBusyTasksDeadlines;
            set => SetProperty(ref isBusyTasksDeadlines, value);
        }

        public int RemainingItemsTasksDeadlinesThreshold
        {
            get => remainingItemsTasksDeadlinesThreshold;
            set => SetProperty(ref remainingItemsTasksDeadlinesThreshold, value);
        }
        public bool IsTasksOpened
        {
            get => isTasksOpened;
            set => SetProperty(ref isTasksOpened, value);
        }
        /// <summary>
        /// Gates both the OpenCase menu entry and overview navigation through
        /// IsAuthorizedToOpenCase. It defaults to false, so opening a case is off until something
        /// sets it.
        /// </summary>
        public bool IsTaskCaseOpenOptionEnable { get; set; }
        private ObservableCollection<ActionMenuItem<TasksActionType>> menuItemsTasks = new ObservableCollection<ActionMenuItem<TasksActionType>>();
        public ObservableCollection<ActionMenuItem<TasksActionType>> MenuItemsTasks
        {
            get => menuItemsTasks;
            set => SetProperty(ref menuItemsTasks, value);
        }
        public bool IsMenuTasksOpened
        {
            get => isMenuTasksOpened;
            set => SetProperty(ref isMenuTasksOpened, value);
        }
        public Appointment OpenedTask
        {
            get => openedTask;
            set => SetProperty(ref openedTask, value);
        }
        public Case CurrentCase
        {
            get => currentCase;
            set => SetProperty(ref currentCase, value);
        }
        public IAsyncRelayCommand<Case> OpenNewMenuCommand { get; }
        private ObservableCollection<ActionMenuItem<AddActionType>> menuItemsAction = new ObservableCollection<ActionMenuItem<AddActionType>>();
        public ObservableCollection<ActionMenuItem<AddActionType>> MenuItemsAction
        {
            get => menuItemsAction;
            set => SetProperty(ref menuItemsAction, value);
        }
        public IAsyncRelayCommand<ActionMenuItem<AddActionType>> SelectedMenuItemActionCommand { get; }
        public bool IsMenuActionOpened
        {
            get => isMenuActionOpened;
            set => SetProperty(ref isMenuActionOpened, value);
        }

        public IAsyncRelayCommand LoadTasksDeadlinesCommand { get; }
        public IAsyncRelayCommand HideMenuTasksCommand { get; }
        public IAsyncRelayCommand<Appointment> OpenMenuTasksCommand { get; }
        public IAsyncRelayCommand<Appointment> GoToEditTasksCommand { get; }
        public IAsyncRelayCommand<ActionMenuItem<TasksActionType>> SelectedMenuItemTasksCommand { get; }
        public IAsyncRelayCommand<Appointment> GotoOverviewCommand { get; }
        public IAsyncRelayCommand ConfirmSetAsCompletedTasksCommand { get; }
        public IAsyncRelayCommand ConfirmDeleteTaskCommand { get; }

        public WKViewModelTasksSearchBase(IAuthorizationService authorizationService,
            CaseService caseService,
            TaskService taskService,
            NotificationService notificationService,
            IPlatformService platformService) : base(authorizationService, caseService, notificationService, platformService)
        {
            this.taskService = taskService;
            // Wrapped in a lambda because the command passes no arguments; the loader runs with
            // clear false and no cancellation.
            LoadTasksDeadlinesCommand = new AsyncRelayCommand(async () => await LoadTasksDeadlinesAsync());
            HideMenuTasksCommand = new AsyncRelayCommand(HideMenuTasksAsync);
            OpenMenuTasksCommand = new AsyncRelayCommand<Appointment>(OpenMenuTasksAsync);
            GoToEditTasksCommand = new AsyncRelayCommand<Appointment>(GoToEditTasksAsync);
            SelectedMenuItemTasksCommand = new AsyncRelayCommand<ActionMenuItem<TasksActionType>>(ActionSelectedAsync);
            ConfirmSetAsCompletedTasksCommand = new AsyncRelayCommand(ConfirmCompletedTasksAsync);
            ConfirmDeleteTaskCommand = new AsyncRelayCommand(ConfirmDeleteTaskAsync);
            OpenNewMenuCommand = new AsyncRelayCommand<Case>(OpenNewMenuAsync);
            SelectedMenuItemActionCommand = new AsyncRelayCommand<ActionMenuItem<AddActionType>>(ActionNewItemsSelectedAsync);
            GotoOverviewCommand = new AsyncRelayCommand<Appointment>(GotoOverviewAsync);
        }

        /// <summary>
        /// No-op by default, for screens without a recent list. The delete flow awaits it alongside
        /// the main reload.
        /// </summary>
        public virtual Task LoadRecentTasksDeadlinesAsync(bool clear = true)
        {
            return Task.CompletedTask;
        }

        #region StreamLine Task
        /// <summary>
        /// Each branch first closes the item menu, and HideMenuTasksAsync sets IsTabBarVisible to
        /// true. The confirmation branches must therefore set it back to false afterwards, or the
        /// tab bar would stay visible under the overlay. Edit and OpenCase act on OpenedTask, which
        /// was stored when the menu opened. Any other action value does nothing.
        /// </summary>
        private async Task ActionSelectedAsync(ActionMenuItem<TasksActionType> actionMenuItem)
        {
            await ExecuteWithLoadingAsync(async () =>
            {
                switch (actionMenuItem.Action)
                {
                    case TasksActionType.SetAsCompleted:
                        await HideMenuTasksAsync();
                        IsTabBarVisible = false;
                        IsMenuSetAsCompletedTasksConfirmOpened = true;
                        break;
                    case TasksActionType.Edit:
                        await HideMenuTasksAsync();
                        await GoToEditTasksAsync(OpenedTask);
                        break;
                    case TasksActionType.OpenCase:
                        await HideMenuTasksAsync();
                        await GotoOverviewAsync(OpenedTask);
                        break;
                    case TasksActionType.Delete:
                        await HideMenuTasksAsync();
                        IsTabBarVisible = false;
                        IsMenuDeleteTasksConfirmOpened = true;
                        break;
                }
            });
        }

        /// <summary>
        /// Stores the task even when the user lacks "EditTasksAndDeadlines"; in that case no
        /// navigation happens. TaskForm gets the category, case and id, whereas new items are added
        /// with id 0.
        /// </summary>
        public async Task GoToEditTasksAsync(Appointment objectAppointemnt)
        {
            await ExecuteWithLoadingAsync(async () =>
            {
                OpenedTask = objectAppointemnt;
                bool isEditAuthorized = this.authorizationService.Contains("EditTasksAndDeadlines");
                if (isEditAuthorized)
                {
                    await NavigationService.NavigateToAsync("TaskForm", new TasksNavigationParameters(OpenedTask.TypeCategory, OpenedTask.Case, OpenedTask?.Id));
                }
            });

        }

        /// <summary>
        /// Returns a completed task so it can serve as an async command and be awaited inside the
        /// action switch.
        /// </summary>
        private Task HideMenuTasksAsync()
        {
            IsMenuSetAsCompletedTasksConfirmOpened = IsMenuDeleteTasksConfirmOpened = false;
            IsMenuTasksOpened = false;
            IsTabBarVisible = true;

            return Task.CompletedTask;
        }

        /// <summary>
        /// Rebuilds the menu each time it opens, so Clear keeps entries from the previous item out.
        /// Edit needs the edit right. OpenCase needs IsAuthorizedToOpenCase. SetAsCompleted needs
        /// the edit right and a status other than Completed. Delete needs the delete right. For
        /// example, a user holding only the delete right who opens a completed task sees a single
        /// Delete entry.
        /// </summary>
        private async Task OpenMenuTasksAsync(Appointment appointment)
        {
            await ExecuteWithLoadingAsync(async () =>
            {
                OpenedTask = appointment;
                // Chooses the Deadline or Task variant of the second argument for every menu
                // entry.
                bool isDeadline = OpenedTask?.TypeCategory == WKCalendarCategory.Deadline;

                MenuItemsTasks.Clear();

                bool isEditAuthorized = this.authorizationService.Contains("EditTasksAndDeadlines");
                if (isEditAuthorized)
                {
                    MenuItemsTasks.Add(new ActionMenuItem<TasksActionType>(TasksActionType.Edit, isDeadline ? "ActionMenu_Deadline_Edit" : "ActionMenu_Task_Edit", "EditTasksAndDeadlines", this.TranslationService.GetString("Case.Tasks.Edit"), "\ueb56", "wk-icons.ttf", true, true));
                }

                bool isOpenCaseAutorized = await this.IsAuthorizedToOpenCase(appointment?.Case?.Id);
                if (isOpenCaseAutorized)
                {
                    MenuItemsTasks.Add(new ActionMenuItem<TasksActionType>(TasksActionType.OpenCase, isDeadline ? "ActionMenu_Deadline_OpenCase" : "ActionMenu_Task_OpenCase", "", this.TranslationService.GetString("Case.Tasks.OpenCase"), "\uebbc", "wk-icons.ttf", true, true));
                }

                if (isEditAuthorized && OpenedTask.Status != TaskStatusState.Completed)
                {
                    MenuItemsTasks.Add(new ActionMenuItem<TasksActionType>(TasksActionType.SetAsCompleted, isDeadline ? "ActionMenu_Deadline_SetAsCompleted" : "ActionMenu_Task_SetAsCompleted", "EditTasksAndDeadlines", this.TranslationService.GetString("Case.Tasks.SetAsCompleted"), "\ueba0", "wk-icons.ttf", true, true));
                }

                bool isDeleteAuthorized = this.authorizationService.Contains("DeleteTasksAndDeadlines");
                if (isDeleteAuthorized)
                {
                    MenuItemsTasks.Add(new ActionMenuItem<TasksActionType>(TasksActionType.Delete, isDeadline ? "ActionMenu_Deadline_Delete" : "ActionMenu_Task_Delete", "DeleteTasksAndDeadlines", this.TranslationService.GetString("Case.Tasks.Delete"), "\ueb84", "wk-icons.ttf", true, true));
                }

                // With no permitted entries the menu stays closed and the tab bar is left as it
                // was.
                if (MenuItemsTasks.Count > 0)
                {
                    IsMenuTasksOpened = true;
                    IsTabBarVisible = false;
                }
            });
        }

        /// <summary>
        /// Navigates to CaseOverview only when IsAuthorizedToOpenCase succeeds; otherwise the only
        /// effect is changing OpenedTask.
        /// </summary>
        private async Task GotoOverviewAsync(Appointment objectAppointemnt)
        {
            await ExecuteWithLoadingAsync(async () =>
            {
                OpenedTask = objectAppointemnt;
                bool isOpenCaseAutorized = await this.IsAuthorizedToOpenCase(objectAppointemnt?.Case?.Id);
                if (isOpenCaseAutorized)
                    await OpenCase(objectAppointemnt.Case.Id);
            });
        }

        protected async Task OpenCase(long caseId)
        {
            await NavigationService.NavigateToAsync("CaseOverview", new CaseNavigationParameters(caseId));
        }

        /// <summary>
        /// A task without a case id yields false without calling the authorization service. A true
        /// result also requires IsTaskCaseOpenOptionEnable.
        /// </summary>
        protected async Task<bool> IsAuthorizedToOpenCase(long? caseId)
        {
            if (!caseId.HasValue)
                return false;
            bool isOpenCaseAutorized = !await this.authorizationService.CheckAuthorizationAsync(caseId.Value, "Case", "View");
            return isOpenCaseAutorized && IsTaskCaseOpenOptionEnable;
        }

        /// <summary>
        /// Builds a CompleteTaskDto from OpenedTask. A missing CompletionDate falls back to the
        /// current local time, and a missing correlation id falls back to an empty string. If the
        /// response reports failure, nothing changes and the confirmation stays open.
        /// </summary>
        public virtual async Task ConfirmCompletedTasksAsync()
        {
            await ExecuteWithLoadingAsync(async () =>
            {
                try
                {
                    var completeTaskDto = new CompleteTaskDto
                    {
                        TaskId = OpenedTask.Id,
                        CompletionDate = OpenedTask.CompletionDate ?? DateTime.Now,
                        NotifiationCorrelationId = OpenedTask.NotifiationCorrelationId ?? "",
                    };
                    var response = await caseService.SetTaskCompletedAsync(completeTaskDto);
                    if (response.Success)
                    {
                        // Passing false closes the confirmation and brings the tab bar back.
                        OpenShowSetAsCompletedTasks(false);

                        //Update Search UI Datas
                        (TasksDeadlines.First(x => x.Id == OpenedTask.Id)).Status = TaskStatusState.Completed;
                        // OpenedTask may be a different instance from the list item, so its status
                        // is set separately. A later menu opening then omits SetAsCompleted.
                        OpenedTask.Status = TaskStatusState.Completed;

                        // The recent list may be null or may not contain the task; both are
                        // checked before First runs.
                        if (RecentTasksDeadlines != null && RecentTasksDeadlines.FirstOrDefault(x => x.Id == OpenedTask.Id) != null)
                            (RecentTasksDeadlines.First(x => x.Id == OpenedTask.Id)).Status = TaskStatusState.Completed;
                    }
                }
                catch (Exception ex)
                {
                    await ShowTranslatedErrorAsync(ex, "Case.Overview.Exception");
                }
            });
        }

        /// <summary>
        /// Deletes OpenedTask through taskService. On success it closes the confirmation, reloads
        /// both lists, notifies other listeners, and then calls the derived-class hook. A failed
        /// response shows a translated delete error, and an exception shows the general overview
        /// error.
        /// </summary>
        private async Task ConfirmDeleteTaskAsync()
        {
            await ExecuteWithLoadingAsync(async () =>
            {
                try
                {
                    var response = await taskService.DeleteTaskAsync(OpenedTask.Id);
                    if (response.Success)
                    {
                        IsMenuDeleteTasksConfirmOpened = false;
                        IsTabBarVisible = true;

                        // Both reloads start before either is awaited and use clear, because the
                        // deleted item has to disappear from each list.
                        await Task.WhenAll(LoadTasksDeadlinesAsync(true), LoadRecentTasksDeadlinesAsync(true));

                        // Sends SaveTasksMessage with a null payload so any recipients registered
                        // on this Messenger can react to the change.
                        this.Messenger.Send(new SaveTasksMessage(null));

                        OnCompletedDeleteTaskAsync();
                    }
                    else
                    {
                        await ShowTranslatedErrorAsync("Case.Overview.DetailErrorDeleteTask", "Case.Overview.TitleErrorDeleteTask");
                    }
                }
                catch (Exception ex)
                {
                    await ShowTranslatedErrorAsync(ex, "Case.Overview.Exception");
                }
            });
        }

        /// <summary>
        /// Hook that derived screens override to act after a successful delete; the default does
        /// nothing.
        /// </summary>
        protected virtual Task OnCompletedDeleteTaskAsync()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Keeps the tab bar visible exactly when the completion confirmation is hidden.
        /// </summary>
        private void OpenShowSetAsCompletedTasks(bool isVisible)
        {
            IsMenuSetAsCompletedTasksConfirmOpened = isVisible;
            IsTabBarVisible = !isVisible;
        }

        /// <summary>
        /// Both branches close the add menu and open TaskForm with id 0 for CurrentCase; only the
        /// category passed differs. Other action values are ignored.
        /// </summary>
        private async Task ActionNewItemsSelectedAsync(ActionMenuItem<AddActionType> actionMenuItem)
        {
            await ExecuteWithLoadingAsync(async () =>
            {
                switch (actionMenuItem.Action)
                {
                    case AddActionType.AddTask:
                        IsMenuActionOpened = false;
                        await NavigationService.NavigateToAsync("TaskForm", new TasksNavigationParameters(WKCalendarCategory.Task, CurrentCase, 0));
                        break;
                    case AddActionType.AddDeadline:
                        IsMenuActionOpened = false;
                        await NavigationService.NavigateToAsync("TaskForm", new TasksNavigationParameters(WKCalendarCategory.Deadline, CurrentCase, 0));
                        break;

                }
            });
        }

        /// <summary>
        /// Rebuilds the add menu on each call. A null case keeps the previous CurrentCase, so the
        /// new item is tied to whichever case was set last. Both entries require
        /// "CreateTasksAndDeadlines"; without it the list is empty and the menu stays closed.
        /// </summary>
        private async Task OpenNewMenuAsync(Case currentCase = null)
        {
            await ExecuteWithLoadingAsync(async () =>
            {
                MenuItemsAction.Clear();

                if (currentCase != null)
                    CurrentCase = currentCase;

                bool isCreateAuthorized = authorizationService.Contains("CreateTasksAndDeadlines");
                if (isCreateAuthorized)
                {
                    MenuItemsAction.Add(new ActionMenuItem<AddActionType>(AddActionType.AddTask, "ActionMenu_Task_Add", "CreateTasksAndDeadlines", this.TranslationService.GetString("Case.Task.AddTask"), "\ueb5a", "wk-icons.ttf", true, true));
                    MenuItemsAction.Add(new ActionMenuItem<AddActionType>(AddActionType.AddDeadline, "ActionMenu_Deadline_Add", "CreateTasksAndDeadlines", this.TranslationService.GetString("Case.Task.AddDeadline"), "\ue91c", "icomoon.ttf", true, true));
                }

                ShowNewMenuAction(MenuItemsAction.Count > 0);
            });
        }

        /// <summary>
        /// Unlike the item menu, the add menu does not hide the tab bar.
        /// </summary>
        private void ShowNewMenuAction(bool isVisible)
        {
            IsMenuActionOpened = isVisible;
        }
        #endregion

    }
}
