namespace TelroVo.Core.Mobile.Abstractions.Services.Interfaces.Enum
{
    /// <summary>
    /// MinimumVersionError is kept apart from GenericError so callers can ask for an app update.
    /// </summary>
    public enum KleosLoginResult
    {
        Success,
        GenericError,
        MinimumVersionError,
        // The names the sign-in code uses for the same two results
        Error = GenericError,
        NeedToUpdateApp = MinimumVersionError,
        InvalidClientVersion = MinimumVersionError,
    }
}
