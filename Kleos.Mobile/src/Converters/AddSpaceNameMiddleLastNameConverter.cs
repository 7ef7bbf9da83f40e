/*
 * One-way binding converter: a non-blank string gets a trailing space, so "Ann" becomes "Ann ".
 * Null, blank or non-string values become an empty string, and converting back throws
 * NotSupportedException.
 */
using Xamarin.Forms;

namespace Kleos.Mobile.Converters
{
    public class AddSpaceNameMiddleLastNameConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is string val)
            {
                if (!string.IsNullOrWhiteSpace(val))
                {
                    return val + " ";
                }

                return string.Empty;
            }

            return string.Empty;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }
    }
}
