/*
 * Backs a calendar screen with four parts: a day-based scheduler, a calendar strip that shows one
 * or four weeks, an agenda list that loads in pages above and below, and a text search over
 * appointments. The lists are read straight from AppointmentService and CalendarService, and this
 * class starts the searches that refill them. Changing StartDate reloads the day views after a
 * delay. Agenda loads switch header and footer indicators, which also act as busy flags that block
 * overlapping loads. The appointment menu sets OpenedAppointment, which the edit, open-case and
 * delete actions then read. A SaveAppointmentHearingMessage, which this class also sends after a
 * delete, reruns the search.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DevExpress.XamarinForms.Scheduler;
using TelroVo.Legal.Mobile.Messaging;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Models.Calendar;
using TelroVo.Legal.Mobile.Models.Appointments;
using TelroVo.Legal.Mobile.Models.NavigationParameters;
using TelroVo.Legal.Mobile.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Syncfusion.SfCalendar.XForms;
using TinyHelpers.Extensions;
using TinyHelpers.Threading;
using FollowUps = TelroVo.Legal.Mobile.Models.FollowUps;

using Microsoft.Toolkit.Mvvm.Input;
using Microsoft.Toolkit.Mvvm.Messaging;

namespace TelroVo.Legal.Mobile.ViewModels
{
    /// <summary>
    /// Search text, the search bar, paging, navigation, messaging and error display are not
    /// declared here; the overrides below hook into that inherited search and paging flow.
    /// </summary>
    public class CalendarViewModel : WKViewModelMenuSearchBase
    {
        /// <summary>
        /// Set only while SelectDay runs. StartDate's setter reads it into a discard, so within
        /// this class it does not change what the reload does.
        /// </summary>
        public bool SelectingDay;
        private readonly AppointmentService appointmentService;
        private readonly CalendarService calendarService;
        /// <summary>
        /// Calendar strip heights: 235 when four weeks are shown after a swipe, and for year,
        /// decade and century modes; 105 when a single week is shown.
        /// </summary>
        public readonly int expandedCalendarHeight = 235;
        public readonly int collapsedCalendarHeight = 105;
        public const int AGENDALAZYLOADDAYS = 30;

        /// <summary>
        /// Defaults to today, so the first day-view load in OnEntered queries the current date.
        /// </summary>
        private DateTime startDate = DateTime.Today;
        /// <summary>
        /// Backing field for WorkingDayTime. It stays unset until LoadCalendarOptionsAsync
        /// succeeds.
        /// </summary>
        private TimeSpanRange timeSpanRange;

        public bool IsAppointmentCaseOpenOptionEnable { get; set; }

        public TimeSpanRange WorkingDayTime
        {
            get => timeSpanRange;
            set => SetProperty(ref timeSpanRange, value);
        }

        public DateTime StartDate
        {
            get => startDate;
            set
            {
                // The setter returns before the value is stored. The assignment and the reload run
                // later on the main thread, so a read right after setting can still return the old
                // date.
                MainThread.InvokeOnMainThreadAsync(() =>
                {
                    // The value is read into a discard and nothing below depends on it.
                    _ = SelectingDay;

                    // SetProperty returns false when the new date equals the stored one, so
                    // choosing the day already shown starts no reload.
                    if (SetProperty(ref startDate, value))
                    {
                        // The reload is not awaited. With clear set to false it first waits 500
                        // ms, and it does nothing in Agenda view.
                        LoadAppointmentListAsync(clear: false);
                    }
                });
            }
        }

        /// <summary>
        /// Read through from the service on every access, so the view binds to the collection the
        /// service refills. The menu handlers look up scheduler items here by id.
        /// </summary>
        public ObservableCollection<CalendarAppointment> AppointmentsCalendarView => appointmentService.AppointmentsCalendarView;

        /// <summary>
        /// The value always comes from the service. Any assignment, for example a binding writing
        /// back, is discarded.
        /// </summary>
        public CalendarEventCollection AppointmentsDateView
        {
            get => appointmentService.AppointmentsDateView;
            set
            {
            }
        }

        /// <summary>
        /// Starts as OneDay, which matches the option SetScheduleOptions preselects and a
        /// ScheduleDayCount of 1.
        /// </summary>
        public ScheduleViewType currentScheduleViewType = ScheduleViewType.OneDay;
        /// <summary>
        /// Agenda changes several paths: LoadAppointmentListAsync does nothing, and
        /// LoadAppointmentsAsync and LoadMoreItemsAtBottom also return early while the header
        /// indicator is on.
        /// </summary>
        public ScheduleViewType CurrentScheduleViewType
        {
            get => currentScheduleViewType;
            set
            {
                SetProperty(ref currentScheduleViewType, value);
            }
        }

        public ViewMode currentCalendarViewMode;
        public ViewMode CurrentCalendarViewMode
        {
            get => currentCalendarViewMode;
            set
            {
                SetProperty(ref currentCalendarViewMode, value);
                // The switch runs on every assignment, even when SetProperty found the value
                // unchanged, so setting the same mode again reapplies its height and week count.
                // Modes not listed leave both as they are.
                switch (value)
                {
                    // Year view shows one week and the taller height. Decade and century views
                    // only change the height.
                    case ViewMode.YearView:
                        NumberOfWeeksInViewCalendar = 1;
                        HeightRequestCalendar = expandedCalendarHeight;
                        break;
                    case ViewMode.Decade:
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
        /// <summary>
        /// Kept at 1 or 4 by this class. SwipeAsync only toggles between those two values, so any
        /// other value makes a swipe do nothing.
        /// </summary>
        private int numberOfWeeksInViewCalendar;
        public int NumberOfWeeksInViewCalendar
        {
            get => numberOfWeeksInViewCalendar;
            set
            {
                SetProperty(ref numberOfWeeksInViewCalendar, value);
            }
        }

        /// <summary>
        /// Set to 0 when the strip is collapsed to one week and to 1 when it is expanded to four.
        /// </summary>
        private int maximumEventIndicatorCount;
        public int MaximumEventIndicatorCount
        {
            get => maximumEventIndicatorCount;
            set
            {
                SetProperty(ref maximumEventIndicatorCount, value);
            }
        }

        private double heightRequestCalendar;
        public double HeightRequestCalendar
        {
            get => heightRequestCalendar;
            set
            {
                SetProperty(ref heightRequestCalendar, value);
            }
        }

        private double heightRequestData;
        public double HeightRequestData
        {
            get => heightRequestData;
            set
            {
                SetProperty(ref heightRequestData, value);
            }
        }

        /// <summary>
        /// Toggles the calendar strip between its collapsed and expanded layouts through
        /// SwipeAsync.
        /// </summary>
        public AsyncRelayCommand SwipeCommand { get; }

        /// <summary>
        /// By default the visible range covers almost the whole day, 00:00:01 to 23:59:59.
        /// </summary>
        private TimeSpanRange visibleTime = new TimeSpanRange(TimeSpan.Parse("00:00:01"), TimeSpan.Parse("23:59:59"));
        public TimeSpanRange VisibleTime { get => visibleTime; set => SetProperty(ref visibleTime, value); }

        /// <summary>
        /// The search result list. Change notifications for this property are raised by hand after
        /// each search and when the search bar is shown.
        /// </summary>
        public ObservableCollection<Appointment> Appointments => calendarService.Appointments;
        public IAsyncRelayCommand LoadMoreAppointmentsCommand { get; }
        /// <summary>
        /// A read-through value with no notification of its own. The class raises its change after
        /// searches, when the search bar opens, and after lowering it by hand on delete.
        /// </summary>
        public int AppointmentsTotalCount => calendarService.TotalAppointments;

        /// <summary>
        /// -1 turns off threshold-based loading until a search finds more results.
        /// </summary>
        private int remainingAppointmentsThreshold = -1;
        public int RemainingAppointmentsThreshold
        {
            get => remainingAppointmentsThreshold;
            set => SetProperty(ref remainingAppointmentsThreshold, value);
        }

        /// <summary>
        /// Number of day columns in the scheduler: 1, 3 or 5. Agenda and unknown options give 1.
        /// </summary>
        private int scheduleDayCount;
        public int ScheduleDayCount
        {
            get => scheduleDayCount;
            set => SetProperty(ref scheduleDayCount, value);
        }

        /// <summary>
        /// The schedule option picked last. It stays null until the user chooses from the menu,
        /// even though OneDay is marked selected at start.
        /// </summary>
        private FollowUps.SingleAction selectedAction;
        public FollowUps.SingleAction SelectedAction
        {
            get => selectedAction;
            set => SetProperty(ref selectedAction, value);
        }

        /// <summary>
        /// Built once in the constructor. ScheduleOptionSelectItemAsync changes only the Selected
        /// flags of the existing items.
        /// </summary>
        private IList<MenuItem<FollowUps.SingleAction>> menuItems;
        public IList<MenuItem<FollowUps.SingleAction>> MenuItems
        {
            get => menuItems;
            set => SetProperty(ref menuItems, value);
        }

        public IAsyncRelayCommand<MenuItem<FollowUps.SingleAction>> ScheduleOptionSelectCommand { get; }
        public IAsyncRelayCommand ShowMenuCommand { get; }
        public IAsyncRelayCommand HideMenuCommand { get; }

        /// <summary>
        /// Visibility of the schedule option menu. ShowMenuCommand and HideMenuCommand set it, and
        /// picking an option closes it.
        /// </summary>
        private bool isMenuChoiceViewOpened;
        public bool IsMenuChoiceViewOpened
        {
            get => isMenuChoiceViewOpened;
            set => SetProperty(ref isMenuChoiceViewOpened, value);
        }

        /// <summary>
        /// Opened when Delete is chosen from the appointment menu, and closed again after a
        /// successful delete.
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
        /// Cleared and refilled in place by SetDataViewMenuAppointmentsAsync each time the menu
        /// opens, so a bound view sees the new entries without a new collection.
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
        /// Shared state for the appointment menu. The open-menu, edit and overview handlers set it.
        /// ActionSelectedAsync and ConfirmDeleteAppointmentsAsync read it later, and a successful
        /// delete sets it back to null.
        /// </summary>
        private CalendarAppointment openedAppointment;
        public CalendarAppointment OpenedAppointment
        {
            get => openedAppointment;
            set => SetProperty(ref openedAppointment, value);
        }

        public IAsyncRelayCommand LoadAppointmentsDeadlinesCommand { get; }
        public IAsyncRelayCommand HideMenuAppointmentsCommand { get; }
        public IAsyncRelayCommand<object> OpenMenuAppointmentsCommand { get; }
        public IAsyncRelayCommand<object> EditAppointmentsCommand { get; }
        public IAsyncRelayCommand<object> GotoOverviewCommand { get; }
        public IAsyncRelayCommand<ActionMenuItem<AppointmentActionType>> SelectedMenuItemAppointmentsCommand { get; }
        public IAsyncRelayCommand ConfirmDeleteAppointmentsCommand { get; }

        public IAsyncRelayCommand OpenNewMenuCommand { get; }

        /// <summary>
        /// Entries for the add menu, rebuilt on every opening by OpenNewMenuAsync.
        /// </summary>
        private ObservableCollection<ActionMenuItem<AddActionType>> menuItemsAction = new ObservableCollection<ActionMenuItem<AddActionType>>();
        public ObservableCollection<ActionMenuItem<AddActionType>> MenuItemsAction
        {
            get => menuItemsAction;
            set => SetProperty(ref menuItemsAction, value);
        }

        public IAsyncRelayCommand<ActionMenuItem<AddActionType>> SelectedMenuItemActionCommand { get; }

        private readonly AsyncLock laoditemsLock = new AsyncLock();

        private bool isMenuActionOpened;
        public bool IsMenuActionOpened
        {
            get => isMenuActionOpened;
            set => SetProperty(ref isMenuActionOpened, value);
        }

        /// <summary>
        /// Goes straight to the appointment and hearing form without category parameters, unlike
        /// the add menu entries.
        /// </summary>
        public AsyncRelayCommand GotoNewAppointmentCommand { get; }

        /// <summary>
        /// Wires the commands, subscribes to save messages, and sets the defaults. The first agenda
        /// load starts here without being awaited. The day views and working hours load later, in
        /// OnEntered.
        /// </summary>
        public CalendarViewModel(AppointmentService appointmentService, CalendarService calendarService,
           Core.Mobile.Abstractions.Services.Interfaces.IAuthorizationService authorizationService,
           CaseService caseService,
           NotificationService notificationService,
           Core.Mobile.Abstractions.Services.Interfaces.IPlatformService platformService)
           : base(authorizationService, caseService, notificationService, platformService)
        {
            try
            {
                SetIsDisableAndroidDeviceBackButtonPressed(false);

                this.appointmentService = appointmentService;
                this.calendarService = calendarService;


                IsAppointmentCaseOpenOptionEnable = true;

                // LoadAppointmentsAsync separately returns on empty or whitespace search text.
                SearchOnNullOrEmptyText = false;

                // Both menu commands only set IsMenuChoiceViewOpened; showing passes true and
                // hiding passes false.
                ShowMenuCommand = new AsyncRelayCommand(async () => await SetVisibilityMenuAsync(true));

                HideMenuCommand = new AsyncRelayCommand(async () => await SetVisibilityMenuAsync(false));

                ScheduleOptionSelectCommand = new AsyncRelayCommand<MenuItem<FollowUps.SingleAction>>(ScheduleOptionSelectItemAsync);

                SwipeCommand = new AsyncRelayCommand(SwipeAsync);
                GotoNewAppointmentCommand = new AsyncRelayCommand(GotoNewAppointmentAsync);

                OpenNewMenuCommand = new AsyncRelayCommand(OpenNewMenuAsync);

                SelectedMenuItemActionCommand = new AsyncRelayCommand<ActionMenuItem<AddActionType>>(ActionNewItemsSelectedAsync);

                HideMenuAppointmentsCommand = new AsyncRelayCommand(HideMenuAppointmentsAsync);
                OpenMenuAppointmentsCommand = new AsyncRelayCommand<object>(OpenMenuAppointmentsAsync);
                EditAppointmentsCommand = new AsyncRelayCommand<object>(EditAppointmentsAsync);
                GotoOverviewCommand = new AsyncRelayCommand<object>(GotoOverviewAsync);
                SelectedMenuItemAppointmentsCommand = new AsyncRelayCommand<ActionMenuItem<AppointmentActionType>>(ActionSelectedAsync);
                ConfirmDeleteAppointmentsCommand = new AsyncRelayCommand(ConfirmDeleteAppointmentsAsync);
                // Calls LoadAppointmentsAsync without clear, so it fetches the next page and shows
                // the searching indicator.
                LoadMoreAppointmentsCommand = new AsyncRelayCommand(async () => await LoadAppointmentsAsync());
                // Drives the agenda's bottom paging through LoadMoreItemsAtBottom.
                LoadMoreItemsCommand = new AsyncRelayCommand(LoadMoreItemsAtBottom);

                // The handler runs for every SaveAppointmentHearingMessage sent through this
                // messenger, including the one this class sends after a delete. The try block
                // keeps errors in the async lambda from going unobserved.
                Messenger.Register<SaveAppointmentHearingMessage>(this, async (r, m) =>
                {
                    try
                    {
                        // A saved appointment or hearing reruns the search with clear set to true.
                        // It returns early when the search text is empty.
                        await LoadAppointmentsAsync(true);
                    }
                    catch (Exception exc)
                    {
                        await ShowErrorAsync(exc);
                    }
                });

                SetView();
                // SetDataView is async void, so the constructor returns before the agenda load
                // ends. Errors in that load are caught inside SetListInfinite.
                SetDataView();

                SetScheduleOptions();
            }
            catch (Exception e)
            {
                // This call is not awaited, because a constructor cannot await. The error is shown
                // asynchronously.
                ShowErrorAsync(e);
            }
        }

        /// <summary>
        /// Builds the four schedule options. Each id is a ScheduleViewType cast to int, so
        /// ScheduleOptionSelectItemAsync can map a choice back to a view type. Each label is looked
        /// up twice, once for Name and once for Description.
        /// </summary>
        private void SetScheduleOptions()
        {
            ScheduleDayCount = 1;

            MenuItems = new List<MenuItem<FollowUps.SingleAction>>
            {
                new MenuItem<FollowUps.SingleAction>
                {
                    Selected = true,
                    Value = new FollowUps.SingleAction { Id = (int) ScheduleViewType.OneDay, Name = TranslationService.GetString("Case.Calendar.OneDay") },
                    Description = TranslationService.GetString("Case.Calendar.OneDay")
                },
                new MenuItem<FollowUps.SingleAction>
                {
                    Selected = false,
                    Value = new FollowUps.SingleAction { Id = (int) ScheduleViewType.ThreeDay, Name = TranslationService.GetString("Case.Calendar.ThreeDay") },
                    Description = TranslationService.GetString("Case.Calendar.ThreeDay")
                },
                new MenuItem<FollowUps.SingleAction>
                {
                    Selected = false,
                    Value = new FollowUps.SingleAction { Id = (int) ScheduleViewType.FiveDay, Name = TranslationService.GetString("Case.Calendar.FiveDay") },
                    Description = TranslationService.GetString("Case.Calendar.FiveDay")
                },
                new MenuItem<FollowUps.SingleAction>
                {
                    Selected = false,
                    Value = new FollowUps.SingleAction { Id = (int) ScheduleViewType.Agenda, Name = TranslationService.GetString("Case.Calendar.Agenda") },
                    Description = TranslationService.GetString("Case.Calendar.Agenda")
                }
            };
        }

        private void SetView()
        {

        }

        /// <summary>
        /// Collapses the strip to one week with no event markers, then loads the agenda from today
        /// with clear set to true.
        /// </summary>
        private async void SetDataView()
        {
            HeightRequestCalendar = collapsedCalendarHeight;
            NumberOfWeeksInViewCalendar = 1;
            MaximumEventIndicatorCount = 0;
            await SetListInfinite(AgendaPageType.Today, DateTime.Today, true);
        }

        /// <summary>
        /// Raises a change on every set, even when the value is the same, unlike the
        /// SetProperty-based properties.
        /// </summary>
        public bool AgendaListIsVisible
        {
            get => _agendaListIsVisible;
            set
            {
                _agendaListIsVisible = value;
                OnPropertyChanged();
            }
        }

        private bool _agendaListIsVisible = true;



        /// <summary>
        /// Reloads the agenda around a date. While it runs, HeaderIndicatorIsVisible is true, which
        /// makes top loads, and in Agenda also bottom loads and searches, return at once. A null
        /// startDateTime is passed on to the service as null.
        /// </summary>
        public async Task SetListInfinite(AgendaPageType agendaPageType, DateTime? startDateTime = null, bool clear = false)
        {
            try
            {
                // The list is hidden and the header indicator shown while loading. The finally
                // block always restores both, even when the search throws.
                AgendaListIsVisible=false;
                HeaderIndicatorIsVisible = true;
                if (!clear)
                {
                    // The short wait only applies when clear is false. The first load from
                    // SetDataView passes true and skips it.
                    await Task.Delay(100);
                }
                // The agendaPageType argument is not passed on. The search always asks for
                // AgendaPageType.SelectedDate, starting at startDateTime.
                await appointmentService.SearchAgendaAppointmentsAsync(IdentityService.User.IdentityId, AgendaPageType.SelectedDate, true, startDateTime);
                // After the search returns, the list stays hidden and the indicator shown for
                // another 100 ms.
                await Task.Delay(100);
            }
            catch (Exception exc)
            {
                await ShowErrorAsync(exc);
            }
            finally
            {
                AgendaListIsVisible = true;
                HeaderIndicatorIsVisible = false;
            }

        }

        /// <summary>
        /// Moves the calendar to the chosen day: the day views reload from StartDate, the agenda is
        /// loaded around that day. SelectingDay is set meanwhile so the page does not move the
        /// calendar after the list's position.
        /// </summary>
        public async Task SelectDay(DateTime selectedDate)
        {
            SelectingDay = true;
            StartDate = selectedDate;
            // In day views the reload is left to StartDate's setter and is not awaited here, so
            // this method can return before that data arrives. In Agenda the setter's reload
            // returns at once and only SetListInfinite is awaited.
            if (CurrentScheduleViewType == ScheduleViewType.Agenda)
            {
                await SetListInfinite(AgendaPageType.SelectedDate, selectedDate, true);
            }
            SelectingDay = false;
        }

        /// <summary>
        /// Runs in parallel with the day-view load from OnEntered. Any failure is shown and leaves
        /// WorkingDayTime as it was.
        /// </summary>
        protected async Task LoadCalendarOptionsAsync()
        {
            try
            {
                CalendarOptionsDto calendarOptionsDto = await appointmentService.GetCalendarGlobalOptionsAsync();
                // Missing working hours fall back to 09:00–18:00. One minute is added to the end,
                // so a configured 18:00 end becomes 18:01 and the final slot up to the end time
                // stays inside the range.
                WorkingDayTime = new TimeSpanRange(calendarOptionsDto.WorkingDayStartTime ?? new TimeSpan(9, 0, 0), (calendarOptionsDto.WorkingDayEndTime ?? new TimeSpan(18, 0, 0)).Add(new TimeSpan(0, 1, 0)));
            }
            catch (Exception exc)
            {
                await ShowErrorAsync(exc);
            }
        }

        /// <summary>
        /// Loads the day views. It is called with clear set to true from OnEntered and with clear
        /// set to false from the StartDate setter, and it passes clear on to both service searches
        /// with an empty search string.
        /// </summary>
        private async Task LoadAppointmentListAsync(bool clear = false)
        {
            if (CurrentScheduleViewType != ScheduleViewType.Agenda)
            {
                try
                {
                    if (!clear)
                    {
                        // Without clear, the search waits 500 ms before querying. Rapid StartDate
                        // changes each start their own delayed load, and none of them is
                        // cancelled.
                        await Task.Delay(500);
                    }
                    // The calendar entries and the day markers are loaded one after the other for
                    // the same StartDate, using the current user's identity.
                    await appointmentService.SearchCalendarAsync(clear, StartDate, String.Empty, IdentityService.User.IdentityId);
                    await appointmentService.SearchDaysOfCalendarAsync(clear, StartDate, String.Empty, IdentityService.User.IdentityId);
                    // The trailing 100 ms delay keeps the method running briefly after both
                    // searches finish.
                    await Task.Delay(100);
                }
                catch (Exception exc)
                {
                    await ShowErrorAsync(exc);
                }
            }
        }

        /// <summary>
        /// The navigation task is not awaited, so the command completes before navigation does.
        /// </summary>
        private Task GotoNewAppointmentAsync()
        {
            NavigationService.NavigateToAsync("AppointmentHearingForm");

            return Task.CompletedTask;
        }

        /// <summary>
        /// Closes the add menu before navigating. Both entries open the same form, and the category
        /// parameter picks appointment or hearing. Any other action leaves the menu open and does
        /// nothing.
        /// </summary>
        private async Task ActionNewItemsSelectedAsync(ActionMenuItem<AddActionType> actionMenuItem)
        {
            switch (actionMenuItem.Action)
            {
                case AddActionType.AddAppointment:
                    IsMenuActionOpened = false; await NavigationService.NavigateToAsync("AppointmentHearingForm", new AppointmentHearingNavigationParameters(WKCalendarCategory.Appointment)); break;
                case AddActionType.AddHearing:
                    IsMenuActionOpened = false;
                    await NavigationService.NavigateToAsync("AppointmentHearingForm", new AppointmentHearingNavigationParameters(WKCalendarCategory.Hearing)); break;
            }
        }

        /// <summary>
        /// Toggles the strip. With 1 week it becomes 4 weeks, height 235 and one marker per day.
        /// With 4 weeks it returns to 1 week, height 105 and no markers.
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

        /// <summary>
        /// Async void override, so every error is caught here. IsEnableShell is set to true in the
        /// finally block on every path, including the early return.
        /// </summary>
        public override async void OnEntered(object parameter)
        {
            try
            {
                base.OnEntered(parameter);
                // When this check returns true, loading is skipped. The finally block still
                // re-enables the shell.
                if (Core.Mobile.Abstractions.Services.Notifications.NotificationService.WaitReceivePushCalendarAndroidBug())
                {
                    return;
                }
                // The appointment list and the working hours load at the same time. Each one
                // catches its own errors.
                await Task.WhenAll(LoadAppointmentListAsync(clear: true), LoadCalendarOptionsAsync());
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
        /// Hiding the search bar drops the results. Showing it raises notifications so the view
        /// binds again to the results already held. The base handler runs last in both cases.
        /// </summary>
        protected override Task OnShowSearchBar(bool show)
        {
            if (!show)
            {
                // The threshold is set to -1 before clearing, which turns off load-more while the
                // collection empties. It is set back to 5 afterwards.
                RemainingAppointmentsThreshold = -1;
                calendarService.ClearAppointments();
                RemainingAppointmentsThreshold = 5;
            }
            else
            {
                OnPropertyChanged(nameof(AppointmentsTotalCount));
                OnPropertyChanged(nameof(Appointments));
            }

            return base.OnShowSearchBar(show);
        }

        /// <summary>
        /// Applies a schedule option. For example, ThreeDay gives a ScheduleDayCount of 3, marks
        /// only that item as selected, sets CurrentScheduleViewType to ThreeDay, and closes the
        /// menu. Choosing Agenda does not load the agenda here.
        /// </summary>
        public async Task ScheduleOptionSelectItemAsync(MenuItem<FollowUps.SingleAction> action)
        {
            SelectedAction = action.Value;

            // Ids that do not match a day view, including Agenda, give a count of 1.
            ScheduleDayCount = (int)action.Value.Id switch
            {
                (int)ScheduleViewType.OneDay => 1,
                (int)ScheduleViewType.ThreeDay => 3,
                (int)ScheduleViewType.FiveDay => 5,
                _ => 1,
            };

            // Only the chosen item stays marked as selected, so the menu always shows exactly one
            // active option.
            MenuItems.ForEach(i => i.Selected = i.Value.Id == action.Value.Id);

            // An id that matches none of the cases leaves CurrentScheduleViewType unchanged, while
            // ScheduleDayCount has already been set to 1.
            switch (action.Value.Id)
            {
                case (int)ScheduleViewType.OneDay:
                    CurrentScheduleViewType = ScheduleViewType.OneDay;
                    break;
                case (int)ScheduleViewType.ThreeDay:
                    CurrentScheduleViewType = ScheduleViewType.ThreeDay;
                    break;
                case (int)ScheduleViewType.FiveDay:
                    CurrentScheduleViewType = ScheduleViewType.FiveDay;
                    break;
                case (int)ScheduleViewType.Agenda:
                    CurrentScheduleViewType = ScheduleViewType.Agenda;
                    break;
            }

            // Called with no argument, so visible defaults to false and the option menu closes.
            await SetVisibilityMenuAsync();
        }

        private Task SetVisibilityMenuAsync(bool visible = false)
        {
            IsMenuChoiceViewOpened = visible;

            return Task.CompletedTask;
        }

        /// <summary>
        /// Handles a choice from the appointment menu using the OpenedAppointment set when the menu
        /// opened. If it is null, reading its properties throws and the catch shows the error.
        /// </summary>
        private async Task ActionSelectedAsync(ActionMenuItem<AppointmentActionType> actionMenuItem)
        {
            try
            {
                switch (actionMenuItem.Action)
                {
                    case AppointmentActionType.Edit:
                        await HideMenuAppointmentsAsync();
                        await NavigationService.NavigateToAsync("AppointmentHearingForm", new AppointmentHearingNavigationParameters(OpenedAppointment.TypeCategory, null, OpenedAppointment.Id));
                        break;
                    case AppointmentActionType.OpenCase:
                        await HideMenuAppointmentsAsync();
                        // The CalendarAppointment is passed as is, and GotoOverviewAsync accepts
                        // that type directly.
                        await GotoOverviewAsync(OpenedAppointment);
                        break;
                    case AppointmentActionType.Delete:
                        await HideMenuAppointmentsAsync();
                        IsMenuDeleteAppointmentsConfirmOpened = true;
                        break;
                    default:
                        break;
                }
            }
            catch (Exception exc)
            {
                await ShowErrorAsync(exc);
            }
        }

        private Task HideMenuAppointmentsAsync()
        {
            IsMenuDeleteAppointmentsConfirmOpened = false;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Resolves the tapped object to OpenedAppointment and then builds the menu. There are
        /// three possible sources: a scheduler AppointmentItem, a search result Appointment, or an
        /// agenda entry.
        /// </summary>
        private async Task OpenMenuAppointmentsAsync(object objectAppointemnt)
        {
            await ExecuteWithLoadingAsync(async () =>
            {
                OpenedAppointment = null;
                // The type checks run in order, and a later match replaces the value set by an
                // earlier one. Any other type leaves OpenedAppointment null.
                if (objectAppointemnt is AppointmentItem appointmentItem)
                {
                    // The id is parsed from its string form. An id that is not numeric throws
                    // FormatException.
                    long selectedAppointmentId = long.Parse(appointmentItem.Id.ToString());
                    // First throws if the item is not in the loaded collection. Here that error is
                    // not caught inside this method.
                    OpenedAppointment = AppointmentsCalendarView.First(x => x.Id == selectedAppointmentId);
                }
                // A search result is looked up by id in Appointments and wrapped in a new
                // CalendarAppointment, so OpenedAppointment is not the list's own object.
                if (objectAppointemnt is Appointment appointment)
                {
                    long selectedAppointmentId = appointment.Id;
                    OpenedAppointment = new CalendarAppointment(Appointments.First(x => x.Id == selectedAppointmentId));
                }
                // An agenda entry is matched by its App.Id in AgendaAppointments, and its App is
                // wrapped.
                if (objectAppointemnt is AgendaAppointment agendaAppointment)
                {
                    long selectedAppointmentId = agendaAppointment.App.Id;
                    OpenedAppointment = new CalendarAppointment(AgendaAppointments.First(x => x.App.Id == selectedAppointmentId).App);

                }
                await SetDataViewMenuAppointmentsAsync();
            });
        }

        /// <summary>
        /// Uses the same lookup as OpenMenuAppointmentsAsync, then goes straight to the form.
        /// Unlike there, errors from the lookups are caught and shown.
        /// </summary>
        private async Task EditAppointmentsAsync(object objectAppointemnt)
        {
            await ExecuteWithLoadingAsync(async () =>
            {
                try
                {
                    OpenedAppointment = null;
                    if (objectAppointemnt is AppointmentItem appointmentItem)
                    {
                        long selectedAppointmentId = long.Parse(appointmentItem.Id.ToString());
                        OpenedAppointment = AppointmentsCalendarView.First(x => x.Id == selectedAppointmentId);
                    }
                    if (objectAppointemnt is Appointment appointment)
                    {
                        long selectedAppointmentId = appointment.Id;
                        OpenedAppointment = new CalendarAppointment(Appointments.First(x => x.Id == selectedAppointmentId));
                    }
                    if (objectAppointemnt is AgendaAppointment agendaAppointment)
                    {
                        long selectedAppointmentId = agendaAppointment.App.Id;
                        OpenedAppointment = new CalendarAppointment(AgendaAppointments.First(x => x.App.Id == selectedAppointmentId).App);

                    }
                    // If the argument matched none of the types, OpenedAppointment is null here.
                    // The catch below then reports the error.
                    await NavigationService.NavigateToAsync("AppointmentHearingForm", new AppointmentHearingNavigationParameters(OpenedAppointment.TypeCategory, null, OpenedAppointment.Id));
                }
                catch (Exception e)
                {
                    await ShowErrorAsync(e);
                }

            });
        }

        /// <summary>
        /// Rebuilds the appointment menu in the order Edit, Open case, Delete. For example, for a
        /// hearing with a viewable case, when the user holds the delete right, the menu has three
        /// entries whose ids start with ActionMenu_Hearing_.
        /// </summary>
        public async Task SetDataViewMenuAppointmentsAsync()
        {
            MenuItemsAppointments.Clear();

            // A null OpenedAppointment counts as an appointment, not a hearing.
            bool isHearing = OpenedAppointment != null && OpenedAppointment.TypeCategory == WKCalendarCategory.Hearing;

            MenuItemsAppointments.Add(new ActionMenuItem<AppointmentActionType>(
                                AppointmentActionType.Edit,
                                isHearing ? "ActionMenu_Hearing_Edit" : "ActionMenu_Appointment_Edit",
                                "EditAppointmentAndHearings",
                                TranslationService.GetString("Case.Appointments.EditGeneric"),
                                "\uEB56",
                                "wk-icons.ttf"
                            ));

            // The case entry is added only when the appointment has a case, the user may view it,
            // and the option is switched on.
            if (await IsAuthorizedToOpenAppointmentCase(OpenedAppointment?.Case))
            {

                MenuItemsAppointments.Add(new ActionMenuItem<AppointmentActionType>(
                                    AppointmentActionType.OpenCase,
                                    isHearing ? "ActionMenu_Hearing_OpenCase" : "ActionMenu_Appointment_OpenCase",
                                    "",
                                    TranslationService.GetString("Case.Appointment.OpenCase"),
                                    "\uEBBC",
                                    "wk-icons.ttf"
                                ));
            }

            // Delete is offered only when the authorization service contains this right. The same
            // name is passed to the menu item.
            if (authorizationService.Contains("DeleteAppointmentAndHearings"))
            {
                MenuItemsAppointments.Add(new ActionMenuItem<AppointmentActionType>(
                                    AppointmentActionType.Delete,
                                    isHearing ? "ActionMenu_Hearing_Delete" : "ActionMenu_Appointment_Delete",
                                    "DeleteAppointmentAndHearings",
                                    TranslationService.GetString("Case.Appointments.DeleteTasks"),
                                    "\uEB84",
                                    "wk-icons.ttf"
                                ));


            }
            // Edit is always added, so the count is at least 1 here and the menu always opens.
            if (MenuItemsAppointments.Count > 0)
            {
                IsMenuAppointmentsOpened = true;
            }

        }

        /// <summary>
        /// Deletes OpenedAppointment on the server. When the response is not successful, nothing
        /// local changes and the confirmation stays open.
        /// </summary>
        private async Task ConfirmDeleteAppointmentsAsync()
        {

            await ExecuteWithLoadingAsync(async () =>
            {
                try
                {
                    // OpenedAppointment must be set before this runs. The delete call reads its Id
                    // before the null check further down.
                    var response = await calendarService.DeleteAppointmentAsync(OpenedAppointment.Id);
                    if (response.Success)
                    {
                        OpenShowDeleteAppointments(false);
                        if (OpenedAppointment != null)
                        {
                            // FirstOrDefault gives null when an appointment is missing from a
                            // list, and Remove(null) then returns false. Each of the three lists
                            // is therefore updated independently.
                            CalendarAppointment calendarAppointment = AppointmentsCalendarView.FirstOrDefault(it => it.Id == OpenedAppointment.Id);
                            AppointmentsCalendarView.Remove(calendarAppointment);
                            Appointment appointment = Appointments.FirstOrDefault(it => it.Id == OpenedAppointment.Id);
                            Appointments.Remove(appointment);
                            AgendaAppointments.Remove(AgendaAppointments.FirstOrDefault(x => x.App.Id == OpenedAppointment.Id));
                            // Once the last non-header entry of the deleted appointment's day is
                            // gone and exactly one header remains for that day, the header is kept
                            // and marked empty rather than removed. The day still shows, with an
                            // empty state.
                            if (AgendaAppointments.Count(it => it.App.StartingDateTime?.Date == OpenedAppointment.Start.Value.Date && !it.IsHeaderElement) == 0
                                && AgendaAppointments.Count(it => it.App.StartingDateTime?.Date == OpenedAppointment.Start.Value.Date && it.IsHeaderElement) == 1)
                            {
                                AgendaAppointment agendaAppointmentHeader = AgendaAppointments.FirstOrDefault(it => it.App.StartingDateTime?.Date == OpenedAppointment.Start.Value.Date && it.IsHeaderElement);
                                if (agendaAppointmentHeader != null)
                                {
                                    agendaAppointmentHeader.IsEmpty = true;
                                }

                            }
                            OpenedAppointment = null;
                        }


                        // The per-day calendar data for StartDate is reloaded with clear set to
                        // true after the deletion.
                        await appointmentService.SearchDaysOfCalendarAsync(true, StartDate, String.Empty, IdentityService.User.IdentityId);
                        // The total is lowered by hand by one and is not reloaded, so the count
                        // shown in search matches the list after a single removal.
                        calendarService.TotalAppointments = AppointmentsTotalCount - 1;
                        // The read-through property has no notification of its own, so the change
                        // is raised here.
                        OnPropertyChanged(nameof(AppointmentsTotalCount));
                        // Sending this message also reaches this view model's own handler, which
                        // reruns the search with clear set to true.
                        Messenger.Send(new SaveAppointmentHearingMessage(null));
                    }
                }
                catch (Exception e)
                {
                    await ShowTranslatedErrorAsync(e, "Case.Overview.Exception");
                }

            });
        }

        private void OpenShowDeleteAppointments(bool isVisible)
        {
            IsMenuDeleteAppointmentsConfirmOpened = isVisible;
        }

        private void ShowNewMenuAction(bool isVisible)
        {
            IsMenuActionOpened = isVisible;
        }

        /// <summary>
        /// Rebuilt on each opening, so a change in rights applies the next time the menu opens.
        /// Both entries depend on the same create right.
        /// </summary>
        private Task OpenNewMenuAsync()
        {
            MenuItemsAction.Clear();

            if (authorizationService.Contains("CreateAppointmentAndHearings"))
            {
                MenuItemsAction.Add(new ActionMenuItem<AddActionType>(
                                AddActionType.AddAppointment,
                                "ActionMenu_Appointment_Edit",
                                "CreateAppointmentAndHearings",
                                TranslationService.GetString("Case.Appointments.AddAppointment"),
                                    "\uEB91",
                                    "wk-icons.ttf"
                            ));
                MenuItemsAction.Add(new ActionMenuItem<AddActionType>(
                                AddActionType.AddHearing,
                                "ActionMenu_Hearing_Edit",
                                "CreateAppointmentAndHearings",
                                TranslationService.GetString("Case.Appointments.AddHearing"),
                                 "\uE9EE",
                                 "wk-icons.ttf"
                            ));
            }

            // The menu opens only when the user may create entries. Without that right the list
            // stays empty and the menu stays closed.
            ShowNewMenuAction(MenuItemsAction.Count > 0);

            return Task.CompletedTask;
        }

        /// <summary>
        /// Selecting an item does nothing. Appointments are acted on only through the explicit
        /// commands.
        /// </summary>
        protected override Task OnSelectedItemAsync(object item)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Opens the case behind an appointment. An AgendaAppointment matches none of the type
        /// checks, so OpenedAppointment stays null, the authorization check returns false, and
        /// nothing happens.
        /// </summary>
        private async Task GotoOverviewAsync(object objectAppointemnt)
        {
            await ExecuteWithLoadingAsync(async () =>
            {
                try
                {
                    OpenedAppointment = null;
                    if (objectAppointemnt is AppointmentItem appointmentItem)
                    {
                        long selectedAppointmentId = long.Parse(appointmentItem.Id.ToString());
                        OpenedAppointment = AppointmentsCalendarView.First(x => x.Id == selectedAppointmentId);
                    }
                    if (objectAppointemnt is Appointment appointment)
                    {
                        long selectedAppointmentId = appointment.Id;
                        OpenedAppointment = new CalendarAppointment(Appointments.First(x => x.Id == selectedAppointmentId));
                    }
                    // Unlike the other handlers, this one also accepts a CalendarAppointment as it
                    // is. The OpenCase action passes one.
                    if (objectAppointemnt is CalendarAppointment calendarAppointment)
                    {
                        OpenedAppointment = calendarAppointment;
                    }
                    if (await IsAuthorizedToOpenAppointmentCase(OpenedAppointment?.Case))
                    {
                        // The case id comes from the appointment and is passed with 0 as the
                        // second parameter.
                        await NavigationService.NavigateToAsync("CaseOverview", new CaseNavigationParameters(OpenedAppointment.Case.Id, 0));
                    }
                }
                catch (Exception e)
                {
                    await ShowErrorAsync(e);
                }

            });
        }
        /// <summary>
        /// The task's result is negated. The case can be opened only when CheckAuthorizationAsync
        /// yields false and the option flag is true. For example, false and true give true; true
        /// from the check gives false whatever the flag is.
        /// </summary>
        private async Task<bool> IsAuthorizedToOpenAppointmentCase(Case @case)
        {
            if (@case == null)
            {
                return false;
            }

            // Case authorization is checked even when IsAppointmentCaseOpenOptionEnable is false.
            // The flag is only applied after the await.
            Task<bool> isNotAuthorizedToViewCaseTask = authorizationService.CheckAuthorizationAsync(@case.Id, "Case", "View");

            return !await isNotAuthorizedToViewCaseTask && IsAppointmentCaseOpenOptionEnable;
        }

        /// <summary>
        /// Carries the current search text into the global search page.
        /// </summary>
        protected override async Task OnOpenGlobalSearchAsync()
        {
            await NavigationService.NavigateToAsync("GlobalSearch", new GlobalSearchNavigationParameters(SearchText));
        }

        /// <summary>
        /// Hook for the inherited paged loading. It passes clear through to LoadAppointmentsAsync.
        /// </summary>
        protected override async Task OnLoadItemsAsync(bool clear = false, CancellationToken cancellationToken = default)
        {
            // Paged search loading only runs while the search bar is visible.
            if (!ShowSearchBar)
            {
                return;
            }

            try
            {

                await LoadAppointmentsAsync(clear);
            }
            catch (Exception exc)
            {
                await ShowErrorAsync(exc);
            }
        }

        /// <summary>
        /// Runs the text search. With clear set to true it starts over; with false it fetches the
        /// next page. Each run sets the load-more threshold from the service's answer.
        /// </summary>
        private async Task LoadAppointmentsAsync(bool clear = false)
        {
            try
            {
                // While an agenda load is running, searching is skipped so the two loads do not
                // overlap.
                if (CurrentScheduleViewType == ScheduleViewType.Agenda && HeaderIndicatorIsVisible)
                {
                    return;
                }
                if (string.IsNullOrWhiteSpace(SearchText))
                {
                    return;
                }
                if (!clear)
                {
                    // The searching indicator is shown only for paging. A clearing load does not
                    // set it, but the finally block always resets it.
                    IsSearching = true;
                }
                if (await calendarService.CalendarSearchAsync(SearchText, new List<long> { IdentityService.User.IdentityId }, clear))
                {
                    // When the service reports more results, loading triggers again 5 items before
                    // the end. -1 stops any further load-more.
                    RemainingAppointmentsThreshold = 5;
                }
                else
                {
                    RemainingAppointmentsThreshold = -1;
                }
                // Raised by hand because both properties read through to the service.
                OnPropertyChanged(nameof(Appointments));
                OnPropertyChanged(nameof(AppointmentsTotalCount));


            }
            catch (Exception exc)
            {
                await ShowErrorAsync(exc);
            }
            finally
            {
                IsSearching = false;
            }
        }

        /// <summary>
        /// Set by SetListInfinite and LoadMoreItemsOnTop. Besides showing progress, it is the guard
        /// that other loads check.
        /// </summary>
        public bool HeaderIndicatorIsVisible
        {
            get => _headerIndicatorIsVisible;
            set
            {
                _headerIndicatorIsVisible = value;
                OnPropertyChanged();
            }
        }

        private bool _headerIndicatorIsVisible = false;
        /// <summary>
        /// The busy flag for bottom paging only. Top loads and full reloads do not check it.
        /// </summary>
        public bool FooterIndicatorIsVisible
        {
            get => _footerIndicatorIsVisible;
            set
            {
                _footerIndicatorIsVisible = value;
                OnPropertyChanged();
            }
        }

        private bool _footerIndicatorIsVisible = false;

        /// <summary>
        /// Read through from the service and filled by the agenda searches. The menu and delete
        /// handlers also find and remove entries here by App.Id.
        /// </summary>
        public ObservableCollection<AgendaAppointment> AgendaAppointments => appointmentService.AgendaAppointments;

        private DateTime topCurrentDate = DateTime.Today;
        public DateTime TopCurrentDate
        {
            get => topCurrentDate;
            set
            {

                SetProperty(ref topCurrentDate, value);
            }
        }


        private DateTime bottomCurrentDate = DateTime.Today;
        public DateTime BottomCurrentDate
        {
            get => bottomCurrentDate;
            set
            {

                SetProperty(ref bottomCurrentDate, value);
            }
        }

        private DateTime startingCurrentDate = DateTime.Today;
        public DateTime StartingCurrentDate
        {
            get => startingCurrentDate;
            set
            {

                SetProperty(ref startingCurrentDate, value);
            }
        }

        public AsyncRelayCommand LoadMoreItemsCommand { get; private set; }

        /// <summary>
        /// Loads the previous agenda page without a date. It runs in any view type. Because it
        /// shares the header flag with SetListInfinite, a top scroll during a full reload is
        /// dropped.
        /// </summary>
        public async Task LoadMoreItemsOnTop()
        {
            // The header indicator also works as a busy flag, so a new top load is ignored while
            // one is running.
            if (HeaderIndicatorIsVisible)
            {
                return;
            }
            try
            {
                HeaderIndicatorIsVisible = true;
                await Task.Delay(100);
                await appointmentService.SearchAgendaAppointmentsAsync(IdentityService.User.IdentityId, AgendaPageType.Previous, false);
            }
            catch (Exception exc)
            {
                await ShowErrorAsync(exc);
            }
            finally
            {
                HeaderIndicatorIsVisible = false;
            }
        }

        /// <summary>
        /// Loads the next agenda page. Outside Agenda the header flag is not checked. A top load
        /// and a bottom load can run at the same time, because they use different flags.
        /// </summary>
        public async Task LoadMoreItemsAtBottom()
        {
            // Bottom loads wait for any agenda load that uses the header indicator, and they never
            // run twice at once.
            if (CurrentScheduleViewType == ScheduleViewType.Agenda && HeaderIndicatorIsVisible)
            {
                return;
            }
            if (FooterIndicatorIsVisible)
            {
                return;
            }
            try
            {
                FooterIndicatorIsVisible = true;
                await Task.Delay(100);
                await appointmentService.SearchAgendaAppointmentsAsync(IdentityService.User.IdentityId, AgendaPageType.Next, false);
            }
            catch (Exception exc)
            {
                await ShowErrorAsync(exc);
            }
            finally
            {
                FooterIndicatorIsVisible = false;
            }
        }

    }
}
