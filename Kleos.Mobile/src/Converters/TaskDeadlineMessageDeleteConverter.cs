/*
 * Builds the confirmation text for deleting an appointment. One translated template is used when
 * the appointment has no linked tasks and another when it has some. Each template is filled with a
 * translated task-or-deadline label and the appointment's subject. Any other input gives an empty
 * string.
 */
using System;
using System.Globalization;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Legal.Mobile.Models;
using Xamarin.Forms;

using TelroVo.Legal.Mobile.Models.Calendar;

namespace Kleos.Mobile.Converters
{
    public class TaskDeadlineMessageDeleteConverter : IValueConverter
    {
        private readonly ITranslationService translationService;
        private readonly ILocalizationService localizationService;

        public TaskDeadlineMessageDeleteConverter()
        {
            translationService = TelroVo.Core.Mobile.Abstractions.ServiceHost.Services.Resolve<ITranslationService>();
            localizationService = TelroVo.Core.Mobile.Abstractions.ServiceHost.Services.Resolve<ILocalizationService>();
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string message = string.Empty;
            if (value is Appointment appointment)
            {
                // Every LinkedTasksCount other than zero, including a negative one, takes the
                // linked-task template in the else branch.
                if (appointment.LinkedTasksCount == 0)
                {
                    // {0} receives the "Case.Overview.Task" translation when the category is Task
                    // and "Case.Overview.Deadline" for every other category. {1} receives the
                    // subject. The else branch fills its template the same way.
                    message = string.Format(translationService.GetString("Case.Overview.LabelInfoDelete"),
                        appointment.TypeCategory == WKCalendarCategory.Task ? translationService.GetString("Case.Overview.Task") : translationService.GetString("Case.Overview.Deadline"),
                        appointment.Subject);
                }
                else
                {
                    message = string.Format(translationService.GetString("Case.Overview.LabelInfoDeleteLinkedTask"),
                        appointment.TypeCategory == WKCalendarCategory.Task ? translationService.GetString("Case.Overview.Task") : translationService.GetString("Case.Overview.Deadline"),
            appointment.Subject);
                }
            }

            return message;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
