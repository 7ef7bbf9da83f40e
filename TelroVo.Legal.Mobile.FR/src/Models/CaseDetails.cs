/*
 * Extends the shared case-details model with a French court-case record, tagged with the WKModel
 * attribute under the name "CaseDetails".
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using CaseDetailsBase = TelroVo.Legal.Mobile.Models.CaseDetails;

namespace TelroVo.Legal.Mobile.FR.Models
{
	[WKModel("CaseDetails")]
	public class CaseDetails : CaseDetailsBase
	{
		public CourtCase CourtCase { get; set; }
	}
}
