/*
 * Drives a calendar screen that combines a month calendar, a scheduler and an agenda list, keeping
 * the calendar's selected date in step with the agenda item tracked as first visible. The
 * constructor subscribes to list and scroll events and assigns the templates. Scroll offsets feed
 * the scrollUp and scrollDown counters, which the item appearing and disappearing handlers use to
 * update firstVisibleItem. When scrolling goes idle, the calendar selects that item's date. Day
 * changes go through SelectedCalendarDayAsync, and most handlers do nothing while the view model
 * reports SelectingDay.
 */
using DevExpress.XamarinForms.Scheduler;
using Syncfusion.ListView.XForms;
using Syncfusion.ListView.XForms.Control.Helpers;
using Syncfusion.SfCalendar.XForms;
using Syncfusion.XForms.EffectsView;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Services.Notifications;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Models.Appointments;
using TelroVo.Legal.Mobile.Models.FollowUps;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;
using Device = Xamarin.Forms.Device;
using BindableLayout = Xamarin.Forms.BindableLayout;
using DataTemplate = Xamarin.Forms.DataTemplate;
using ScrolledEventArgs = Xamarin.Forms.ScrolledEventArgs;

namespace TelroVo.Legal.Mobile.Views
{
    [WKView("Calendar", typeof(CalendarViewModel))]
    public partial class CalendarPage : WKContentPageBase
    {
        /// <summary>What a template built in code hands a static resource: the element and its parents, whose resources hold the key.</summary>
        private sealed class ServiceProvider : IServiceProvider
        {
            private readonly XamlServiceProvider provider = new XamlServiceProvider();

            /// <summary>
            /// Registers an IProvideValueTarget built from the given parents, so a resource lookup
            /// made through this provider can search their resources.
            /// </summary>
            public ServiceProvider(object[] parents) => provider.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(parents, null, null));

            public object GetService(Type serviceType) => provider.GetService(serviceType);
        }

        private sealed partial class ag
        {
            internal object[] parentValues;
        }

        private CalendarViewModel vm;

        /// <summary>
        /// Set to true on the first scroll event with a non-zero offset. Nothing in this class sets
        /// it back to false.
        /// </summary>
        public bool isScrolled = false;

        private VisualContainer visualContainer;

        private HeaderItem headerItem;

        private FooterItem footerItem;

        private AgendaAppointment firstVisibleItem;

        /// <summary>
        /// Last non-zero vertical offset seen, compared with the next one to tell the scroll
        /// direction.
        /// </summary>
        private double previousOffset;

        private ExtendedScrollView scrollview;

        /// <summary>
        /// Number of consecutive scroll events moving up. Each up event clears scrollDown, and each
        /// down event clears this. For offsets 100, 80, 60, scrollUp ends at 2 and scrollDown at 0.
        /// </summary>
        private int scrollUp = 0;

        private int scrollDown = 0;

        public CalendarPage()
        {
            this.InitializeComponent();
            this.AgendaListView.Loaded += this.AgendaListView_Loaded;
            this.AgendaListView.ScrollStateChanged += this.AgendaListView_ScrollStateChanged;
            // The list's inner scroll view is cast to the Xamarin.Forms ScrollView type so its
            // Scrolled event can be handled.
            this.scrollview = SfListViewHelper.GetScrollView(this.AgendaListView);
            ((Xamarin.Forms.ScrollView)this.scrollview).Scrolled += this.Scrollview_Scrolled;
            this.visualContainer = SfListViewHelper.GetVisualContainer(this.AgendaListView);
            BindableLayout.SetItemTemplate(this.ScheduleOptions, new DataTemplate(this.LoadDataTemplate));
            this.scheduler.AppointmentTemplate = new DataTemplate(this.LoadAppointmentDataTemplate);
            this.scheduler.AllDayAppointmentTemplate = this.CreateAppointmentTemplate();
            this.scheduler.HeaderItemTemplate = new DataTemplate(this.CreateDayHeaderTemplate);
            this.AgendaListView.FooterTemplate = this.CreateFooterTemplate();
            this.SearchAppointmentsList.ItemTemplate = this.CreateAppointmentItemTemplate();
            this.SearchAppointmentsList.HeaderTemplate = new DataTemplate(new ag { parentValues = new object[] { this } }.LoadDataTemplate);
            this.SearchAppointmentsList.EmptyViewTemplate = this.CreateSearchAnywhereTemplate();
            // Taken from the BindingContext as it is at the end of construction. It is null if
            // that context is not a CalendarViewModel, which is why most handlers use
            // null-conditional access.
            this.vm = this.BindingContext as CalendarViewModel;
        }

        private void AgendaListView_Loaded(object sender, ListViewLoadedEventArgs e)
        {
            // First() throws if the container holds no HeaderItem when the list finishes loading.
            // The same applies to the FooterItem below.
            this.headerItem = this.visualContainer.Children.OfType<HeaderItem>().First();
            this.footerItem = this.visualContainer.Children.OfType<FooterItem>().First();
            this.headerItem.PropertyChanged += this.HeaderItem_PropertyChanged;
        }

        private void AgendaListView_ScrollStateChanged(object sender, ScrollStateChangedEventArgs e)
        {
            // When a calendar exists and the view is not Agenda, scroll position does not drive
            // the selected date.
            if (this.calendar != null && this.vm?.CurrentScheduleViewType != ScheduleViewType.Agenda)
                return;
            // A comparison with false is not true when vm is null, so nothing happens without a
            // view model.
            if (this.vm?.SelectingDay == false && e.ScrollState == ScrollState.Idle)
            {
                if (this.firstVisibleItem?.App?.StartingDateTime != null)
                    this.calendar.SelectedDate = this.firstVisibleItem.App.StartingDateTime;
            }
        }

        private void calendar_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.vm?.SelectingDay == false)
            {
                // Whenever the selection changes outside day selection, the calendar is moved back
                // to the view model's StartDate.
                this.calendar.NavigateTo(this.vm.StartDate);
            }
        }

        private async void calendar_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.vm?.SelectingDay == false)
            {
                // Reacts only when the calendar switches to a one-week view. Navigation to
                // StartDate then runs after a 100 ms pause.
                if (e.PropertyName == SfCalendar.NumberOfWeeksInViewProperty.PropertyName && this.calendar.NumberOfWeeksInView == 1)
                {
                    await Task.Delay(100);
                    this.calendar.NavigateTo(this.vm.StartDate);
                }
            }
        }

        private async void Scheduler_Tap(object sender, SchedulerGestureEventArgs e)
        {
            // Taps on empty slots carry no appointment and are ignored. Taps on an appointment
            // open its menu command.
            if (e.AppointmentInfo?.Appointment != null)
                await this.vm.OpenMenuAppointmentsCommand.ExecuteAsync(e.AppointmentInfo.Appointment);
        }

        private async void Today_Clicked(object sender, EventArgs e)
        {
            await this.SelectedCalendarDayAsync(DateTime.Today, true, true);
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // Returns before the day reload when the notification service call returns true.
            if (NotificationService.WaitReceivePushCalendarAndroidBug())
                return;

            if (this.calendar != null)
                await this.SelectedCalendarDayAsync(!this.calendar.SelectedDate.HasValue ? DateTime.Today : this.calendar.SelectedDate.Value, true, true);
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        private void HeaderItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.calendar != null && this.vm?.CurrentScheduleViewType != ScheduleViewType.Agenda)
                return;
            // More items load at the top only when the header reports a Visibility change, is
            // visible, the user has scrolled and no day selection is in progress.
            if (e.PropertyName == "Visibility" && ((ListViewItem)this.headerItem).Visibility && this.isScrolled && !this.vm.SelectingDay)
            {
                this.LoadMoreOnTop();
            }
        }

        private async void LoadMoreOnTop()
        {
            await this.vm.LoadMoreItemsOnTop();
        }

        private void Scrollview_Scrolled(object sender, ScrolledEventArgs e)
        {
            // A zero offset leaves the counters and previousOffset unchanged.
            if (e.ScrollY == 0)
                return;
            this.isScrolled = true;

            // An equal offset counts as upward movement.
            if (this.previousOffset >= e.ScrollY)
            {
                this.scrollDown = 0;
                this.scrollUp += 1;
            }
            else
            {
                this.scrollUp = 0;
                this.scrollDown += 1;
            }
            this.previousOffset = e.ScrollY;
        }

        private void ListView_ItemAppearing(object sender, ItemAppearingEventArgs e)
        {
            if (this.scrollUp > 0)
            {
                //Si el que hace aparecer el objeto es de un día posterior al primer elemento visible lo ignoro.
                var item = e.ItemData as AgendaAppointment;
                // The date check applies only from the second consecutive upward event. For
                // example, if the first visible item is on 10 March and an item on 12 March
                // appears, diff.Days is 2 and the item is ignored. An item on 9 March is passed
                // on.
                if (this.scrollUp > 1 && item != null)
                {
                    var date1 = item.App?.StartingDateTime;
                    if (date1 != null)
                    {
                        if (this.firstVisibleItem != null && this.firstVisibleItem.App?.StartingDateTime != null)
                        {
                            var date = item.App.StartingDateTime.Value.Date;
                            var date2 = this.firstVisibleItem.App.StartingDateTime.Value.Date;

                            var diff = date - date2;
                            if (diff.Days > 0)
                                return;
                        }
                    }
                }

                // A skip of 0 makes the appearing item itself the candidate for first visible
                // item.
                this.ManageFirstVisibleItem(e.ItemData as AgendaAppointment, 0);
            }
        }

        private void ListView_ItemDisappearing(object sender, ItemDisappearingEventArgs e)
        {
            if (this.scrollDown > 0)
            {
                // While scrolling down, the disappearing item has left the top, so a skip of 1
                // makes the item after it the candidate.
                this.ManageFirstVisibleItem(e.ItemData as AgendaAppointment, 1);
            }
        }

        /// <summary>
        /// Resolves the candidate's index in AgendaAppointments and moves firstVisibleItem to index
        /// plus itemToSkip. The update is queued on the main thread, and any exception is shown
        /// through the view model.
        /// </summary>
        private void ManageFirstVisibleItem(AgendaAppointment ItemData, int itemToSkip)
        {
            if (this.calendar != null && this.vm?.CurrentScheduleViewType != ScheduleViewType.Agenda)
                return;
            if (this.vm.SelectingDay || ItemData == null)
                return;

            if (this.vm?.AgendaAppointments != null)
            {
                if (this.vm?.AgendaAppointments.Count > 0)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        try
                        {
                            var index = this.vm.AgendaAppointments.IndexOf(ItemData);
                            // An index of 0, or -1 when the item is not in the list, leaves
                            // firstVisibleItem unchanged.
                            if (index > 0)
                            {
                                var newIndex = index + itemToSkip;
                                // Keeps the new index inside the list. With 5 items, index 3 plus
                                // skip 1 gives 4, which is accepted. Index 4 plus skip 1 gives 5,
                                // and 5 >= 6 is false, so nothing changes.
                                if (newIndex > 0 && this.vm.AgendaAppointments.Count() >= newIndex + 1)
                                {
                                    this.firstVisibleItem = this.vm.AgendaAppointments[newIndex];
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            await this.vm.ShowErrorAsync(ex);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Optionally sets the calendar selection, moves the calendar to the date, then has the
        /// view model load that day. IsBusy is true from before the move until SelectDay completes.
        /// </summary>
        private async Task SelectedCalendarDayAsync(DateTime selectedDate, bool setSelectedDate = true, bool navigateToSelectedDate = true)
        {
            if (setSelectedDate)
                this.calendar.SelectedDate = selectedDate;

            this.vm.IsBusy = true;
            if (navigateToSelectedDate)
                this.calendar.NavigateTo(selectedDate);
            else if (this.calendar.DisplayDate != selectedDate)
                this.calendar.DisplayDate = selectedDate;

            await this.vm.SelectDay(selectedDate);
            this.vm.IsBusy = false;
        }

        private async void calendar_OnCalendarTappedAsync(object sender, CalendarTappedEventArgs e)
        {
            // A tapped date is both selected and navigated to before the day loads.
            await this.SelectedCalendarDayAsync(e.DateTime, true, true);
        }

        private async void SfEffectsView_TouchDown(object sender, EventArgs e)
        {
            if (this.vm != null)
            {
                try
                {
                    // The menu item comes from the touched view's TouchDownCommandParameter.
                    // Anything that is not a MenuItem<SingleAction> is ignored.
                    var menuItem = (sender as SfEffectsView).TouchDownCommandParameter as MenuItem<SingleAction>;
                    if (menuItem != null)
                    {
                        await this.vm.ScheduleOptionSelectItemAsync(menuItem);

                        // After the option is applied, the current date, or today if none is
                        // selected, is selected again so the day reloads.
                        await this.SelectedCalendarDayAsync(!this.calendar.SelectedDate.HasValue ? DateTime.Today : this.calendar.SelectedDate.Value, true, true);
                    }
                }
                catch (Exception ex)
                {
                    await this.vm.ShowErrorAsync(ex);
                }
            }
        }
    }
}
