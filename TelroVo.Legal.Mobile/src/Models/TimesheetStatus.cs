/*
 * Timesheet level: Good, Warning or OverLimit, numbered 0 to 2.
 */
namespace TelroVo.Legal.Mobile.Models
{
    public enum TimesheetStatus
    {
        Good,
        Warning,
        OverLimit
    }
}
