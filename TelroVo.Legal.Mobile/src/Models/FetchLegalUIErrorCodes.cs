namespace TelroVo.Legal.Mobile.Models
{
    /// <summary>
    /// Error codes the server puts in an answer that succeeded but needs the user (ResponseTimesheet.ErrorCode).
    /// </summary>
    public enum FetchLegalUIErrorCodes
    {
        TimesheetCapOnHourExceeds = 1
    }
}
