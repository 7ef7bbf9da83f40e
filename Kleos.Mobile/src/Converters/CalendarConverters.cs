/*
 * Turns calendar values into localized display strings for Xamarin.Forms bindings. Each converter
 * gets its translation service from the global ServiceHost container when it is constructed, so
 * that container must be set up before XAML creates any of these converters. Convert looks up text
 * by resource key and sometimes fills format placeholders with fields of the bound value. Input of
 * an unexpected type gives an empty string or a generic fallback text. ConvertBack throws in every
 * converter, so they suit only one-way bindings.
 */
using System;
using System.Globalization;
using TelroVo.Core.Mobile.Abstractions;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using Xamarin.Forms;

namespace Kleos.Mobile.Converters
{
    /// <summary>
    /// Builds an agenda header of the form "prefix - day month", where the prefix is a relative day
    /// word or a long weekday name.
    /// </summary>
    public class DateToAgendaConverter : IValueConverter
    {
        private readonly ITranslationService translationService;
        public DateToAgendaConverter()
        {
            this.translationService = ServiceHost.Services.Resolve<ITranslationService>();
        }
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var result = string.Empty;
            var prefix = string.Empty;
            if (value is DateTime)
            {
                var date = (DateTime)value;
                // DateTime.Now is local time, and both sides of each comparison use .Date, so the
                // time of day never affects the result.
                var now = DateTime.Now;
                // Today, Yesterday and Tomorrow are checked before the weekday switch, so a date
                // within one day of now never shows its weekday name. For example, if now is a
                // Wednesday, the next day gives the Tomorrow text. A date two days later, a
                // Friday, gives the FridayLong text.
                if(now.Date == date.Date)
                {
                    prefix = translationService.GetString("General.Scheduler.Today");
                }
                else if(now.Date.AddDays(-1) == date.Date)
                {
                    prefix = translationService.GetString("General.Scheduler.Yesterday");
                }
                else if (now.Date.AddDays(1) == date.Date)
                {
                    prefix = translationService.GetString("General.Scheduler.Tomorrow");
                }
                else
                    prefix = date.DayOfWeek switch
                    {
                        DayOfWeek.Monday => translationService.GetString("General.Scheduler.MondayLong"),
                        DayOfWeek.Tuesday => translationService.GetString("General.Scheduler.TuesdayLong"),
                        DayOfWeek.Wednesday => translationService.GetString("General.Scheduler.WednesdayLong"),
                        DayOfWeek.Thursday => translationService.GetString("General.Scheduler.ThursdayLong"),
                        DayOfWeek.Friday => translationService.GetString("General.Scheduler.FridayLong"),
                        DayOfWeek.Sunday => translationService.GetString("General.Scheduler.SundayLong"),
                        DayOfWeek.Saturday => translationService.GetString("General.Scheduler.SaturdayLong"),
                        _ => translationService.GetString("General.Scheduler.Day"),
                    };
                // The month name comes from date.ToString("MMMM"), which uses the current thread
                // culture rather than the culture argument. A Thursday, 5 March gives "<translated
                // Thursday> - 5 March" under an English culture.
                result = $"{prefix} - {date.Date.Day} {date.ToString("MMMM")}";
            }
            // A value that is not a DateTime, including null, produces an empty string.
            return result;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }
    /// <summary>
    /// Maps a bare DayOfWeek value to its translated name, using the keys without the "Long"
    /// suffix. Any other input gives an empty string.
    /// </summary>
    public class DayNameTranslationConverter : IValueConverter
    {
        private readonly ITranslationService translationService;
        public DayNameTranslationConverter()
        {
            this.translationService = ServiceHost.Services.Resolve<ITranslationService>();
        }
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var result = string.Empty;
            if (value is DayOfWeek)
            {
                var date = (DayOfWeek)value;
                result = date switch
                {
                    DayOfWeek.Monday => translationService.GetString("General.Scheduler.Monday"),
                    DayOfWeek.Tuesday => translationService.GetString("General.Scheduler.Tuesday"),
                    DayOfWeek.Wednesday => translationService.GetString("General.Scheduler.Wednesday"),
                    DayOfWeek.Thursday => translationService.GetString("General.Scheduler.Thursday"),
                    DayOfWeek.Friday => translationService.GetString("General.Scheduler.Friday"),
                    DayOfWeek.Sunday => translationService.GetString("General.Scheduler.Sunday"),
                    DayOfWeek.Saturday => translationService.GetString("General.Scheduler.Saturday"),
                    _ => translationService.GetString("General.Scheduler.Day"),
                };
            }
            return result;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }
    /// <summary>
    /// Formats a remaining-days count with either a singular or a plural message chosen from keys
    /// supplied by the binding markup.
    /// </summary>
    public class DaysRemaingToStringConverter : IValueConverter
    {
        private readonly ITranslationService translationService;
        /// <summary>
        /// Translation key used when the count is exactly 1. Its text receives the count as
        /// placeholder {0}.
        /// </summary>
        public string SingularMessageKey { get; set; }
        /// <summary>
        /// Translation key used when the count is 2 or more. Its text also receives the count as
        /// {0}.
        /// </summary>
        public string PluralMessageKey { get; set; }
        public DaysRemaingToStringConverter()
        {
            translationService = ServiceHost.Services.Resolve<ITranslationService>();
        }
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that is not an int, including null, is treated as 0 days.
            var result = 0;
            if (value is int)
            {
                var days = (int)value;
                result = days;
            }
            // The guard arm comes first, so zero and negative counts never reach the key
            // properties. For example, 1 selects SingularMessageKey, 3 selects PluralMessageKey
            // and is formatted as 3, and -2 looks up the empty key.
            string messageKey = result switch
            {
                _ when result <= 0 => string.Empty,
                1 => SingularMessageKey,
                _ => PluralMessageKey
            };
            // If the chosen key property was never set, GetString receives null.
            return string.Format(translationService.GetString(messageKey),result);
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }
    /// <summary>
    /// Builds the info label for a deadline from a CalendarParentTaskDto. Any other input gives an
    /// empty string.
    /// </summary>
    public class DeadlineTaskLabelInfoMessageConverter : IValueConverter
    {
        private readonly ITranslationService translationService;
        private readonly ILocalizationService localizationService;
        public DeadlineTaskLabelInfoMessageConverter()
        {
            this.translationService = ServiceHost.Services.Resolve<ITranslationService>();
            this.localizationService = ServiceHost.Services.Resolve<ILocalizationService>();
        }
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var result = string.Empty;
            if(value is TelroVo.Legal.Mobile.Models.Task.CalendarParentTaskDto dtl)
            {
                // The placeholders are {0} for the subject, {1} for the due date as "dd MMM yyyy"
                // and {2} for the owner's full name. A null DueDate becomes DateTime.MinValue
                // through GetValueOrDefault and prints as 01 Jan 0001 under an English culture.
                result = string.Format(translationService.GetString("Task.Edit.LabelInfoDeadline"), dtl.Subject, dtl.DueDate.GetValueOrDefault().ToString("dd MMM yyyy"), dtl.OwnerFullName);
            }
            return result;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }
    /// <summary>
    /// Produces delete-confirmation text for an Appointment or a CalendarAppointment model, or a
    /// dialog header for a bare WKCalendarCategory value.
    /// </summary>
    public class DeleteAppointmentLabelConverter : IValueConverter
    {
        private readonly ITranslationService translationService;
        public DeleteAppointmentLabelConverter()
        {
            this.translationService = ServiceHost.Services.Resolve<ITranslationService>();
        }
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var result = string.Empty;
            if(value is TelroVo.Legal.Mobile.Models.Appointment dtl)
            {
                // Only the Appointment and Hearing categories put the subject into the message.
                // Every other category gets the generic comment text, which has no subject.
                switch(dtl.TypeCategory)
                {
                    case TelroVo.Legal.Mobile.Models.Calendar.WKCalendarCategory.Appointment:
                        result = string.Format(translationService.GetString("Case.Appointments.CommentDeleteAppointment"), dtl.Subject);
                        break;
                    case TelroVo.Legal.Mobile.Models.Calendar.WKCalendarCategory.Hearing:
                        result = string.Format(translationService.GetString("Case.Appointments.CommentDeleteHearing"), dtl.Subject);
                        break;
                    default:
                        result = translationService.GetString("Case.Appointments.CommentDeleteGeneric");
                        break;

                }
            }
            else if(value is TelroVo.Legal.Mobile.Models.CalendarAppointment dtl1)
            {
                // A CalendarAppointment is handled exactly like an Appointment. Both branches must
                // be kept in step when keys change.
                switch (dtl1.TypeCategory)
                {
                    case TelroVo.Legal.Mobile.Models.Calendar.WKCalendarCategory.Appointment:
                        result = string.Format(translationService.GetString("Case.Appointments.CommentDeleteAppointment"), dtl1.Subject);
                        break;
                    case TelroVo.Legal.Mobile.Models.Calendar.WKCalendarCategory.Hearing:
                        result = string.Format(translationService.GetString("Case.Appointments.CommentDeleteHearing"), dtl1.Subject);
                        break;
                    default:
                        result = translationService.GetString("Case.Appointments.CommentDeleteGeneric");
                        break;

                }
            }
            else
            {
                // This generic header is the fallback for null and for unrecognized types. It is
                // replaced only when the value is a category enum.
                result = translationService.GetString("Case.Appointments.DeleteGeneric");

                // Category values other than Appointment and Hearing fall back to the same generic
                // header.
                if (value is TelroVo.Legal.Mobile.Models.Calendar.WKCalendarCategory dtl2)
                {
                    result = dtl2 switch
                    {
                        TelroVo.Legal.Mobile.Models.Calendar.WKCalendarCategory.Appointment => translationService.GetString("Case.Appointments.HeaderDeleteAppointment"),
                        TelroVo.Legal.Mobile.Models.Calendar.WKCalendarCategory.Hearing => translationService.GetString("Case.Appointments.HeaderDeleteHearing"),
                        _ => translationService.GetString("Case.Appointments.DeleteGeneric"),
                    };
                }
            }            
            return result;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }
    /// <summary>
    /// Gives the delete header for task and deadline categories, like the category branch of the
    /// appointment converter.
    /// </summary>
    public class DeleteTaskOrDeadlinesLabelConverter : IValueConverter
    {
        private readonly ITranslationService translationService;
        public DeleteTaskOrDeadlinesLabelConverter()
        {
            this.translationService = ServiceHost.Services.Resolve<ITranslationService>();
        }
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var result = string.Empty;            
            // The generic text is assigned before the type check, so null and non-category values
            // get it instead of an empty string.
            result = translationService.GetString("Case.Appointments.DeleteGeneric");

            if (value is TelroVo.Legal.Mobile.Models.Calendar.WKCalendarCategory dtl2)
            {
                // Only Task and Deadline get specific headers. Appointment and Hearing also fall
                // to the generic text here.
                result = dtl2 switch
                {
                    TelroVo.Legal.Mobile.Models.Calendar.WKCalendarCategory.Task => translationService.GetString("Case.Appointments.HeaderDeleteTask"),
                    TelroVo.Legal.Mobile.Models.Calendar.WKCalendarCategory.Deadline => translationService.GetString("Case.Appointments.HeaderDeleteDeadline"),
                    _ => translationService.GetString("Case.Appointments.DeleteGeneric"),
                };
            }
            return result;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }
}
