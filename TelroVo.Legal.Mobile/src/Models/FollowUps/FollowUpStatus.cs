/*
 * Follow-up lifecycle: open, closed or cancelled, numbered 1 to 3.
 */
namespace TelroVo.Legal.Mobile.Models.FollowUps
{
    public enum FollowUpStatus
    {
        Open = 1,
        Closed = 2,
        Cancelled = 3
    }
}
