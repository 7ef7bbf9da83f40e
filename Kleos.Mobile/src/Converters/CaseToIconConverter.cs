/*
 * Chooses the case icon glyph string. A Case whose IsArchived is true gets one glyph. Everything
 * else, including a non-archived case, null or another type, gets the other glyph, so the result
 * is never null.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using TelroVo.Legal.Mobile.Models;

namespace Kleos.Mobile.Converters
{
    public class CaseToIconConverter : IValueConverter
    {
        #region Implementation of IValueConverter

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Case Caso && Caso?.IsArchived==true)
            {
                return "\uE3F5";
            }
            else
            {
                return "\uEBBC";
               
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
