/*
 * Shows a billing items counter from two bound integers, where values[0] is the total and
 * values[1] the current position. While the total exceeds the current value it returns
 * "current/total": total 5 and current 2 give "2/5". Once they are equal, as with 3 and 3, it
 * returns the total itself as a boxed int, not a string.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Kleos.Mobile.Converters
{
    public class BillingItemsCounterToStringConverter : IMultiValueConverter
    {
        #region Implemantation of IMultiValueConverter

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                object value = values[0];

                if (value is int)
                {
                    int total = (int)value;

                    value = values[1];

                    if (value is int)
                    {
                        int current = (int)value;

                        if (total > current)
                        {
                            return string.Format("{0}/{1}", current, total);
                        }

                        return total;
                    }
                }
            }

            catch
            {
                
            }

            // Reached for non-int inputs or after a caught exception, such as fewer than two
            // values.
            return string.Empty;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
