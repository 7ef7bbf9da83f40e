using System.ComponentModel.DataAnnotations;

namespace TelroVo.Legal.Mobile.Models
{
    public enum StatusFilterTask
    {
        [Display(Name = "General.Filter.Status.ToDo")]
        ToDo,
        [Display(Name = "General.Filter.Status.Completed")]
        Completed,
        [Display(Name = "General.Filter.Status.All")]
        All
    }
}
