/*
 * Maps an appointment's ActivityTypeIcon to an icon glyph string, for both Appointment and
 * CalendarAppointment. Each listed kind has its own glyph, except that Holiday shares the fallback
 * glyph with unlisted values. Any other input type gives null. The cases line up with
 * AppointmentToFontFamilyConverter, which chooses the font family from the same value.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using Microsoft.Toolkit.Mvvm.ComponentModel;
using TelroVo.Legal.Mobile.Models;

namespace Kleos.Mobile.Converters
{
    public class AppointmentToIconConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Appointment appointment)
            {
                return appointment.ActivityTypeIcon switch
                {
                    ActivityTypeIcon.Genericl => "\uEB91",
                    ActivityTypeIcon.Deadline => "\uE9EE",
                    ActivityTypeIcon.Hearing => "\uEB5A",
                    ActivityTypeIcon.Visit => "\uEBA0",
                    ActivityTypeIcon.TimeOff => "\uEBFD",
                    ActivityTypeIcon.Holiday => "\uE91C",
                    _ => "\uE91C",
                };
            }
            // Same mapping as above, read from the activityTypeIcon member. An edit to one table
            // has to be repeated in the other.
            if (value is CalendarAppointment calendarAppointment)
            {
                return calendarAppointment.activityTypeIcon switch
                {
                    ActivityTypeIcon.Genericl => "\uEB91",
                    ActivityTypeIcon.Deadline => "\uE9EE",
                    ActivityTypeIcon.Hearing => "\uEB5A",
                    ActivityTypeIcon.Visit => "\uEBA0",
                    ActivityTypeIcon.TimeOff => "\uEBFD",
                    ActivityTypeIcon.Holiday => "\uE91C",
                    _ => "\uE91C",
                };
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
