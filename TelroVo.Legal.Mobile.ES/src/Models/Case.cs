/*
 * Extends the shared case model with court name, judge and court case number, registered as model
 * "Case".
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;

namespace TelroVo.Legal.Mobile.ES.Models
{
    [WKModel("Case")]
    public class Case : Mobile.Models.Case
    {
        public string CourtName { get; set; }
        public string Judge { get; set; }
        public string CourtCaseNumber { get; set; }
    }
}
