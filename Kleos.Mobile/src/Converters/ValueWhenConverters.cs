using System;
using System.Globalization;
using TelroVo.Core.Mobile.Abstractions;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using Xamarin.Forms;

namespace Kleos.Mobile.Converters
{
    /// <summary>
    /// Gives Value when the bound value equals When, and Otherwise in every other case.
    /// </summary>
    public class ValueWhenConverter : IValueConverter
    {
        public object When { get; set; }
        public object Value { get; set; }
        public object Otherwise { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Equals(value, When) ? Value : Otherwise;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Value and Otherwise are translation keys; When defaults to true, so a flag picks the text.
    /// </summary>
    public class ValueWhenWithTranslatorConverter : ValueWhenConverter, IValueConverter
    {
        public ValueWhenWithTranslatorConverter()
        {
            When = true;
        }

        public new object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var key = base.Convert(value, targetType, parameter, culture) as string;
            return key == null ? null : ServiceHost.Services.Resolve<ITranslationService>().GetString(key);
        }
    }
}
