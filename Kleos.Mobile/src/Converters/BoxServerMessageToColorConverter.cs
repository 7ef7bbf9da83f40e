/*
 * Turns a server message type into the foreground colour of its message box, read from the
 * application's first merged resource dictionary. It follows BoxServerMessageToBKColorConverter
 * case for case. Types 1 to 3 use "WkErrorColor", "WkWarningColor" and "WkInfoColor", any other
 * int uses "WkNoErrorColor", and a value that is not an int gives Color.Transparent.
 */
using System;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace Kleos.Mobile.Converters
{
    public class BoxServerMessageToColorConverter : IValueConverter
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

                string key;
                switch (messageType)
                {
                    case 1:
                        key = "WkErrorColor";
                        break;

                    case 2:
                        key = "WkWarningColor";
                        break;

                    case 3:
                        key = "WkInfoColor";
                        break;

                    default:
                        key = "WkNoErrorColor";
                        break;
                }

                // Only the first merged dictionary is consulted; First() throws if there is none.
                return App.Current.Resources.MergedDictionaries.First()[key];
            }

            return Xamarin.Forms.Color.Transparent;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
