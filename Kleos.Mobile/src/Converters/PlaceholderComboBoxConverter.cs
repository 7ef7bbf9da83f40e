/*
 * Picks placeholder text from two bound values. The second value's text is shown only while the
 * first value is null; otherwise the result is an empty string.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Kleos.Mobile.Converters
{
    public class PlaceholderComboBoxConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            string placeHolder = string.Empty;
            if (values != null)
            {
                // Indexes 0 and 1 are read without a length check, so the binding must supply at
                // least two values. Example: [null, "Choose"] gives "Choose", and ["x", "Choose"]
                // gives "".
                if (values[0] == null && values[1] != null)
                {
                    string temp = values[1].ToString();
                    if (!string.IsNullOrWhiteSpace(temp))
                    {
                        return temp;
                    }
                }
            }

            return placeHolder;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
