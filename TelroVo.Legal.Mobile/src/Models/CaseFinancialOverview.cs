/*
 * Financial summary of a case that bundles fees, expenses and disbursements with timesheet totals,
 * and derives values for a chart and a cap warning. The Start/End properties place the three hour
 * percentages end to end as integer segments out of 100, in the order not billed, billed, not
 * billable. ColorCaution compares hours from Fees with the converted cap and an optional warning
 * fraction.
 */
using System.Text.Json.Serialization;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Models;

namespace TelroVo.Legal.Mobile.Models
{
    [WKModel("TimesheetOverview")]
    public class CaseFinancialOverview : WKModelBase
    {
        #region Propertiesecified by Swagger
        public CaseFees Fees { get; set; }

        public CaseExpenses Expenses { get; set; }

        public CaseDisbursements Disbursements { get; set; }

        public decimal? CapOnHours { get; set; }

        #endregion Properties specified by Swagger

        /// <summary>
        /// Divides by 60; for example, 600 gives 10. A null cap gives 0.
        /// </summary>
        public decimal? CapOnHoursDecimal => CapOnHours.GetValueOrDefault() / 60;
        
        public bool TimeFormatIsDecimal { get; set; }

        public bool CapOnIsCountOnlyUnbilled { get; set; }

        public bool IsVisibleCap
        {
            get 
            {
                // Visible only for a positive cap; null, zero or negative values hide it.
                if (CapOnHours != null)
                {
                    var cap = CapOnHours > 0 && CapOnHours != null;
                    return cap;
                }
                return false;
            }
        }

        public decimal? CapOnWarningThreshold { get; set; }

        #region Values returned from TimesheetOverveiw

        public double? TotalNotBillableAmount { get; set; }

        public double? TotalNotBilledAmount { get; set; }

        public double? TotalBilledAmount { get; set; }

        public decimal? TotalNotBillableHoursPercent { get; set; }

        public decimal? TotalNotBilledHoursPercent { get; set; }

        public decimal? TotalBilledHoursPercent { get; set; }

        public decimal? TotalNotBillableHours { get; set; }

        public decimal? TotalNotBilledHours { get; set; }

        public decimal? TotalBilledHours { get; set; }

        public decimal TotalHours { get; set; }

        public decimal TotalAmount { get; set; }

        public decimal? TotalNetAmountInvoices { get; set; }

        public decimal? TotalNetAmountCreditNotes { get; set; }

        public decimal? TotalNetPaymentsAmount { get; set; }

        public decimal? TotalNetToBePayd { get; set; }

        public decimal? TotalNetOverdueAmount { get; set; }

        #endregion

        #region Helper Props

        [JsonIgnore]
        public int StartNotBilledHours => 0;

        [JsonIgnore]
        public int EndNotBilledHours => ConvertValue(TotalNotBilledHoursPercent);

        /// <summary>
        /// The billed segment starts where the not-billed segment ends.
        /// </summary>
        [JsonIgnore]
        public int StartBilledHours { get => EndNotBilledHours + 0; }

        [JsonIgnore]
        public int EndBilledHours { get => StartBilledHours + ConvertValue(TotalBilledHoursPercent); }

        [JsonIgnore]
        public int StartNotBillableHours { get => EndBilledHours; }

        [JsonIgnore]
        public int EndNotBillableHours { get => StartNotBillableHours + ConvertValue(TotalNotBillableHoursPercent); }


        /// <summary>
        /// Scales one percentage to its share of the sum of all three, times 100. For example, 0.2,
        /// 0.3 and 0.5 give 20, 30 and 50. A zero sum gives 0, and decimal.ToInt32 truncates, so
        /// the last end can fall below 100.
        /// </summary>
        private int ConvertValue(decimal? end)
        {
            var total = TotalBilledHoursPercent.GetValueOrDefault() + TotalNotBilledHoursPercent.GetValueOrDefault() + TotalNotBillableHoursPercent.GetValueOrDefault();
            var ret = ((total == 0 ? 0 : end.GetValueOrDefault() / total) * 100);
            return decimal.ToInt32(ret);
        }

        /// <summary>
        /// The sum of the three percentages times 100, truncated; for example, 0.25 + 0.25 + 0.5
        /// gives 100.
        /// </summary>
        public decimal Total
        {
            get
            {
                var result =
                    (TotalBilledHoursPercent.GetValueOrDefault() + TotalNotBilledHoursPercent.GetValueOrDefault() + TotalNotBillableHoursPercent.GetValueOrDefault()) * 100;

                return decimal.ToInt32(result);
            }
        }


        public TimesheetStatus ColorCaution
        {
            get
            {
                try
                {
                    if (Fees == null)
                    {
                        return TimesheetStatus.Good;
                    }

                    // Counts only not-billed hours when CapOnIsCountOnlyUnbilled is set, otherwise
                    // total hours.
                    var hours = CapOnIsCountOnlyUnbilled ? Fees.FeesHoursNotBilled.GetValueOrDefault() : Fees.FeesHoursTotal.GetValueOrDefault();
                    // For example, a cap of 10 with a threshold of 0.8 gives 8, so 8 to 10 hours
                    // is Warning. With no threshold the value is 0, which turns off the Warning
                    // case.
                    var warningThreshold = CapOnWarningThreshold.HasValue ? CapOnHoursDecimal.GetValueOrDefault() * CapOnWarningThreshold.GetValueOrDefault() : 0;

                    // With no cap the cap reads as 0, so any positive hours report OverLimit.
                    if (hours > CapOnHoursDecimal.GetValueOrDefault())
                    {
                        return TimesheetStatus.OverLimit;
                    }

                    if (warningThreshold != 0 && hours >= warningThreshold && hours <= CapOnHoursDecimal.GetValueOrDefault())
                    {
                        return TimesheetStatus.Warning;
                    }

                    return TimesheetStatus.Good;
                }
                catch
                {
                    // Any exception thrown during the check yields Good.
                    return TimesheetStatus.Good;
                }
            }
        }
        #endregion   
    }
}
