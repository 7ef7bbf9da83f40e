/*
 * Builds the label for a billing item's amount field. It puts the identity service's current user
 * currency sign into the translated "BillingItem.Amount" template, whatever the bound value is.
 */
using System;
using System.Globalization;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Core.Mobile.Abstractions;
using Xamarin.Forms;

namespace Kleos.Mobile.Converters
{
    public class BillingItemToLabelAmountConverter : IValueConverter
    {
        private readonly ITranslationService translationService;
        private readonly IIdentityService identityService;

        /// <summary>
        /// Both services are resolved from ServiceHost once, when the converter is constructed, not
        /// on each conversion.
        /// </summary>
        public BillingItemToLabelAmountConverter()
        {
            this.translationService = ServiceHost.Services.Resolve<ITranslationService>();
            this.identityService = ServiceHost.Services.Resolve<IIdentityService>();
        }

        #region Implementation of IValueConverter

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                return string.Format(this.translationService.GetString("BillingItem.Amount"), this.identityService.User.CurrencySign);


            }
            catch
            {

            }

            // Any exception while formatting, such as a missing user or a malformed template,
            // lands here as an empty label.
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
