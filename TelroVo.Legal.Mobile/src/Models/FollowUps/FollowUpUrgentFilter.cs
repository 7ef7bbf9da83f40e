/*
 * Urgency filter for follow-ups; Urgent is 0 and so the default, with All last at 2.
 */
using System.ComponentModel.DataAnnotations;

namespace TelroVo.Legal.Mobile.Models.FollowUps
{
    public enum FollowUpUrgentFilter
    {
        [Display(Name = "General.Filter.Urgent.Urgent")]
        Urgent = 0,
        [Display(Name = "General.Filter.Urgent.NotUrgent")]
        NotUrgent = 1,
        [Display(Name = "General.Filter.Urgent.All")]
        All = 2
    }
}
