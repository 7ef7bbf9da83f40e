/*
 * Timesheet navigation parameter built one of three ways: empty, by timesheet id with lock and
 * review flags, or by case.
 */
namespace TelroVo.Legal.Mobile.Models.NavigationParameters
{
    /// <summary>
    /// The timesheet navigation parameter
    /// </summary>
    public class TimesheetNavigationParameters
    {
        public long? TimesheetId { get; }

        public Case Case { get; }

        public bool IsLocked { get; }

        /// <summary>
        /// Defaults to true, so the empty and case constructors report reviewed; only the id
        /// constructor can make it false.
        /// </summary>
        public bool IsReviewed { get; } = true;

        public TimesheetNavigationParameters()
        {
        }

        public TimesheetNavigationParameters(long? timesheetId, bool isLocked, bool isReviewed)
        {
            TimesheetId = timesheetId;
            IsLocked = isLocked;
            IsReviewed = isReviewed;
        }

        /// <summary>
        /// NEW COS da case
        /// </summary>
        /// <param name="case"></param>
        public TimesheetNavigationParameters(Case @case)
        {
            Case = @case;
        }
    }
}
