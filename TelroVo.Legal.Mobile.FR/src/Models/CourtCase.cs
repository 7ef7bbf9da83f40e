/*
 * Adds a chamber email, an appeal court and a high court to the shared court-case model.
 */
using CourtCaseBase = TelroVo.Legal.Mobile.Models.CourtCase;

namespace TelroVo.Legal.Mobile.FR.Models
{
	public class CourtCase : CourtCaseBase
	{
		public string ChamberEmail { get; set; }

		public string CourtOfAppeal { get; set; }

		public string HighCourt { get; set; }
	}
}
