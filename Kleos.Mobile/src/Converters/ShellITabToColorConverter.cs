/*
 * Colors a shell tab from its index and the selected index. Equal indexes get the "WkBlue"
 * resource and unequal ones get "WkGray", both read from the first merged resource dictionary.
 * Non-int inputs give Transparent.
 */
using System;
using System.Linq;
using Xamarin.Forms;

namespace Kleos.Mobile.Converters
{
    public class ShellITabToColorConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                int value, selectedIndex;
                if (values[0] is int intValue)
                {
                    value = intValue;
                    if (values[1] is int intSelectedIndex)
                    {
                        selectedIndex = intSelectedIndex;
                        var colorKey = value == selectedIndex ? "WkBlue" : "WkGray";
                        // Only the first merged dictionary is searched. A missing key, an empty
                        // dictionary list or a short values array throws here; the catch swallows
                        // it and the method returns Transparent.
                        var color = Application.Current.Resources.MergedDictionaries.First()[colorKey];
                        return color;
                    }
                }
            }
            catch (Exception) { }

            return Color.Transparent;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
