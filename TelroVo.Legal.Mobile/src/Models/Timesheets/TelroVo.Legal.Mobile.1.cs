/*
 * Holds timesheet billing data: a billing item type row with its kind, code and optional category
 * details, and a fee table list item with a validity window, from which FeeTableDto derives an
 * expiry flag and a display label.
 */
namespace TelroVo.Legal.Mobile.Models.Timesheets
{
    using System;
    using System.Text.Json.Serialization;
    using TelroVo.Core.Mobile.Abstractions.Annotations;
    using TelroVo.Core.Mobile.Abstractions.Models;
    using TelroVo.Core.Mobile.Abstractions.Models.Common;

    public class BillingItemTypeListDto : WKModelBase
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public BillingItemKind KindId { get; set; }
        public string Code { get; set; }
        public int? BillingCategoryId { get; set; }
        public string BillingCategoryName { get; set; }
        public string BillingCategoryCode { get; set; }
        public BillingCategoryKind? BillingCategoryKind { get; set; }
        public string BillingCategoryMeasureUnit { get; set; }
    }

    [WKModel("FeeTableDto")]
    public class FeeTableDto : ListItemBase
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string FeeTableName { get; set; }
        public DateTime ValidFrom { get; set; }
        public DateTime ValidTo { get; set; }
        public bool Active { get; set; }
        public string Type { get; set; }

        /// <summary>
        /// Recomputed on each read against local DateTime.Now, so the value can flip while an item
        /// is shown; ValidFrom is not checked.
        /// </summary>
        public bool IsExpired => ValidTo < DateTime.Now;

        /// <summary>
        /// Ignored by JSON; Code "A1" and FeeTableName "Civil" give "A1 - Civil", and a null part
        /// leaves its slot empty.
        /// </summary>
        [JsonIgnore]
        public string CodeFeeTableName => $"{this.Code} - {this.FeeTableName}";
    }
}
