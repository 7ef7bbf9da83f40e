/*
 * Renders worked hours as text. A translated template is fetched, and its {{workedHours}} and
 * {{workdayDuration}} placeholders are replaced with the preformatted worked and workday
 * durations. Any other input gives an empty string.
 */
using System;
using System.Globalization;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Legal.Mobile.Models.Timesheets;
using Xamarin.Forms;

namespace Kleos.Mobile.Converters
{
    public class WorkedHoursToStringConverter : IValueConverter
    {
        private readonly ITranslationService translationService;

        public WorkedHoursToStringConverter()
        {
            translationService = TelroVo.Core.Mobile.Abstractions.ServiceHost.Services.Resolve<ITranslationService>();
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string result = string.Empty;

            if (value is TimesheetHoursDto hours)
            {
                // Plain string Replace is used instead of string.Format, so braces elsewhere in
                // the template need no escaping. A placeholder the translation leaves out is
                // simply not shown.
                result = translationService
                    .GetString("WorkedHours.Counters", "{{workedHours}} on {{workdayDuration}}")
                    .Replace("{{workedHours}}", hours.TotalWorkedMinutesFormatted)
                    .Replace("{{workdayDuration}}", hours.WorkdayDurationMinutesFormatted);
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
