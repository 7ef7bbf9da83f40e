/*
 * Fee figures for a case as nullable decimals, in two sets: hours (billed, not billed, not
 * billable and total) and amounts (billed, not billed and not billable).
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Models;

namespace TelroVo.Legal.Mobile.Models
{
    [WKModel("CaseFees")]
    public class CaseFees : WKModelBase
    {
        public decimal? FeesHoursBilled { get; set; }

        public decimal? FeesHoursNotBilled { get; set; }

        public decimal? FeesHoursNotBillable { get; set; }

        public decimal? FeesHoursTotal { get; set; }

        public decimal? FeesBilled { get; set; }

        public decimal? FeesNotBilled { get; set; }

        public decimal? FeesNotbillable { get; set; }
    }
}
