using TelroVo.Core.Mobile.Abstractions.Models;

namespace TelroVo.Legal.Mobile.Models.Timesheets
{
    /// <summary>
    /// Timesheet Billing Item Dto
    /// </summary>
    public class TimeSheetBillingItemTypeDto : WKModelBase
    {
        /// <summary>
        /// Gets or sets id
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// Gets or sets Notbillable
        /// </summary>
        public bool? NotBillable { get; set; }

        /// <summary>
        /// Gets or sets Active
        /// </summary>
        public bool? Active { get; set; }

        /// <summary>
        /// Gets or sets Visible
        /// </summary>
        public bool Visible { get; set; }

        /// <summary>
        /// Gets or sets Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets KindId
        /// </summary>
        public BillingItemKind KindId { get; set; }

        /// <summary>
        /// Gets or sets Code
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Gets or sets BillingCategoryId
        /// </summary>
        public int? BillingCategoryId { get; set; }

        /// <summary>
        /// Gets or sets BillingCategoryName
        /// </summary>
        public string BillingCategoryName { get; set; }

        /// <summary>
        /// Gets or sets BillingCategoryCode
        /// </summary>
        public string BillingCategoryCode { get; set; }

        /// <summary>
        /// Gets or sets  BillingCategory Kind
        /// </summary>
        public BillingCategoryKind? BillingCategoryKind { get; set; }

        /// <summary>
        /// Gets or sets BillingCategoryMeasureUnit
        /// </summary>
        public string BillingCategoryMeasureUnit { get; set; }
    }
}
