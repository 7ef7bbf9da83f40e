/*
 * Task actions numbered 0 to 4 in declared order.
 */
namespace TelroVo.Legal.Mobile.Models
{
    public enum TasksActionType
    {
        SetAsCompleted,
        Edit,
        OpenCase,
        AddTask,
        Delete
    }
}
