/*
 * Formats a bound number with the "n" format. The ShowCurrencyType name passed as the converter
 * parameter decides whether the current user's currency sign goes to the right, to the left, or is
 * left out. The identity service is resolved once at construction, and its User is read on each
 * conversion that shows the sign.
 */
using System;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using Xamarin.Forms;

namespace Kleos.Mobile.Converters
{
    using System;
    using System.Globalization;
    using TelroVo.Core.Mobile.Abstractions;
    using TelroVo.Legal.Mobile.Models;

    public class CurrencyConverter : IValueConverter
    {
        private readonly IIdentityService identityService;

        public CurrencyConverter()
        {
            this.identityService = ServiceHost.Services.Resolve<IIdentityService>();
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string result = "";
            // The value is parsed from its ToString text, so it must not be null. Text that does
            // not parse leaves 0.
            double.TryParse(value.ToString(), out double outDouble);
            if (parameter != null)
            {
                // The parameter text must name a ShowCurrencyType member, or Enum.Parse throws.
                ShowCurrencyType parameterValue = Enum.Parse<ShowCurrencyType>(parameter.ToString());

                switch (parameterValue)
                {
                    case ShowCurrencyType.Right:
                        // Parsing and formatting use the thread's current culture, not the culture
                        // argument. Under en-US, 1234.5 becomes "1,234.50" followed by a space and
                        // the sign.
                        result = string.Format("{0:n}", outDouble) + ' ' + this.identityService.User.CurrencySign;
                        break;
                    case ShowCurrencyType.Left:
                        result = this.identityService.User.CurrencySign + ' ' + string.Format("{0:n}", outDouble);
                        break;
                    case ShowCurrencyType.Hidden:
                        result = string.Format("{0:n}", outDouble);
                        break;
                    default:
                        result = string.Format("{0:n}", outDouble);
                        break;
                }
            }
            else
            {
                result = string.Format("{0:n}", outDouble);
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
