/*
 * Adds court details to the shared case model, plus two read-only properties that join them into
 * display strings. Blank or whitespace parts are left out.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;

namespace TelroVo.Legal.Mobile.IT.Models
{
    [WKModel("Case")]
    public class Case : Mobile.Models.Case
    {
        public string CourtName { get; set; }
        public string Judge { get; set; }
        public string CourtCaseNumber { get; set; }
        public string CourtRegister { get; set; }

        /// <summary>
        /// Builds the string on each read. For example, case number "123" and court "Rome" give
        /// "R.G. 123 - Rome", and only a court gives "Rome". Only a case number gives "R.G. 123 -
        /// ", because the separator follows any non-blank prefix. Both blank gives an empty string,
        /// never null.
        /// </summary>
        public string RGCourt
        {
            get
            {
                string things = string.Empty;
                if (!string.IsNullOrWhiteSpace(this.CourtCaseNumber))
                    things += "R.G. " + this.CourtCaseNumber;
                if (!string.IsNullOrWhiteSpace(things))
                    things += " - ";
                if (!string.IsNullOrWhiteSpace(this.CourtName))
                    things += this.CourtName;
                return things;

            }
        }

        /// <summary>
        /// For example, judge "Rossi" and register "A" give "Rossi (A)", and only a register gives
        /// "(A)". Only a judge gives "Rossi " with a trailing space; both blank give an empty
        /// string.
        /// </summary>
        public string JudgeCourtRegister
        {
            get
            {
                var things = string.Empty;
                if (!string.IsNullOrWhiteSpace(this.Judge))
                    things += this.Judge;
                if (!string.IsNullOrWhiteSpace(things))
                    things += " ";
                if (!string.IsNullOrWhiteSpace(this.CourtRegister))
                    things += "(" + this.CourtRegister + ")";
                return things;
            }
        }

        public Case() : base() { }
    }
}
