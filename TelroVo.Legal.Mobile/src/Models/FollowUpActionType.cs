/*
 * Follow-up actions, numbered 0 to 5 in declared order.
 */
namespace TelroVo.Legal.Mobile.Models
{
    public enum FollowUpActionType
    {
        SetAsCompleted,
        Delete,
        Edit,
        ShareDocument,
        PreviewDocument,
        OpenCase
    }
}
