/*
 * Shows a text only when a date is present, with values[0] as the date and values[1] as the text.
 * The text is returned when both are strings and the date is not blank. Otherwise the result is an
 * empty string.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Kleos.Mobile.Converters
{
    public class CalendarVisibiliyTextConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values[0] is string date)
            {
                if (values[1] is string text)
                {

                    if (!string.IsNullOrWhiteSpace(date))
                        return text;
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
