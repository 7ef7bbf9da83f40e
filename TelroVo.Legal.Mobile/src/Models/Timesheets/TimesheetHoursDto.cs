using TelroVo.Core.Mobile.Abstractions.Annotations;

namespace TelroVo.Legal.Mobile.Models.Timesheets
{
    /// <summary>
    /// Object for Timesheet hours totals
    /// </summary>
    [WKModel("TimesheetHoursDto")]
    public class TimesheetHoursDto : Core.Mobile.Abstractions.Models.WKModelBase
    {
        /// <summary>
        /// Gets or sets TotalWorkedMinutes
        /// </summary>
        public double TotalWorkedMinutes { get; set; }

        /// <summary>
        /// Gets or sets TotalWorkedMinutesFormatted
        /// </summary>
        public string TotalWorkedMinutesFormatted { get; set; }

        /// <summary>
        /// Gets or sets WorkdayDurationMinutes
        /// </summary>
        public double WorkdayDurationMinutes { get; set; }

        /// <summary>
        /// Gets or sets WorkdayDurationMinutesFormatted
        /// </summary>
        public string WorkdayDurationMinutesFormatted { get; set; }
    }
}
