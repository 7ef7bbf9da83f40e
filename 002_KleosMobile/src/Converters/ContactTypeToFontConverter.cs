using System;
using System.Globalization;
using TelroVo.Legal.Mobile.Models.Identities;
using Xamarin.Forms;

namespace Kleos.Mobile.Converters
{
    /// <summary>
    /// Must agree with ContactTypeToIconConverter: the Skype glyph comes from ICO-Moon and the
    /// others from ICO-Wk.
    /// </summary>
    public class ContactTypeToFontConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is ContactCommandType)
            {
                var item = (ContactCommandType)value;

                switch (item)
                {
                    case ContactCommandType.Address:
                    case ContactCommandType.Email:
                    case ContactCommandType.Telephone:
                    case ContactCommandType.MobilePhone:
                    case ContactCommandType.Fax:
                        return "ICO-Wk";
                    case ContactCommandType.Skype:
                        return "ICO-Moon";
                    default:
                        break;
                }
            }
            // Unlisted command types and other inputs get null.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
