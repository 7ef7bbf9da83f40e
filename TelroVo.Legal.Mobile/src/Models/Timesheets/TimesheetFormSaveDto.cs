using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Models;

namespace TelroVo.Legal.Mobile.Models.Timesheets
{
    /// <summary>
    /// Timesheet save
    /// </summary>
    [WKModel("TimesheetFormSaveDto")]
    public class TimesheetFormSaveDto : WKModelBase
    {
        /// <summary>
        /// Gets or sets Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets SelectedType
        /// </summary>
        [JsonIgnore]
        public TimesheetTypeDto SelectedType { get; set; }

        /// <summary>
        /// Gets Or Sets TimesheetTypeId
        /// </summary>
        public int TimesheetTypeId { get; set; }

        /// <summary>
        /// Gets or sets OwnerID
        /// </summary>
        public int? OwnerID { get; set; }

        /// <summary>
        /// Gets or sets CaseID
        /// </summary>
        public int? CaseID { get; set; }

        /// <summary>
        /// Gets or sets CaseTypeId
        /// </summary>
        public int? CaseTypeId { get; set; }

        /// <summary>
        /// Gets or sets CaseArchived
        /// </summary>
        public bool? CaseArchived { get; set; }

        /// <summary>
        /// Gets Or Sets FeeTableCode
        /// </summary>
        public string FeeTableCode { get; set; }

        /// <summary>
        /// Gets or sets SelectedFeeTable
        /// </summary>
        [JsonIgnore]
        public FeeTableDto SelectedFeeTable { get; set; }

        /// <summary>
        /// Gets Or Sets Description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets RecordingDateTime
        /// </summary>
        public DateTime? RecordingDateTime { get; set; }

        /// <summary>
        /// Gets or sets BillingItems
        /// </summary>
        public virtual IList<TimesheetBillingItemFormSaveDto> BillingItems { get; set; }

        /// <summary>
        /// Gets or sets TimesheetStatus
        /// </summary>
        public TimesheetFormStatus TimesheetStatus { get; set; }

        /// <summary>
        /// Gets or sets FromStopWatch
        /// </summary>
        public bool? FromStopWatch { get; set; }

        /// <summary>
        /// Gets or sets IsQuickTimesheet
        /// </summary>
        public bool? IsQuickTimesheet { get; set; }

        /// <summary>
        /// Gets or sets ForceCaseBudgetExceeds
        /// </summary>
        public bool ForceCaseBudgetExceeds { get; set; }

        /// <summary>
        /// Gets or sets Reviewed
        /// </summary>
        public bool Reviewed { get; set; }
    }
}
