/*
 * Turns a DateTime into display text whose shape is chosen by the Date, Time, Format and
 * TodayString properties. The date-and-time forms take their culture from the localization
 * service. Both services are resolved once, when the converter is constructed. Values that are not
 * DateTime are returned unchanged.
 */
using System;
using System.Globalization;
using TelroVo.Core.Mobile.Abstractions;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using Xamarin.Forms;

namespace Kleos.Mobile.Converters
{
    public class LocalDateTimeConverter : IValueConverter
    {
        private readonly ITranslationService translationService;
        private readonly ILocalizationService localizationService;

        public bool Date { get; set; }

        public bool Time { get; set; }

        public string Format { get; set; }

        /// <summary>
        /// Translation key shown in place of the date when the value falls on the current calendar
        /// day. It is ignored when empty.
        /// </summary>
        public string TodayString { get; set; }

        public LocalDateTimeConverter()
        {
            translationService = ServiceHost.Services.Resolve<ITranslationService>();
            localizationService = ServiceHost.Services.Resolve<ILocalizationService>();
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is DateTime currentDateTime)
            {
                // Only year, month and day are compared with the local clock, so any time on
                // today's date counts as today.
                var isToday = currentDateTime.Year == DateTime.Now.Year && currentDateTime.Month == DateTime.Now.Month &&
                                currentDateTime.Day == DateTime.Now.Day;

                if (Date || Time)
                {
                    var date = isToday && !string.IsNullOrEmpty(TodayString)
                        ? translationService.GetString(TodayString)
                        : currentDateTime.ToString("dd MMM yyyy", localizationService.CurrentCultureInfo);
                    var time = currentDateTime.ToString("t", localizationService.CurrentCultureInfo);

                    // With both flags set the result looks like "<date>, <time>", with the time in
                    // the culture's short pattern.
                    if (Date && Time)
                        return date + ", " + time;
                    if (Date)
                        return date ?? "";
                    if (Time)
                        return time ?? "";

                    return date + ", " + time;
                }

                // Format is used only when neither Date nor Time is set. It is applied with the
                // current thread culture.
                if (!string.IsNullOrWhiteSpace(Format))
                    return currentDateTime.ToString(Format);

                // Fallback: day-month-year in the current thread culture, followed by the short
                // time in the localization culture.
                return currentDateTime.ToString("dd MMM yyyy") + ", " + currentDateTime.ToString("t", localizationService.CurrentCultureInfo);
            }

            return value;
        }

        /// <summary>
        /// The text can't be read back into a date: a two-way property (the case details cards)
        /// leaves its source as it is.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
