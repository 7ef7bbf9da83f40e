/*
 * Declares the sign-in contract: logging in with state and tokens, automatic login, logout, token
 * refresh, device registration and saving environment settings, plus the signed-in user's
 * information.
 */
using System.Threading.Tasks;
using TelroVo.Core.Mobile.Abstractions.Models.Remote;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces.Enum;

namespace TelroVo.Core.Mobile.Abstractions.Services.Interfaces
{
    public interface IIdentityService
    {
        UserInformation User { get; }
        /// <summary>
        /// Returns a KleosLoginResult, whose Error, NeedToUpdateApp and InvalidClientVersion names
        /// share values with GenericError and MinimumVersionError.
        /// </summary>
        Task<KleosLoginResult> LoginAsync(string state, string accessToken, string refreshToken);
        Task<KleosLoginResult> TryAutoLoginAsync();
        Task LogoutAsync();
        Task RegisterDevice(string token);
        Task TryRefreshTokenAsync();
        Task SaveEnvironmentSettingsAsync();
    }
}
