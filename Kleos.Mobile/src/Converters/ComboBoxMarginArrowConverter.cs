/*
 * Selects the chevron icon style for a combo box through Utilities.GetStyleFromKey. A non-blank
 * string selects "WkComboBoxChevronDownIconCustomMargin". Null, whitespace or any non-string value
 * selects "WkComboBoxChevronDownIcon". The string's content matters only for this blank test.
 */
using System;
using System.Globalization;
using TelroVo.Core.Mobile.Abstractions.Helpers;
using Xamarin.Forms;

namespace Kleos.Mobile.Converters
{
    public class ComboBoxMarginArrowConverter : IValueConverter
    {
      #region Implemantation of IValueConverter

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is string key && !string.IsNullOrWhiteSpace(key))
            {
                return TelroVo.Core.Mobile.Abstractions.Helpers.Utilities.GetStyleFromKey("WkComboBoxChevronDownIconCustomMargin");
            }

            return TelroVo.Core.Mobile.Abstractions.Helpers.Utilities.GetStyleFromKey("WkComboBoxChevronDownIcon");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion       
    }
}
