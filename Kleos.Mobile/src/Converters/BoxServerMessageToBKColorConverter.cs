/*
 * Turns a server message type into the background colour of its message box by reading a resource
 * key from the application's first merged resource dictionary. Types 1 to 3 get their own key, and
 * any other int gets the "WkNoErrorBKColor" entry. A value that is not an int gives
 * Color.Transparent.
 */
using System;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace Kleos.Mobile.Converters
{
    public class BoxServerMessageToBKColorConverter : IValueConverter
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
                        key = "WkErrorBKColor";
                        break;

                    case 2:
                        key = "WkWarningBKColor";
                        break;

                    case 3:
                        key = "WkInfoBKColor";
                        break;

                    default:
                        key = "WkNoErrorBKColor";
                        break;
                }

                // Only the first merged dictionary is read; First() throws if the application has
                // none.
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
