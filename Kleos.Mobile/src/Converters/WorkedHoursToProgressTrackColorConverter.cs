/*
 * Colors a worked-hours progress track. The track is gray while worked minutes stay within the
 * workday duration and red once they exceed it; both colors come from the first merged resource
 * dictionary.
 */
using System;
using System.Globalization;
using System.Linq;
using TelroVo.Legal.Mobile.Models.Timesheets;
using Xamarin.Forms;

namespace Kleos.Mobile.Converters
{
    public class WorkedHoursToProgressTrackColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object result = Color.Transparent;

            if (value is TimesheetHoursDto hours)
            {
                string key = hours.TotalWorkedMinutes <= hours.WorkdayDurationMinutes
                    ? "WKProgressBarGray"
                    : "WKProgressBarRed";

                // If Resources, its dictionary list or the first dictionary is null, the
                // null-conditional chain stops before TryGetValue. In that case result keeps
                // Transparent.
                Application.Current.Resources?.MergedDictionaries?.FirstOrDefault()?.TryGetValue(key, out result);
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
