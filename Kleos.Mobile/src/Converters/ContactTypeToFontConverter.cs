/*
 * Picks the font family of a contact entry's icon. Address, Email, Telephone, MobilePhone and Fax
 * use "ICO-Wk", and Skype uses "ICO-Moon". Any other contact type, such as Generic, Messenger or
 * Website, and any value that is not a ContactType, return null.
 */
using System;
using System.Globalization;
using TelroVo.Legal.Mobile.Models.Identities;
using Xamarin.Forms;

namespace Kleos.Mobile.Converters
{
    public class ContactTypeToFontConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is ContactType)
            {
                var item = (ContactType)value;

                switch (item)
                {
                    case ContactType.Address:
                    case ContactType.Email:
                    case ContactType.Telephone:
                    case ContactType.MobilePhone:
                    case ContactType.Fax:
                        return "ICO-Wk";
                    case ContactType.Skype:
                        return "ICO-Moon";
                    default:
                        break;
                }
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
