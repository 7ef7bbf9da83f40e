/*
 * Numbers differ from BillingStatusEnum: NotBilled is 2 here but 1 there.
 */
namespace TelroVo.Legal.Mobile.Models.Timesheets
{
    public enum TimesheetFormStatus
    {
        NotBillable = 0,
        Billed = 1,
        NotBilled = 2,
        PartiallyBilled = 3
    }
}
