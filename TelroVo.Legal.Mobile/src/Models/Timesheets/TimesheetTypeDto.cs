using System.Collections.Generic;

namespace TelroVo.Legal.Mobile.Models.Timesheets
{
    /// <summary>
    /// Timesheet type
    /// </summary>
    public class TimesheetTypeDto : Core.Mobile.Abstractions.Models.WKModelBase
    {
        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or Sets Active
        /// </summary>
        public bool Active { get; set; }

        /// <summary>
        /// Gets or Sets Code
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or Sets DefaultBillingItemTypes
        /// </summary>
        public IList<TimesheetTypeBillingItemDto> DefaultBillingItemTypes { get; set; }
    }
}
