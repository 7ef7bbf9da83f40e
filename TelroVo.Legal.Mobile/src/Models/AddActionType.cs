/*
 * Kinds of add action, numbered 0 to 6 in declaration order.
 */
namespace TelroVo.Legal.Mobile.Models
{
    /// <summary>
    /// For an action
    /// </summary>
    public enum AddActionType
    {
        AddDocument,
        AddAppointment,
        AddHearing,
        AddTask,
        AddDeadline,
        AddTimesheet,
        AddNote
    }
}
