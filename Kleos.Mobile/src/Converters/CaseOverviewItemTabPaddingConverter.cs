/*
 * Gives a case overview tab item 24 units of right padding, or zero padding when the bound value
 * is true, which marks the last element.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Kleos.Mobile.Converters
{
    public class CaseOverviewItemTabPaddingConverter : IValueConverter
    {
        /// <summary>
        /// Both paddings are static and built once, so every converter instance shares them. A null
        /// or non-bool value gets this default.
        /// </summary>
        private static readonly Thickness DefaultPadding = new Thickness
        {
            Right = 24
        };

        private static readonly Thickness LastElementPadding = new Thickness();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool isLastElement && isLastElement)
            {
                return LastElementPadding;
            }

            return DefaultPadding;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
