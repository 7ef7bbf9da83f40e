/*
 * Three nullable decimal disbursement totals for a case: billed, not billed and not billable.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Models;

namespace TelroVo.Legal.Mobile.Models
{
    [WKModel("CaseDisbursements")]
    public class CaseDisbursements : WKModelBase
    {
        public decimal? DisbursementsBilled { get; set; }

        public decimal? DisbursementsNotBilled { get; set; }

        public decimal? DisbursementsNotbillable { get; set; }
    }
}
