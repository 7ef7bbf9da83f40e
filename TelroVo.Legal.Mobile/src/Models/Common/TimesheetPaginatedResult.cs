using TelroVo.Core.Mobile.Abstractions.Services.Remote;

namespace TelroVo.Legal.Mobile.Models.Common
{
    /// <summary>
    /// Client wrapper of TimesheetPaginatedResult in AMS.
    /// </summary>
    public class TimesheetPaginatedResult : PaginatedResult<TimesheetBaseDto>
    {
        /// <summary>
        /// Gets or sets TotalFees.
        /// </summary>
        public double? TotalFees { get; set; }

        /// <summary>
        /// Gets or sets TotalTime.
        /// </summary>
        public string TotalTime { get; set; }

        /// <summary>
        /// Gets or sets TotalExpenses.
        /// </summary>
        public double? TotalExpenses { get; set; }
    }
}
