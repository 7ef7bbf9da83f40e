/*
 * Task filter whose Task and Deadline values, 3 and 4, equal TaskCategory's, so a cast carries
 * them across; All is 0.
 */
using System.ComponentModel.DataAnnotations;

namespace TelroVo.Legal.Mobile.Models
{
    public enum TaskCategoryFilter
    {
        [Display(Name = "General.Filter.Category.All")]
        All = 0,
        [Display(Name = "General.Filter.Category.Task")]
        Task = 3,
        [Display(Name = "General.Filter.Category.Deadline")]
        Deadline = 4
    }
}
