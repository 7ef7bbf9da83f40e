/*
 * Maps a ContactType to the single glyph string shown for a contact entry, with one fixed code
 * point for each listed kind. It works alongside ContactTypeToFontConverter, which sets ICO-Moon
 * for Skype and ICO-Wk for the rest, so each glyph here is drawn from the font that converter
 * picks.
 */
using System;
using System.Globalization;
using TelroVo.Legal.Mobile.Models.Identities;
using Xamarin.Forms;

namespace Kleos.Mobile.Converters
{
    /// <summary>
    /// Unlisted command types, and values that are not ContactType, fall through to an empty
    /// string, so no glyph is drawn.
    /// </summary>
    public class ContactTypeToIconConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The type test turns away null and boxed values of any other type before the unboxing
            // cast below.
            if (value is ContactType)
            {
                var item = (ContactType)value;

                switch (item)
                {
                    case ContactType.Address:
                        return "\uEA8B";
                    case ContactType.Skype:
                        return "\uE927";
                    case ContactType.Telephone:
                        return "\uEA7F";
                    case ContactType.MobilePhone:
                        return "\uEB73";
                    case ContactType.Fax:
                        return "\uEB86";
                    case ContactType.Email:
                        return "\uEB1F";

                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Reverse conversion throws, so only bindings that never write back to the source can use
        /// this converter.
        /// </summary>
        public object ConvertBack (object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
