/*
 * Code-behind for a timesheet page built around a Syncfusion calendar. When a binding-context
 * message arrives, the calendar's data, display month, week selection and handlers are wired to
 * the view model, and pull-to-refresh gets the view model's command. Double taps, popup opening
 * and popup item taps set or clear the view model's PopupEveneHandled flag. Pull-to-refresh is
 * switched on or off whenever the calendar cell row height or spacing changes.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.SfCalendar.XForms;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Helpers;
using TelroVo.Legal.Mobile.ViewModels;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class TimesheetPage : TelroVo.Core.Mobile.Abstractions.Views.WKContentPageBase
    {
        /// <summary>
        /// Assumes the calendar's first child is a PopupSettings whose CellSettings is a
        /// CalendarCellSettings; the direct cast throws otherwise.
        /// </summary>
        public TimesheetPage()
        {
            InitializeComponent();

            (((Syncfusion.SfCalendar.XForms.PopupSettings)Calendar.Children[0]).CellSettings as Syncfusion.SfCalendar.XForms.CalendarCellSettings).PropertyChanged += (d, i) => SetCalendarScrolling(Calendar, i);
        }

        /// <summary>
        /// Each change is pushed straight into CommentEditor.Placeholder, so the editor follows
        /// this page property.
        /// </summary>
        public static readonly BindableProperty PlaceHolderProperty = BindableProperty.Create(nameof(Placeholder), typeof(string), typeof(TimesheetPage), propertyChanged: (b, o, n) => ((TimesheetPage)b).CommentEditor.Placeholder = (string)n);
        public string Placeholder
        {
            get => (string)GetValue(PlaceHolderProperty);
            set => SetValue(PlaceHolderProperty, value);
        }

        void PmsPageBase_OnNotifyPage(object sender, DataMessage args)
        {
            // Only this message type is handled, and its Content must be a TimesheetViewModel or
            // the cast throws.
            if (args.Type == "TimesheetPageBindingContext")
            {
                var vm = (TimesheetViewModel)args.Content;
                Calendar.DataSource = vm.CalendarEvents;
                Calendar.ItemsSource = vm.CalendarEvents;
                DateTime dateTime = DateTimeHelper.GetCurrentTime();
                // Opens the calendar on the first day of the current month at midnight; 14:30 on
                // the 17th becomes 00:00 on the 1st.
                Calendar.DisplayDate = new DateTime(dateTime.Year, dateTime.Month, 1, 0, 0, 0);
                Calendar.CellBackgroundColor = Color.White;
                Calendar.SelectionView = CalendarSelectionView.Week;
                Calendar.SelectionChanged += vm.SelectionChanged;
                Calendar.SelectionDisabled += vm.SelectionChanging;
                SwipeRefresh.RefreshCommand = vm.SwipeRefresh;
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true after running the command stops the default back navigation; with no
            // command the platform handles it.
            var command = FindAddPage()?.BackButtonCommand;
            if (command == null) return false;
            command.Execute(null);
            return true;
        }

        void ScheduleDoubleTapped(System.Object sender, TappedEventArgs args)
        {
            int hour = DateTimeHelper.GetCurrentTime().Hour;
            // Proposes a one-hour slot starting at the current hour, e.g. 14 gives 14:00 to 15:00;
            // at hour 23 the end is 24:00.
            Calendar.ShowPopup(DateTime.Now, new TimeSpan(hour, 0, 0), new TimeSpan(hour + 1, 0, 0));
            ((TimesheetViewModel)BindingContext).PopupEveneHandled = true;
        }

        void CalendarPopupOpened(System.Object sender, PopupOpenEventArgs args)
        {
            // Reads the calendar's PopupEvent by property name; the flag is cleared only when an
            // event is present.
            CalendarInlineEvent result = Calendar.GetPropertyValue("PopupEvent") as CalendarInlineEvent;
            if (result != null)
            {
                ((TimesheetViewModel)BindingContext).PopupEveneHandled = false;
            }
        }

        void PopupEventItemTapped(System.Object sender, TappedEventArgs args)
        {
            ((TimesheetViewModel)BindingContext).PopupEveneHandled = true;
        }

        void SetCalendarScrolling(Syncfusion.SfCalendar.XForms.SfCalendar self, System.ComponentModel.PropertyChangedEventArgs args)
        {
            // Only row height and spacing affect whether the grid fits, so other property changes
            // are ignored.
            if (args.PropertyName != "RowHeight" && args.PropertyName != "ColumnSpacing") return;
            var cellSettings = self.Children[0] is PopupSettings popup ? popup.CellSettings as CalendarCellSettings : null;
            // Pull-to-refresh is enabled only when five rows plus four spacings fit within the
            // calendar height, so the cell grid is not taller than the view.
            SwipeRefresh.IsEnabled = cellSettings != null  && cellSettings.RowHeight * 5 + cellSettings.ColumnSpacing * 4 <= self.Height;
        }
    }
}
