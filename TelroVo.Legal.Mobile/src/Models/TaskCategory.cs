/*
 * Task categories numbered 1 to 4, matching TaskCategoryFilter's Task and Deadline values.
 */
namespace TelroVo.Legal.Mobile.Models
{
    public enum TaskCategory
    {
        Appointment = 1,
        Hearing = 2,
        Task = 3,
        Deadline = 4
    }
}
