/*
 * Turns worked hours into a progress value from 0 to 100 by dividing the smaller of worked and
 * workday minutes by the larger.
 */
using System;
using System.Globalization;
using TelroVo.Legal.Mobile.Models.Timesheets;
using Xamarin.Forms;

namespace Kleos.Mobile.Converters
{
    public class WorkedHoursToProgressValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is TimesheetHoursDto hours)
            {
                double total = Math.Min(hours.TotalWorkedMinutes, hours.WorkdayDurationMinutes);
                double max = Math.Max(hours.TotalWorkedMinutes, hours.WorkdayDurationMinutes);
                // Example: 240 worked of 480 gives 50, while 600 worked of 480 gives 80, so
                // overtime never exceeds 100. A zero maximum returns 0 instead of dividing by
                // zero.
                return max > 0 ? total * 100 / max : 0;
            }

            return 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
