/*
 * Builds a translated message about a deadline's days left or overdue. The whole-day count from
 * today picks one of five message keys set as properties, the key is translated, and the absolute
 * day count is formatted into the text. Input that is not a DateTime returns null.
 */
using System;
using System.Globalization;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using Xamarin.Forms;

namespace Kleos.Mobile.Converters
{
    public class TaskDeadlineDaysRemaingToStringConverter : IValueConverter
    {
        private readonly ITranslationService translationService;
        private readonly ILocalizationService localizationService;

        /// <summary>
        /// Each key's translated text may contain {0} for the number of days. A key that is never
        /// set reaches the translation service as null.
        /// </summary>
        public string DaysLeftMessageKey { get; set; }
        public string DayLeftMessageKey { get; set; }
        public string ZeroLeftMessageKey { get; set; }

        public string DayOverdueMessageKey { get; set; }
        public string DaysOverdueMessageKey { get; set; }


        public TaskDeadlineDaysRemaingToStringConverter()
        {
            translationService = TelroVo.Core.Mobile.Abstractions.ServiceHost.Services.Resolve<ITranslationService>();
            localizationService = TelroVo.Core.Mobile.Abstractions.ServiceHost.Services.Resolve<ILocalizationService>();
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is DateTime dateTime)
            {
                // Times are stripped from both dates, so the count is whole calendar days measured
                // against the device's local today.
                DateTime nextMonth = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day);
                DateTime dateNow = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                var timeSpan = nextMonth - dateNow;
                var days = (int)timeSpan.TotalDays;

                string key = days switch
                {
                    1 => DayLeftMessageKey,
                    0 => ZeroLeftMessageKey,
                    -1 => DayOverdueMessageKey,
                    _ => days > 1 ? DaysLeftMessageKey : DaysOverdueMessageKey,
                };

                // Example: a deadline three days ago gives days = -3, which picks
                // DaysOverdueMessageKey and formats 3 into it. Math.Abs keeps overdue counts
                // positive in the text.
                return string.Format(translationService.GetString(key), Math.Abs(days));
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
