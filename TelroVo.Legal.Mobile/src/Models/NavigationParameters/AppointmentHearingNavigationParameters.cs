/*
 * Read-only holder of a nullable calendar category, an optional case and an optional appointment
 * id. The constructor sets each one once, and they are exposed only through get-only properties.
 */
using TelroVo.Legal.Mobile.Models.Calendar;

namespace TelroVo.Legal.Mobile.Models.NavigationParameters
{
    public class AppointmentHearingNavigationParameters
    {
        #region Properties

        public long? AppointmentId { get; }

        public Case Case { get; }

        public WKCalendarCategory? CalendarCategory { get; }

        #endregion

        #region Constructors

        /// <summary>
        /// If appointmentId is left out, it stays null, because default for long? is null. The case
        /// argument is stored in the Case property.
        /// </summary>
        public AppointmentHearingNavigationParameters(WKCalendarCategory? calendarCategory, Case filingSelected = null, long? appointmentId = default)
        {
            CalendarCategory = calendarCategory;
            Case = filingSelected;
            AppointmentId = appointmentId;
        }
        #endregion
    }
}
