/*
 * Chooses an icon-font glyph for a shell tab by comparing the tab's index with the selected index.
 * Each of tabs 0 through 4 has one glyph for the selected state and another for the unselected
 * state.
 */
using System;

namespace Kleos.Mobile.Converters
{
    public class ShellITabToIconConverter : Xamarin.Forms.IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string icon = string.Empty;
            try
            {
                if (values[0] is int value)
                {
                    if (values[1] is int selectedIndex)
                    {
                        bool isSelected = value == selectedIndex;
                        // Indexes outside 0 to 4 map to an empty string, and non-int inputs leave
                        // the string empty too. An exception from a short values array is
                        // swallowed, and the method still returns the empty string.
                        icon = value switch
                        {
                            0 => isSelected ? "\ue3ec" : "\uebbc",
                            1 => isSelected ? "\ue38a" : "\ueb5a",
                            2 => isSelected ? "\ue3c1" : "\ueb91",
                            3 => isSelected ? "\ue432" : "\uec02",
                            4 => isSelected ? "\ue40e" : "\uebde",
                            _ => string.Empty,
                        };
                    }
                }
            }
            catch (Exception) { }

            return icon;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
