/*
 * Billing states from 0 to 5, plus None at -1, so an unset value is NotBillable, not None.
 */
namespace TelroVo.Legal.Mobile.Models.Timesheets
{
    public enum BillingStatusEnum
    {
        NotBillable  = 0,
        NotBilled  = 1,
        BilledDraft  = 2,
        BilledFinal  = 3,
        BilledProforma  = 4,
        PartiallyBilled  = 5,
        None = -1
    }
}
