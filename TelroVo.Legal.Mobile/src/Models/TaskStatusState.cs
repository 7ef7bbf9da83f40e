/*
 * Task progress states numbered 1 to 5, from not started to deferred.
 */
namespace TelroVo.Legal.Mobile.Models
{
    public enum TaskStatusState
    {
        NotStarted = 1,
        InProgress = 2,
        Completed = 3,
        Pending = 4,
        Deferred = 5
    }
}
