/*
 * Formats an hour amount from a multi-binding for display, either as a two-decimal number or as
 * hours and minutes, with " h" appended in both cases.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Kleos.Mobile.Converters
{
    public class HourToStringConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var hours = default(decimal);
            var alwaysDecimal = true;

            if (values != null)
            {
                // The last decimal and the last bool in values win. Other types are ignored, so
                // when no bool is bound the decimal form is used.
                foreach (var item in values)
                {
                    if (item is decimal)
                    {
                        var param = (decimal)item;
                        hours = param;
                    }

                    if (item is bool)
                    {
                        var option = (bool)item;
                        alwaysDecimal = option;
                    }
                }
            }

            // Example: 1.5 gives "1.50 h". The invariant culture keeps the separator a dot.
            if (alwaysDecimal)
                return $"{string.Format(CultureInfo.InvariantCulture, "{0:0.00}", Math.Round(hours, 2))} h";
            
            var ts = TimeSpan.FromHours(decimal.ToDouble(hours));

            // The cast truncates total minutes before the integer division and remainder. 1.25
            // hours is 75 minutes, giving 1 and 15, shown as "1:15 h". 1 hour gives 1 and 0,
            // padded below to "1:00 h".
            var hour = (int) ts.TotalMinutes / 60;
            var min = (int) ts.TotalMinutes % 60;

            return $"{(min < 10 ? $"{hour}:0{min}" : $"{hour}:{min}")} h";
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
