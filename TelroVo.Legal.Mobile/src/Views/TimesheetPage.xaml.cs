/*
 * Code-behind for the timesheet page: it builds the list's item template and header in code, and
 * keeps the calendar on the view model's StartDate when the calendar shrinks to one week or when
 * Today is pressed.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Syncfusion.SfCalendar.XForms;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Views
{
    [WKView("Timesheet", typeof(TimesheetViewModel))]
    public partial class TimesheetPage : WKContentPageBase
    {

        #region Constructor

        public TimesheetPage()
        {
            InitializeComponent();
            timesheetsList.ItemTemplate = new DataTemplate(CreateTimesheetItemView);
            timesheetsList.Header = CreateTimesheetsHeaderTemplate();
        }

        #endregion


        private async void calendar_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Acts only when the week count changes to exactly one. It then waits 100 ms and
            // scrolls the calendar to StartDate.
            if (e.PropertyName == SfCalendar.NumberOfWeeksInViewProperty.PropertyName && calendar.NumberOfWeeksInView == 1)
            {
                await Task.Delay(100);
                calendar.NavigateTo(((TimesheetViewModel)this.BindingContext).StartDate);
            }
        }

        private async void Today_Clicked(object sender, EventArgs e)
        {
            var viewModel = ((TimesheetViewModel)this.BindingContext);
            // Collapses the calendar to a one-week month view on today's date, using the view
            // model's properties.
            viewModel.CurrentCalendarViewMode = ViewMode.MonthView;
            viewModel.HeightRequestCalendar = viewModel.collapsedCalendarHeight;
            viewModel.NumberOfWeeksInViewCalendar = 1;
            viewModel.StartDate = DateTime.Today;
            calendar.NavigateTo(viewModel.StartDate);
            // The refresh runs 100 ms after navigating to today.
            await Task.Delay(100);
            calendar.Refresh();

        }
    }
}
