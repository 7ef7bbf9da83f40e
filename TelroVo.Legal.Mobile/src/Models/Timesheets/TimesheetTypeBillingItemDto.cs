using System;

namespace TelroVo.Legal.Mobile.Models.Timesheets
{
    /// <summary>
    /// Timesheet Type BillingItem Type VS Item Type
    /// </summary>
    public class TimesheetTypeBillingItemDto : Core.Mobile.Abstractions.Models.WKModelBase
    {
        /// <summary>
        /// Gets or sets Id
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// Gets or sets BillingItemType
        /// </summary>
        public TimeSheetBillingItemTypeDto BillingItemType { get; set; }

        /// <summary>
        /// Gets or sets DefaultUnitAmount
        /// </summary>
        public double DefaultUnitAmount { get; set; }

        /// <summary>
        /// Gets or sets DefaultTimeAmount
        /// </summary>
        public double DefaultTimeAmount { get; set; }

        /// <summary>
        /// Gets Or Sets DefaultDescription
        /// </summary>
        public string DefaultDescription { get; set; }
    }
}
