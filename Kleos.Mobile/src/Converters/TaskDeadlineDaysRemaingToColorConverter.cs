/*
 * Colors a deadline by the whole days left until it. Today or later gets "WkLeftColor" and past
 * dates get "WkOverdueColor", both looked up in the first merged resource dictionary. Input that
 * is not a DateTime gives Transparent.
 */
using System;
using System.Globalization;
using System.Linq;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using Xamarin.Forms;

namespace Kleos.Mobile.Converters
{
    public class TaskDeadlineDaysRemaingToColorConverter : IValueConverter
    {
        private readonly ILocalizationService localizationService;

        public TaskDeadlineDaysRemaingToColorConverter()
        {
            localizationService = TelroVo.Core.Mobile.Abstractions.ServiceHost.Services.Resolve<ILocalizationService>();
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is DateTime dateTime)
            {
                // Both dates are cut to midnight, so the difference counts calendar days and
                // ignores the time of day. DateTime.Now supplies the device's local date.
                DateTime nextMonth = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day);
                DateTime dateNow = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                var timeSpan = nextMonth - dateNow;
                var days = (int)timeSpan.TotalDays;

                // The explicit 1, 0 and -1 arms give the same result as the default rule, which
                // sends 2 and above to the left color and -2 and below to overdue. Example: a
                // deadline yesterday gives days = -1 and the overdue color.
                string key = days switch
                {
                    1 => "WkLeftColor",
                    0 => "WkLeftColor",
                    -1 => "WkOverdueColor",
                    _ => days > 1 ? "WkLeftColor" : "WkOverdueColor",
                };
                return Application.Current.Resources.MergedDictionaries.First()[key];
            }

            return Color.Transparent;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
