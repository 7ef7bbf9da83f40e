// Stand-in for Plugin.Fingerprint (not served here). The device of this stand-in has no biometric
// sensor, so availability is NoSensor and an authentication is not available.
using System.Threading.Tasks;
using Plugin.Fingerprint.Abstractions;

namespace Plugin.Fingerprint.Abstractions
{
    public enum FingerprintAvailability
    {
        Available,
        NoImplementation,
        NoApi,
        NoPermission,
        NoSensor,
        NoFingerprint,
        Denied,
        Unknown,
    }

    public enum FingerprintAuthenticationResultStatus
    {
        Unknown,
        Succeeded,
        FallbackRequested,
        Failed,
        Canceled,
        TooManyAttempts,
        UnknownError,
        NotAvailable,
        Denied,
    }

    public class AuthenticationRequestConfiguration
    {
        public AuthenticationRequestConfiguration(string title, string reason)
        {
            Title = title;
            Reason = reason;
        }

        public string Title { get; }
        public string Reason { get; }
    }

    /// <summary>
    /// The plugin's result also has Authenticated, which is true when Status is Succeeded; this one
    /// has only the status and the message.
    /// </summary>
    public class FingerprintAuthenticationResult
    {
        public FingerprintAuthenticationResultStatus Status { get; set; }
        public string ErrorMessage { get; set; }
    }

    public interface IFingerprint
    {
        Task<FingerprintAvailability> GetAvailabilityAsync();
        Task<FingerprintAuthenticationResult> AuthenticateAsync(AuthenticationRequestConfiguration configuration);
    }
}

namespace Plugin.Fingerprint
{
    public static class CrossFingerprint
    {
        // A test may install a sensor of its own; the device has none.
        public static IFingerprint Current { get; set; } = new NoSensorFingerprint();

        private sealed class NoSensorFingerprint : IFingerprint
        {
            public Task<FingerprintAvailability> GetAvailabilityAsync()
                => Task.FromResult(FingerprintAvailability.NoSensor);

            public Task<FingerprintAuthenticationResult> AuthenticateAsync(AuthenticationRequestConfiguration configuration)
                => Task.FromResult(new FingerprintAuthenticationResult { Status = FingerprintAuthenticationResultStatus.NotAvailable, ErrorMessage = "No biometric sensor" });
        }
    }
}
