/*
 * Picks the colour of a contact entry's icon from its ContactType. Skype uses the "SkypeIconColor"
 * resource, and every other contact type uses "AccentColor", both read from the application's
 * first merged resource dictionary.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using TelroVo.Legal.Mobile.Models.Identities;
using System.Linq;

namespace Kleos.Mobile.Converters
{
    public class ContactTypeToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                if (value is ContactType)
                {
                    var item = (ContactType)value;
                    switch (item)
                    {
                        case ContactType.Skype:
                            return App.Current.Resources.MergedDictionaries.First()["SkypeIconColor"];
                        default:
                            return App.Current.Resources.MergedDictionaries.First()["AccentColor"];
                    }

                }

                // A value that is not a ContactType gets Black. Any exception during the lookup,
                // such as having no merged dictionary, also ends in Black below.
                return Xamarin.Forms.Color.Black;
            }
            catch (Exception)
            {
            }

            return Xamarin.Forms.Color.Black;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
