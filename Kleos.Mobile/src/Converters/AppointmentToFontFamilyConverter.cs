/*
 * Picks a font family name for an appointment's icon from its ActivityTypeIcon, using the same
 * table for Appointment and CalendarAppointment. Holiday and any unlisted value map to "ICO-Moon".
 * The other five listed kinds map to "ICO-Wk". A value of any other type gives null.
 */
using System;
using System.Globalization;
using Microsoft.Toolkit.Mvvm.ComponentModel;
using TelroVo.Legal.Mobile.Models;
using Xamarin.Forms;

namespace Kleos.Mobile.Converters
{
    public class AppointmentToFontFamilyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Appointment appointment)
            {
                return appointment.ActivityTypeIcon switch
                {
                    ActivityTypeIcon.Genericl => "ICO-Wk",
                    ActivityTypeIcon.Deadline => "ICO-Wk",
                    ActivityTypeIcon.Hearing => "ICO-Wk",
                    ActivityTypeIcon.Visit => "ICO-Wk",
                    ActivityTypeIcon.TimeOff => "ICO-Wk",
                    ActivityTypeIcon.Holiday => "ICO-Moon",
                    _ => "ICO-Moon",
                };
            }
            // CalendarAppointment exposes the kind as activityTypeIcon. Keep this table in step
            // with the one above so both types resolve alike.
            if (value is CalendarAppointment calendarAppointment)
            {
                return calendarAppointment.activityTypeIcon switch
                {
                    ActivityTypeIcon.Genericl => "ICO-Wk",
                    ActivityTypeIcon.Deadline => "ICO-Wk",
                    ActivityTypeIcon.Hearing => "ICO-Wk",
                    ActivityTypeIcon.Visit => "ICO-Wk",
                    ActivityTypeIcon.TimeOff => "ICO-Wk",
                    ActivityTypeIcon.Holiday => "ICO-Moon",
                    _ => "ICO-Moon",
                };
            }
            return null;
        }

        /// <summary>
        /// Converting back is not supported and throws, so only one-way bindings can use this
        /// converter.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
