/*
 * Formats a bound value as a price. The value is converted to decimal, prefixed with the current
 * user's currency sign from the identity service, and printed with two decimals and digit
 * grouping.
 */
using System;
using System.Globalization;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using Xamarin.Forms;

namespace Kleos.Mobile.Converters
{
    public class PriceConverter : IValueConverter
    {
        private readonly IIdentityService identityService;

        public PriceConverter()
        {
            identityService = TelroVo.Core.Mobile.Abstractions.ServiceHost.Services.Resolve<IIdentityService>();
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var money = (decimal)0;
            try
            {
                // A value that cannot be converted falls back to 0 and shows as "0.00". A null
                // value also converts to 0.
                money = System.Convert.ToDecimal(value, CultureInfo.InvariantCulture);
            }
            catch
            {
                money = (decimal)0;
            }

            // Parsing uses the invariant culture, but this output uses the current culture's
            // separators. Example: 1234.5 shows as "1,234.50" under an English culture.
            return identityService.User.CurrencySign + " " + money.ToString("#,###,###,##0.00");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
