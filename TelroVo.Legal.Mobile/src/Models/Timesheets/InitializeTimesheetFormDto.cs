using System.Collections.Generic;
using TelroVo.Core.Mobile.Abstractions.Annotations;

namespace TelroVo.Legal.Mobile.Models.Timesheets
{
    /// <summary>
    /// Model for Timesheet form
    /// </summary>
    [WKModel("InitializeTimesheetFormDto")]
    public class InitializeTimesheetFormDto : Core.Mobile.Abstractions.Models.WKModelBase
    {
        /// <summary>
        /// Gets or Sets BillingItemTypes
        /// </summary>
        public IEnumerable<BillingItemTypeListDto> BillingItemTypes { get; set; }

        /// <summary>
        /// Gets or Sets TimesheetTypes
        /// </summary>
        public IEnumerable<TimesheetTypeDto> TimesheetTypes { get; set; }

        /// <summary>
        /// Gets or Sets TimesheetOptions
        /// </summary>
        public IEnumerable<OptionDto> TimesheetOptions { get; set; }

        /// <summary>
        /// Gets or Sets Timesheet
        /// </summary>
        public TimesheetFormSaveDto Timesheet { get; set; }

        /// <summary>
        /// Gets or Sets LastUsedTimesheetTypeId
        /// </summary>
        public int? LastUsedTimesheetTypeId { get; set; }

        /// <summary>
        /// Gets or Sets TimesheetCase
        /// </summary>
        public Case TimesheetCase { get; set; }

        /// <summary>
        /// Gets or Sets TimesheetIdentity
        /// </summary>
        public Identity TimesheetIdentity { get; set; }
    }
}
