/*
 * Tab item for a two-entry tab set, Details and SubCases, identified by the nested enum.
 */
using TelroVo.Core.Mobile.Abstractions.Helpers;
using static TelroVo.Legal.Mobile.Models.TabViewModel.CaseDetailsItemTabView;

namespace TelroVo.Legal.Mobile.Models.TabViewModel
{
    public class CaseDetailsItemTabView : ItemTabViewBase
    {
        #region Enum

        public enum CaseDetailsItemType
        {
            Details,
            SubCases,
        }

        #endregion Enum

        #region Properties

        public CaseDetailsItemType Id { get; set; }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// moreElements defaults to true. Assigning Selected runs the base setter, which derives
        /// the title color, font, background and line visibility from the flag.
        /// </summary>
        public CaseDetailsItemTabView(CaseDetailsItemType id, string name, bool selected, bool moreElements = true)
        {
            Id = id;
            Name = name;
            MoreElements = moreElements;
            Selected = selected;
        }
        #endregion Constructors
    }
}
