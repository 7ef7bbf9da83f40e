/*
 * Follow-up filter by who is involved: all, assigned to me, or created by me.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace TelroVo.Legal.Mobile.Models.FollowUps
{
    public enum FollowUpCategoryFilter
    {
        /// <summary>
        /// All is 0, the default, and is the only member marked IgnoreDataMember.
        /// </summary>
        [Display(Name = "General.Filter.Cateogry.All")]
        [IgnoreDataMember]
        All = 0,
        [Display(Name = "General.Filter.Cateogry.AssignedToMe")]
        AssignedToMe = 1,
        [Display(Name = "General.Filter.Cateogry.CreatedByMe")]
        CreatedByMe = 2
    }
}
