/*
 * Turns a timesheet status into an alert colour resource, taken from the app's first merged
 * resource dictionary, or transparent for any other value.
 */
using System;
using System.Globalization;
using System.Linq;
using TelroVo.Legal.Mobile.Models;
using Xamarin.Forms;

using Color = Xamarin.Forms.Color;

namespace Kleos.Mobile.Converters
{
    /// <summary>
    /// Maps a timesheet status to an alert background; statuses other than Warning and Forbidden
    /// get the transparent alert key.
    /// </summary>
    public class TimesheetAlertColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is TimesheetStatus status)
            {
                // Only Warning and OverLimit have their own alert keys; any other status uses the
                // transparent alert key.
                string key = status switch
                {
                    TimesheetStatus.Warning => "WkAlertWarning",
                    TimesheetStatus.OverLimit => "WkAlertOverLimit",
                    _ => "WkAlertTransparent",
                };
                // Requires at least one merged dictionary containing the chosen key.
                return Application.Current.Resources.MergedDictionaries.First()[key];
            }

            return Color.Transparent;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Supports only one-way binding.
            throw new NotImplementedException();
        }
    }
}
