/*
 * Tab item for the case overview tabs, one per value of the nested seven-member enum, with an
 * extra IsLast flag.
 */
using TelroVo.Core.Mobile.Abstractions.Helpers;
using static TelroVo.Legal.Mobile.Models.TabViewModel.CaseOverviewItemTabView;

namespace TelroVo.Legal.Mobile.Models.TabViewModel
{
    public class CaseOverviewItemTabView : ItemTabViewBase
    {
        #region Enum

        public enum CaseOverviewItemType
        {
            Overview,
            Parties,
            Documents,
            Calendar,
            TasksAndDeadlines,
            Timesheets,
            Notes
        }

        #endregion Enum

        #region Properties

        public CaseOverviewItemType Id { get; set; }

        /// <summary>
        /// A plain auto-property that raises no change event, unlike the base properties that go
        /// through SetProperty.
        /// </summary>
        public bool IsLast { get; set; }

        #endregion Properties

        /// <summary>
        /// MoreElements is not set here, so it keeps its default of false.
        /// </summary>
        public CaseOverviewItemTabView(CaseOverviewItemType id, string name, bool selected, bool isLast = false)
        {
            Id = id;
            Name = name;
            Selected = selected;
            IsLast= isLast;

        }
    }
}
