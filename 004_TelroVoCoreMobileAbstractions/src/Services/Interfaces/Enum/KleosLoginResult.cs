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
    }
}
