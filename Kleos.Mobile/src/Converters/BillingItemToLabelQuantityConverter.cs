/*
 * Builds the label for a billing item's quantity field by formatting the translated
 * "BillingItem.Quantity" template with the item's BillingItemCategoryUnit. Only items whose
 * BillingCategoryKind is Quantity or Active get a label. Any other kind, a null kind, a value of
 * another type, or an exception while formatting all give an empty string.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Core.Mobile.Abstractions;
using TelroVo.Legal.Mobile.Models.Timesheets;

namespace Kleos.Mobile.Converters
{
    public class BillingItemToLabelQuantityConverter : IValueConverter
    {
        private readonly ITranslationService translationService;

        /// <summary>
        /// The translation service is resolved once at construction, not per conversion.
        /// </summary>
        public BillingItemToLabelQuantityConverter()
        {
            this.translationService = ServiceHost.Services.Resolve<ITranslationService>();
        }

        #region Implementation of IValueConverter

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                if (value is TimesheetBillingItemFormSaveDto Item)
                {
                    var Category = Item?.BillingCategoryKind;
                    if (Category != null)
                    {
                        switch (Category.Value)
                        {
                            case BillingCategoryKind.Quantity:
                            case BillingCategoryKind.Active:
                                // With a template such as "Quantity ({0})" and a unit of "km", the
                                // label reads "Quantity (km)".
                                return string.Format(this.translationService.GetString("BillingItem.Quantity"), Item.BillingItemCategoryUnit);
                        }
                    }
                    
                }

                return string.Empty;
            }

            catch
            {

            }

            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
