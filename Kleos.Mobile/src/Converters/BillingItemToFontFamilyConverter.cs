/*
 * Chooses the font family for a timesheet billing item's icon from its BillingItemTypeKind. Cost
 * and Hours use "ICO-Moon". Every other kind, and a missing kind, use "ICO-Wk". A value that is
 * not a TimesheetBillingItemFormSaveDto gives null.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using TelroVo.Legal.Mobile.Models.Timesheets;

namespace Kleos.Mobile.Converters
{
    public class BillingItemToFontFamilyConverter : IValueConverter
    {
        #region Implementation of IValueConverter

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is TimesheetBillingItemFormSaveDto Item)
            {
                // The pattern match already ensures Item is non-null, so the kind is null only
                // when the DTO carries no kind. That case falls back to "ICO-Wk" below.
                var itemKind = Item?.BillingItemTypeKind;
                if (itemKind != null)
                {
                    switch (itemKind.Value)
                    {
                        case BillingItemKind.Amount:
                        case BillingItemKind.Quantity:
                        case BillingItemKind.Activity:
                            return "ICO-Wk";
                        case BillingItemKind.Cost:
                        case BillingItemKind.Hours:
                            return "ICO-Moon";
                        default:
                            return "ICO-Wk";

                    }
                }
                else
                {
                    return "ICO-Wk";
                }

            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
