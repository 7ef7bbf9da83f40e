/*
 * Maps a timesheet billing item's BillingItemTypeKind to an icon glyph string, one glyph per kind.
 * The Activity glyph also serves unlisted kinds and a DTO with no kind. A value that is not a
 * TimesheetBillingItemFormSaveDto gives null. BillingItemToFontFamilyConverter groups the same
 * kinds differently: there, Cost and Hours use "ICO-Moon" and the rest use "ICO-Wk".
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using TelroVo.Legal.Mobile.Models.Timesheets;

namespace Kleos.Mobile.Converters
{
    public class BillingItemToIconConverter : IValueConverter
    {
        #region Implementation of IValueConverter

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is TimesheetBillingItemFormSaveDto Item)
            {
                var itemKind = Item?.BillingItemTypeKind;
                if (itemKind != null)
                {
                    switch(itemKind.Value)
                    {
                        case BillingItemKind.Amount:
                            return "\uEA5F";
                        case BillingItemKind.Cost:
                            return "\uE917";
                        case BillingItemKind.Quantity:
                            return "\uEA5B";
                        case BillingItemKind.Hours:
                            return "\uE918";
                        case BillingItemKind.Activity:
                            return "\uEBAB";
                        default:
                            return "\uEBAB";

                    }
                }
                else
                {
                    // No kind set: same glyph as Activity and unknown kinds.
                    return "\uEBAB";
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
