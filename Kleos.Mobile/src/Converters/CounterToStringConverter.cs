/*
 * Formats a position counter in parentheses from two bound integers. values[0] is the current
 * position and values[1] the total, the reverse of BillingItemsCounterToStringConverter's order.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Kleos.Mobile.Converters
{
    public class CounterToStringConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            object value = values[1];

            if (value is int)
            {
                int total = (int)value;

                value = values[0];

                if (value is int)
                {
                    int current = (int)value;

                    // Shown only for more than three items and a positive position: current 2 of 5
                    // gives "(2/5)". A total of 3, or a current of 0, gives an empty string.
                    if (total > 3 && current > 0)
                    {
                        return string.Format("({0}/{1})", current, total);
                    }
                }
            }

            return string.Empty;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
