/*
 * Both calls go straight to the current Fingerprint plugin instance; authentication wraps the
 * title and message into one request configuration and returns the plugin's result unchanged.
 */
using System.Threading.Tasks;
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;

namespace TelroVo.Core.Mobile.Abstractions.Services.Biometrics
{
    /// <summary>
    /// Asks the device's biometric sensor to confirm the signed-in user
    /// </summary>
    public class BiometricService
    {
        public Task<FingerprintAvailability> GetAvailabilityAsync()
        {
            return CrossFingerprint.Current.GetAvailabilityAsync();
        }

        public Task<FingerprintAuthenticationResult> AuthenticateAsync(string title, string message)
        {
            return CrossFingerprint.Current.AuthenticateAsync(new AuthenticationRequestConfiguration(title, message));
        }
    }
}
