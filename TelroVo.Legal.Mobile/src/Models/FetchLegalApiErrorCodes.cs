namespace TelroVo.Legal.Mobile.Models
{
    /// <summary>
    /// Error codes the server puts in the error of a refused request (ApiException.Error.Code).
    /// </summary>
    public enum FetchLegalApiErrorCodes
    {
        ErrorCalculateBillingItemRates = 1
    }
}
