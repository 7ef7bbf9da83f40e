namespace TelroVo.Legal.Mobile.Models.Timesheets
{
    /// <summary>
    /// Starts at 1; 0 is not a named kind.
    /// </summary>
    public enum BillingCategoryKind
    {
        UnitBased = 1,
        Flat = 2,
        TimeBased = 3,
        // The categories the app's quantity label converter names.
        Quantity,
        Active
    }
}
