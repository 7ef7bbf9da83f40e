using System.ComponentModel.DataAnnotations;

namespace TelroVo.Legal.Mobile.Models.FollowUps
{
    public enum FollowUpStatusFilter
    {
        [Display(Name = "General.Filter.Status.ToDo")]
        ToDo = 0,
        [Display(Name = "General.Filter.Status.Completed")]
        Completed = 1,
        [Display(Name = "General.Filter.Status.AllStatuses")]
        AllStatuses = 2
    }
}
