using System;
using System.Globalization;
using TelroVo.Legal.Mobile.Models.Identities;
using Xamarin.Forms;

namespace Kleos.Mobile.Converters
{
    /// <summary>
    /// Unlisted command types, and values that are not ContactCommandType, fall through to an empty
    /// string, so no glyph is drawn.
    /// </summary>
    public class ContactTypeToIconConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is ContactCommandType)
            {
                var item = (ContactCommandType)value;

                switch (item)
                {
                    case ContactCommandType.Address:
                        return "\uEA8B";
                    case ContactCommandType.Skype:
                        return "\uE927";
                    case ContactCommandType.Telephone:
                        return "\uEA7F";
                    case ContactCommandType.MobilePhone:
                        return "\uEB73";
                    case ContactCommandType.Fax:
                        return "\uEB86";
                    case ContactCommandType.Email:
                        return "\uEB1F";

                }
            }
            return string.Empty;
        }

        public object ConvertBack (object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
