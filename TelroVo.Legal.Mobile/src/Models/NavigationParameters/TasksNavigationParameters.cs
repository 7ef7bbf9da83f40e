/*
 * Read-only task navigation values: calendar category, case and task id.
 */
using TelroVo.Legal.Mobile.Models.Calendar;

namespace TelroVo.Legal.Mobile.Models.NavigationParameters
{
    public class TasksNavigationParameters
    {
        public long? TaskId { get; }
        public Case Case { get; }
        public WKCalendarCategory? CalendarCategory { get; }

        /// <summary>
        /// Category must be passed but may be null; case and task id default to null.
        /// </summary>
        public TasksNavigationParameters(WKCalendarCategory? calendarCategory, Case @case = null, long? taskId = null)
        {
            CalendarCategory = calendarCategory;
            Case = @case;
            TaskId = taskId;
        }
    }
}
