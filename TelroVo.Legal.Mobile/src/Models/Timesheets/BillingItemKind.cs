namespace TelroVo.Legal.Mobile.Models.Timesheets
{
    /// <summary>
    /// Starts at 1.
    /// </summary>
    public enum BillingItemKind
    {
        Fee = 1,
        Expense = 2,
        Disbursement = 3,
        Provision = 4,
        Deposit = 5,
        // The kinds the app's billing item icon converters name.
        Amount,
        Quantity,
        Activity,
        Cost,
        Hours
    }
}
