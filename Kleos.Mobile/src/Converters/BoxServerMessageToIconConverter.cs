/*
 * Maps a server message type of 1, 2 or 3 to its icon glyph string. Any other int, or a value that
 * is not an int, gives null.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Kleos.Mobile.Converters
{
    public class BoxServerMessageToIconConverter : IValueConverter
    {
        #region Implemantation of IValueConverter

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            //Error = 1,
            //Warning = 2,      
            //Info = 3

            if (value is int)
            {
                int messageType = (int)value;

                return messageType switch
                {
                    1 => "\uE3C9",
                    2 => "\uE426",
                    3 => "\uE425",
                    _ => null,
                };
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
