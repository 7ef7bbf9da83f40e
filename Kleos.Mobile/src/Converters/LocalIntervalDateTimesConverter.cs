/*
 * Formats a start and an end DateTime from a multi-binding as one interval label, and shortens it
 * when both fall on the same calendar day.
 */
using System;
using System.Globalization;
using TelroVo.Core.Mobile.Abstractions;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using Xamarin.Forms;


namespace Kleos.Mobile.Converters
{
    public class LocalIntervalDateTimesConverter : IMultiValueConverter
    {
        private readonly ILocalizationService localizationService;

        public LocalIntervalDateTimesConverter()
        {
            localizationService = ServiceHost.Services.Resolve<ILocalizationService>();
        }



        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Expects the start at index 0 and the end at index 1. If either is not a DateTime,
            // the result is an empty string.
            var value = values[0];
            if (value is DateTime start)
            {
                value = values[1];
                if (value is DateTime end)
                {
                    // On the same day the date appears once, followed by both times, e.g. "<date>,
                    // 09:00 - 17:30" in a 24-hour culture. Otherwise each side carries its own
                    // date and time.
                    if (start.Year == end.Year && start.Month == end.Month && start.Day == end.Day)
                    {
                        return start.ToString("dd MMM yyyy") + ", " + start.ToString("t", localizationService.CurrentCultureInfo) + " - " + end.ToString("t", localizationService.CurrentCultureInfo);
                    }
                    return start.ToString("dd MMM yyyy") + " " + start.ToString("t", localizationService.CurrentCultureInfo) + " - " + end.ToString("dd MMM yyyy") + " " + end.ToString("t", localizationService.CurrentCultureInfo);
                }
            }
            return string.Empty;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
