/*
 * Runs a timesheet screen with three parts: a calendar that switches between a collapsed one-week
 * layout and an expanded four-week layout, the timesheet list and worked hours for the chosen day,
 * and a menu of actions for each entry. The data lives in TimesheetService, which exposes the list
 * and calendar collections directly, while this class starts the searches and holds the UI state.
 * Entering the page or changing StartDate starts two loads: a day search that feeds
 * TimesheetsDateView, and the list and hours for that single day. Opening the item menu stores the
 * tapped entry in SelectedTimesheet, and the edit, delete and open-case actions read it
 * afterwards, so the menu must be opened first. Deleting takes two steps: the menu raises a
 * confirmation flag, and ConfirmDeleteTimesheetCommand then makes the call, reloads both views and
 * broadcasts SaveTimesheetMessage.
 */
using Microsoft.Toolkit.Mvvm.Input;
using Microsoft.Toolkit.Mvvm.Messaging;
using Syncfusion.SfCalendar.XForms;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Core.Mobile.Abstractions.Services.Remote;
using TelroVo.Legal.Mobile.Messaging;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Models.Common;
using TelroVo.Legal.Mobile.Models.NavigationParameters;
using TelroVo.Legal.Mobile.Models.Timesheets;
using TelroVo.Legal.Mobile.Services;
using Xamarin.Essentials;

namespace TelroVo.Legal.Mobile.ViewModels
{
    public class TimesheetViewModel : WKViewModelMenuSearchBase
    {
        private readonly TimesheetService timesheetService;

        /// <summary>
        /// Calendar heights used by SwipeAsync, SetDataView and CurrentCalendarViewMode; expanded
        /// is 235 and collapsed is 105.
        /// </summary>
        public readonly int expandedCalendarHeight = 235;
        public readonly int collapsedCalendarHeight = 105;
        /// <summary>
        /// Public field behind CurrentCalendarViewMode; writing it directly skips the height and
        /// week adjustments done in the property setter.
        /// </summary>
        public ViewMode currentCalendarViewMode;

        /// <summary>
        /// Starts at the current local date and time, including the time of day; the list load uses
        /// only the date part.
        /// </summary>
        private DateTime startDate = new DateTime(DateTime.Now.Ticks);
        private int numberOfWeeksInViewCalendar;
        private int maximumEventIndicatorCount;
        private double heightRequestCalendar;
        private double heightRequestData;
        private bool areWorkedHoursVisible;
        private TimesheetHoursDto timesheetHours;
        private bool isBusyTimesheetList;
        /// <summary>
        /// -1 is the value set whenever the last list search reported no further results; it
        /// becomes 5 while more results are available.
        /// </summary>
        private int remainingTimesheetsThreshold = -1;
        private ObservableCollection<ActionMenuItem<TimesheetActionType>> timesheetMenuItems = new ObservableCollection<ActionMenuItem<TimesheetActionType>>();
        private bool isOpenedTimesheetMenu;
        private bool isDeleteTimesheetOpened;
        private TimesheetBaseDto selectedTimesheet;

        public DateTime StartDate
        {
            get => startDate;
            // The assignment is queued on the main thread and not awaited, so the setter can
            // return before the field changes. Both reloads run only when SetProperty reports a
            // real change. Neither load is awaited here; each catches and shows its own errors.
            set
            {
                MainThread.InvokeOnMainThreadAsync(() =>
                {
                    if (SetProperty(ref startDate, value))
                    {
                        // Called without clear, so it waits 300 ms before searching, whereas the
                        // list load below clears at once.
                        LoadTimseheetsDateListAsync();
                        LoadTimesheetListAsync(StartDate, StartDate, true);
                    }
                });
            }
        }

        public ViewMode CurrentCalendarViewMode
        {
            get => currentCalendarViewMode;
            // SetProperty's result is ignored, so the layout switch runs even when the same mode
            // is assigned again.
            set
            {
                SetProperty(ref currentCalendarViewMode, value);
                // Year and month views also reset the calendar to one week, while decade and
                // century views change only the height; any other mode leaves the layout
                // untouched.
                switch (value)
                {
                    case ViewMode.YearView:
                        NumberOfWeeksInViewCalendar = 1;
                        HeightRequestCalendar = expandedCalendarHeight;
                        break;
                    case ViewMode.Decade:
                        HeightRequestCalendar = expandedCalendarHeight;
                        break;
                    case ViewMode.Century:
                        HeightRequestCalendar = expandedCalendarHeight;
                        break;
                    case ViewMode.MonthView:
                        HeightRequestCalendar = collapsedCalendarHeight;
                        NumberOfWeeksInViewCalendar = 1;
                        break;
                }
            }
        }

        public CalendarEventCollection TimesheetsDateView
        {
            get => timesheetService.TimesheetsDateView;
            // Assignments are discarded; the getter always returns the service's collection.
            set { }
        }

        public int NumberOfWeeksInViewCalendar
        {
            get => numberOfWeeksInViewCalendar;
            set => SetProperty(ref numberOfWeeksInViewCalendar, value);
        }

        public int MaximumEventIndicatorCount
        {
            get => maximumEventIndicatorCount;
            set => SetProperty(ref maximumEventIndicatorCount, value);
        }

        public double HeightRequestCalendar
        {
            get => heightRequestCalendar;
            set => SetProperty(ref heightRequestCalendar, value);
        }

        public double HeightRequestData
        {
            get => heightRequestData;
            set => SetProperty(ref heightRequestData, value);
        }

        public AsyncRelayCommand SwipeCommand { get; }

        public bool AreWorkedHoursVisible
        {
            get => areWorkedHoursVisible;
            set => SetProperty(ref areWorkedHoursVisible, value);
        }

        public TimesheetHoursDto TimesheetHours
        {
            get => timesheetHours;
            set => SetProperty(ref timesheetHours, value);
        }

        public bool IsBusyTimesheetList
        {
            get => isBusyTimesheetList;
            set => SetProperty(ref isBusyTimesheetList, value);
        }

        /// <summary>
        /// Read straight from the service; this class raises no change notification for it, only
        /// for TimesheetsTotalCount after a list load.
        /// </summary>
        public ObservableCollection<TimesheetBaseDto> TimesheetsList => timesheetService.TimesheetsDateRange;

        public IAsyncRelayCommand LoadTimesheetsCommand { get; }

        public int TimesheetsTotalCount => timesheetService.TotalCountDateRange;

        public int RemainingTimesheetsThreshold
        {
            get => remainingTimesheetsThreshold;
            set => SetProperty(ref remainingTimesheetsThreshold, value);
        }

        public IAsyncRelayCommand GoToNewTimesheetCommand { get; }

        public IAsyncRelayCommand<object> GoToEditTimesheetCommand { get; }

        public IAsyncRelayCommand ConfirmDeleteTimesheetCommand { get; }

        public IAsyncRelayCommand HideTimesheetMenuCommand { get; }

        public IAsyncRelayCommand<object> OpenTimesheetMenuCommand { get; }

        public IAsyncRelayCommand<ActionMenuItem<TimesheetActionType>> SelectedTimesheetMenuItemCommand { get; }

        public ObservableCollection<ActionMenuItem<TimesheetActionType>> TimesheetMenuItems
        {
            get => timesheetMenuItems;
            set => SetProperty(ref timesheetMenuItems, value);
        }

        public bool IsOpenedTimesheetMenu
        {
            get => isOpenedTimesheetMenu;
            set => SetProperty(ref isOpenedTimesheetMenu, value);
        }

        public bool IsDeleteTimesheetOpened
        {
            get => isDeleteTimesheetOpened;
            set => SetProperty(ref isDeleteTimesheetOpened, value);
        }

        public TimesheetBaseDto SelectedTimesheet
        {
            get => selectedTimesheet;
            set => SetProperty(ref selectedTimesheet, value);
        }

        #region Constructor
        /// <summary>
        /// Each command points at one of the private handlers below, and SetDataView then starts
        /// the calendar collapsed at one week with no event indicators.
        /// </summary>
        public TimesheetViewModel(TimesheetService timesheetService,
            IAuthorizationService authorizationService,
            CaseService caseService,
            NotificationService notificationService,
            IPlatformService platformService) : base(authorizationService, caseService, notificationService, platformService)
        {
            SetIsDisableAndroidDeviceBackButtonPressed(false);

            this.timesheetService = timesheetService;

            SwipeCommand = new AsyncRelayCommand(SwipeAsync);
            // Loads without clear, so the current list is not reset first and the busy flag is not
            // raised; the range is the single day StartDate.
            LoadTimesheetsCommand = new AsyncRelayCommand(() => LoadTimesheetListAsync(StartDate, StartDate));
            GoToNewTimesheetCommand = new AsyncRelayCommand(GoToNewTimesheetAsync);
            GoToEditTimesheetCommand = new AsyncRelayCommand<object>(GoToEditTimesheetAsync);
            SelectedTimesheetMenuItemCommand = new AsyncRelayCommand<ActionMenuItem<TimesheetActionType>>(ActionSelectedTimesheetMenuItemAsync);
            HideTimesheetMenuCommand = new AsyncRelayCommand(HideTimesheetMenuAsync);
            OpenTimesheetMenuCommand = new AsyncRelayCommand<object>(OpenTimesheetMenuAsync);
            ConfirmDeleteTimesheetCommand = new AsyncRelayCommand(ConfirmDeleteTimesheetAsync);

            SetDataView();
        }

        private void SetDataView()
        {
            HeightRequestCalendar = collapsedCalendarHeight;

            NumberOfWeeksInViewCalendar = 1;

            MaximumEventIndicatorCount = 0;
        }
        #endregion

        #region SwipeCommand
        /// <summary>
        /// Switches between two layouts: 1 week, height 105 and 0 indicators becomes 4 weeks,
        /// height 235 and 1 indicator, and the reverse. A week count other than 1 or 4 leaves
        /// everything unchanged.
        /// </summary>
        private Task SwipeAsync()
        {
            if (NumberOfWeeksInViewCalendar == 1)
            {
                NumberOfWeeksInViewCalendar = 4;
                MaximumEventIndicatorCount = 1;
                HeightRequestCalendar = expandedCalendarHeight;
            }
            else if (NumberOfWeeksInViewCalendar == 4)
            {
                HeightRequestCalendar = collapsedCalendarHeight;
                MaximumEventIndicatorCount = 0;
                NumberOfWeeksInViewCalendar = 1;
            }
            return Task.CompletedTask;
        }
        #endregion

        #region Override Methods
        /// <summary>
        /// As an async void override, this method returns to the caller at the first await. Both
        /// loads run in parallel with clear set, and IsEnableShell is set to true even when loading
        /// fails.
        /// </summary>
        public override async void OnEntered(object parameter)
        {
            try
            {
                base.OnEntered(parameter);

                await Task.WhenAll(LoadTimseheetsDateListAsync(true), LoadTimesheetListAsync(StartDate, StartDate, true));
            }
            catch (Exception exception)
            {
                await ShowErrorAsync(exception);
            }
            finally
            {
                IsEnableShell = true;
            }
        }
        #endregion

        #region Commads
        #region GoToNewTimesheetCommand
        private async Task GoToNewTimesheetAsync()
        {
            await NavigationService.NavigateToAsync("TimesheetForm", new TimesheetNavigationParameters());
        }
        #endregion

        #region GoToEditTimesheetCommand
        /// <summary>
        /// Nothing happens when the user lacks the TimesheetsPageEdit permission or the argument is
        /// not a TimesheetBaseDto. Otherwise the form opens with the entry's id, lock flag and
        /// review flag, wrapped in the loading indicator.
        /// </summary>
        private async Task GoToEditTimesheetAsync(object timesheet)
        {
            await ExecuteWithLoadingAsync(async () =>
            {
                if (authorizationService.Contains("TimesheetsPageEdit"))
                {
                    if (timesheet is TimesheetBaseDto selectedTimesheet && selectedTimesheet != null)
                    {
                        await NavigationService.NavigateToAsync("TimesheetForm",
                                new TimesheetNavigationParameters(selectedTimesheet.Id, selectedTimesheet.IsLocked, selectedTimesheet.IsReviewed));
                    }
                }
            });
        }
        #endregion

        #region ConfirmDeleteTimesheetCommand
        /// <summary>
        /// Requires SelectedTimesheet, which the item menu sets; if it is null, the general catch
        /// below reports the resulting exception. The id is cast to int, and an entry without a
        /// case sends 0 as the case id.
        /// </summary>
        private async Task ConfirmDeleteTimesheetAsync()
        {
            try
            {
                var response = await timesheetService.DeleteTimesheetAsync((int)SelectedTimesheet.Id, (int)(SelectedTimesheet.Case?.Id ?? 0));

                // On success the confirmation closes and both views reload with clear, without
                // waiting. The null message tells other listeners that timesheets changed. On
                // failure the confirmation stays open and a translated error is shown.
                if (response.Success)
                {
                    IsDeleteTimesheetOpened = false;
                    LoadTimseheetsDateListAsync(true);
                    LoadTimesheetListAsync(StartDate, StartDate, true);
                    Messenger.Send(new SaveTimesheetMessage(null));
                }
                else
                {
                    await ShowTranslatedErrorAsync("Case.Overview.DetailErrorDeleteTimesheet", "Case.Overview.TitleErrorDeleteTimesheet");
                }
            }
            catch (ApiException ex)
            {
                // A 422 response replaces the delete confirmation with the deletion-forbidden
                // dialog. Any other ApiException status is also caught by this clause, so it shows
                // no message; the general catch below never sees it.
                if (ex.StatusCode == HttpStatusCode.UnprocessableEntity)
                {
                    // Configure the error message
                    HeaderTextNotAuthorized = TranslationService.GetString("General.DeletionForbidden");
                    ContentTextNotAuthorized = TranslationService.GetString("Timesheet.DeletionForbiddenComment");
                    IsDeleteTimesheetOpened = false;
                    IsOpenedNotAuthorized = true;
                }
            }
            catch (Exception ex)
            {
                await ShowTranslatedErrorAsync(ex, "Case.Overview.Exception");
            }
        }
        #endregion

        #region OpenTimesheetMenuCommand
        /// <summary>
        /// Rebuilds the menu from scratch for the tapped entry. Open-case depends on
        /// IsAuthorizedToOpenCase, edit on TimesheetsPageEdit, and delete on TimesheetsPageDelete
        /// plus the entry not being locked. The menu opens only if at least one item was added, so
        /// a user with no matching rights sees nothing.
        /// </summary>
        private async Task OpenTimesheetMenuAsync(object selectedTimesheet)
        {
            if (selectedTimesheet is TimesheetBaseDto task && task != null)
            {
                SelectedTimesheet = task;

                TimesheetMenuItems.Clear();

                if (await IsAuthorizedToOpenCase(task.Case?.Id))
                {
                    TimesheetMenuItems.Add(new ActionMenuItem<TimesheetActionType>(TimesheetActionType.OpenCase,
                       "ActionMenu_Timesheet_OpenCase", "", TranslationService.GetString("Case.Tasks.OpenCase"),
                       "\uEBBC", "wk-icons.ttf"));
                }

                if (authorizationService.Contains("TimesheetsPageEdit"))
                {
                    TimesheetMenuItems.Add(new ActionMenuItem<TimesheetActionType>(TimesheetActionType.EditTimesheet,
                        "ActionMenu_Timesheet_Edit", "TimesheetsPageEdit", TranslationService.GetString("Timesheet.Menu.Edit"),
                        "\uEB56", "wk-icons.ttf"));
                }

                if (authorizationService.Contains("TimesheetsPageDelete") && !SelectedTimesheet.IsLocked)
                {
                    TimesheetMenuItems.Add(new ActionMenuItem<TimesheetActionType>(TimesheetActionType.DeleteTimesheet,
                        "ActionMenu_Timesheet_Delete", "TimesheetsPageDelete", TranslationService.GetString("Timesheet.Menu.Delete"),
                        "\uEB84", "wk-icons.ttf"));
                }

                IsOpenedTimesheetMenu = TimesheetMenuItems.Any();
            }
        }

        /// <summary>
        /// Returns false without any call when the entry has no case; otherwise the result is
        /// derived from CheckAuthorizationAsync for the case id with "Case" and "View".
        /// </summary>
        protected async Task<bool> IsAuthorizedToOpenCase(long? caseId)
        {
            if (!caseId.HasValue)
            {
                return false;
            }
            return !await authorizationService.CheckAuthorizationAsync(caseId.Value, "Case", "View");
        }

        private Task HideTimesheetMenuAsync()
        {
            IsOpenedTimesheetMenu = false;
            return Task.CompletedTask;
        }
        #endregion

        #region SelectedTimesheetMenuItemCommand
        /// <summary>
        /// The menu is not closed here, so IsOpenedTimesheetMenu keeps its value. Edit goes back
        /// through GoToEditTimesheetAsync, which checks the permission again. Delete only opens the
        /// confirmation, and ConfirmDeleteTimesheetAsync does the actual deletion. Open-case reads
        /// SelectedTimesheet.Case.Id, so an entry without a case throws, and the catch shows the
        /// message.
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
                    case TimesheetActionType.OpenCase:
                        await OpenCase(SelectedTimesheet.Case.Id);
                        break;
                }
            }
            catch (Exception exception)
            {
                await ShowErrorAsync(exception.Message, exception);
            }
        }
        #endregion

        #region OpenCase
        protected async Task OpenCase(long caseId)
        {
            await NavigationService.NavigateToAsync("CaseOverview", new CaseNavigationParameters(caseId));
        }
        #endregion

        #endregion

        #region Private Methods
        #region LoadTimseheetsDateListAsync

        /// <summary>
        /// With clear false it first waits 300 ms, then searches using the startDate field as it is
        /// at that moment, so a date set during the wait is the one used. It then waits another 100
        /// ms, and any error is shown instead of being thrown.
        /// </summary>
        private async Task LoadTimseheetsDateListAsync(bool clear = false)
        {
            try
            {
                if (!clear)
                {
                    await Task.Delay(300);
                }

                // The two remaining arguments are passed as the empty string and true, the same
                // pair used by the list search below.
                await timesheetService.SearchDaysOfTimesheetsAsync(clear, startDate, string.Empty, true);

                await Task.Delay(100);
            }
            catch (Exception exception)
            {
                await ShowErrorAsync(exception);
            }
        }
        #endregion

        #region LoadTimesheetListAsync
        /// <summary>
        /// With clear set, the busy flag is raised and the hours summary is hidden until the load
        /// finishes. The search covers the date parts of both bounds, which callers set to the same
        /// day, and the worked hours are fetched for the start day only.
        /// </summary>
        private async Task LoadTimesheetListAsync(DateTime StartingDateTime, DateTime EndingDateTime, bool clear = false)
        {
            try
            {
                if (clear)
                {
                    IsBusyTimesheetList = true;
                    AreWorkedHoursVisible = false;
                }

                var hasMoreResults = await timesheetService.SearchForDateRangeAsync(clear, string.Empty, StartingDateTime.Date, EndingDateTime.Date, true);
                var timesheetHours = await timesheetService.GetTimesheetWorkedHoursAsync(StartingDateTime.Date);

                if (hasMoreResults)
                {
                    RemainingTimesheetsThreshold = 5;
                }
                else
                {
                    RemainingTimesheetsThreshold = -1;
                }
                // The total comes from the service, so it is announced here after the search has
                // updated it.
                OnPropertyChanged(nameof(TimesheetsTotalCount));

                TimesheetHours = timesheetHours;

                await Task.Delay(100);
            }
            catch (Exception exception)
            {
                await ShowErrorAsync(exception);
            }
            finally
            {
                // Cleared on every path, including loads without clear that never raised it.
                IsBusyTimesheetList = false;

                // Visible only when hours exist, are above zero and at least one timesheet was
                // counted. For example, 480 minutes with 3 entries shows the summary, while null
                // hours or 0 entries hide it, because the lifted comparison with null is false.
                AreWorkedHoursVisible = TimesheetHours?.WorkdayDurationMinutes > 0 && TimesheetsTotalCount > 0;
            }
        }
        #endregion

        /// <summary>
        /// Selecting a list item does nothing here; edit and menu actions use their own commands
        /// instead.
        /// </summary>
        protected override Task OnSelectedItemAsync(object item)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Passes the current search text on to the global search page.
        /// </summary>
        protected override async Task OnOpenGlobalSearchAsync()
        {
            await NavigationService.NavigateToAsync("GlobalSearch", new GlobalSearchNavigationParameters(SearchText));
        }

        /// <summary>
        /// The base class's item loading does nothing on this page; the timesheet loads above
        /// replace it.
        /// </summary>
        protected override Task OnLoadItemsAsync(bool clear = false, CancellationToken cancellationToken = default)
        {
            return Task.CompletedTask;
        }
        #endregion
    }

}
