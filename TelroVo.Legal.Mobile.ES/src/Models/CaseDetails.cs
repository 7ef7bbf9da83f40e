/*
 * Extends the shared case details with a court case number, and hides the base CourtCase behind
 * this assembly's richer CourtCase type.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;

namespace TelroVo.Legal.Mobile.ES.Models
{
    [WKModel("CaseDetails")]
    public class CaseDetails : Mobile.Models.CaseDetails
    {
        public string CourtCaseNumber { get; set; }
        public new CourtCase CourtCase { get; set; }
    }
}
