/*
 * Follow-up priority from 1 to 3; an unset value is 0, not a member.
 */
namespace TelroVo.Legal.Mobile.Models.FollowUps
{
    public enum FollowUpPriority
    {
        Low = 1,
        Normal = 2,
        High = 3
    }
}
