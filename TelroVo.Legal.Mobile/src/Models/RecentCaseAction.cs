/*
 * Actions on a recent case entry, numbered 0 to 2 in order.
 */
namespace TelroVo.Legal.Mobile.Models
{
    public enum RecentCaseAction
    {
        OpenCase,
        GoDetails,
        GoSubCases
    }
}
