/*
 * Tab item for two to-do tabs, TasksAndDeadlines and FollowUps, identified by the nested enum. The
 * constructor sets Id, Name and Selected, and the Selected setter applies the styling.
 */
using TelroVo.Core.Mobile.Abstractions.Helpers;
using static TelroVo.Legal.Mobile.Models.TabViewModel.ToDosItemTabView;

namespace TelroVo.Legal.Mobile.Models.TabViewModel
{
    public class ToDosItemTabView : ItemTabViewBase
    {
        #region Enum

        public enum TodDosViewItemType
        {
            TasksAndDeadlines,
            FollowUps
        }

        #endregion Enum

        #region Properties

        public TodDosViewItemType Id { get; set; }

        #endregion Properties

        public ToDosItemTabView(TodDosViewItemType id, string name, bool selected)
        {
            Id = id;
            Name = name;
            Selected = selected;

        }
    }
}
