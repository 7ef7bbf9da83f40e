/*
 * Turns a bound value into a two-span label text: the value's text plus a trailing space, then a
 * red asterisk. It works one-way only, because ConvertBack throws.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace TelroVo.Core.Mobile.Abstractions.Controls.Forms.Converters
{
    public class LabelTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Convert.ToString gives an empty string for null, so a null value still yields a
            // space and the red asterisk.
            var formattedString = new FormattedString
            {
                Spans =
                {
                    new Span {Text = System.Convert.ToString(value) + " "},
                    new Span {Text = "*", ForegroundColor = Color.Red}
                }
            };

            return formattedString;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
