/*
 * Returns a height of 147 for a UserInformation whose CountryCode is exactly "it", compared
 * ordinally and case-sensitively. Any other code, or any other value, gets 106.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using TelroVo.Core.Mobile.Abstractions.Models.Remote;

namespace Kleos.Mobile.Converters
{
    public class CountryToHeightHearingConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var height = 106;
            if (value is UserInformation user)
            {
                height = user.CountryCode == "it" ? 147 : 106;
            }
            return height;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
