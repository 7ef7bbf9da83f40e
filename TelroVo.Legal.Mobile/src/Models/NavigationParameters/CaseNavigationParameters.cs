/*
 * Read-only holder of a case id, an optional tab index, a flag and a case note. One constructor
 * takes only the id; the other takes a case object and copies its Id into CaseId.
 */
namespace TelroVo.Legal.Mobile.Models.NavigationParameters
{
    public class CaseNavigationParameters
    {
        #region Properties

        public long CaseId { get; }

        public Case Case { get; }

        public CaseNote CaseNote { get; }

        public int TabIndex { get; }

        public bool FromCaseDetail { get; }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Case stays null with this constructor, so consumers can rely only on CaseId here.
        /// tabIndex defaults to 0.
        /// </summary>
        public CaseNavigationParameters(long caseId, int tabIndex = 0, bool fromCaseDetail = false, CaseNote caseNote = null)
        {
            CaseId = caseId;
            TabIndex = tabIndex;
            FromCaseDetail = fromCaseDetail;
            CaseNote = caseNote;
        }



        public CaseNavigationParameters(Case @case, int tabIndex = 0, bool fromCaseDetail = false, CaseNote caseNote = null)
        {
            Case = @case;
            // CaseId is read from @case.Id, so passing a null case throws at this point.
            CaseId = @case.Id;
            TabIndex = tabIndex;
            FromCaseDetail = fromCaseDetail;
            CaseNote = caseNote;
        }
        #endregion
    }
}
