/*
 * Translates between the app's TimeFormat values and the DevExpress TimeFormatMode that TimeEdit
 * uses, in both directions.
 */
using System;
using System.Globalization;
using DevExpress.XamarinForms.Editors;
using Xamarin.Forms;

namespace TelroVo.Core.Mobile.Abstractions.Controls.Forms.Converters
{
    internal class TimeFormatConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The unboxing cast throws if value is null or not a TimeFormat; any format other than
            // Hour12 or Hour24 becomes Auto.
            var format = (TimeFormat)value;
            return format switch
            {
                TimeFormat.Hour12 => TimeFormatMode.Hour12,
                TimeFormat.Hour24 => TimeFormatMode.Hour24,
                _ => TimeFormatMode.Auto,
            };
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var formatMode = (TimeFormatMode)value;
            // Hour12 and Hour24 come back as the matching TimeFormat values.
            return formatMode switch
            {
                TimeFormatMode.Hour12 => TimeFormat.Hour12,
                TimeFormatMode.Hour24 => TimeFormat.Hour24,
                _ => (object)TimeFormatMode.Auto,
            };
        }
    }
}
