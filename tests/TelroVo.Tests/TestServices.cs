using System.Globalization;
using System.Threading.Tasks;
using TelroVo.Core.Mobile.Abstractions.Models.Remote;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces.Enum;

namespace TelroVo.Tests
{
    /// <summary>The app's locale, fixed to the invariant culture (shared by both test projects).</summary>
    internal sealed class InvariantLocalizationService : ILocalizationService
    {
        public string Country => "IT";
        public CultureInfo CurrentCultureInfo => CultureInfo.InvariantCulture;
        public void SetLocale() { }
        public void SetLocale(string country, string culture) { }
    }

    /// <summary>The signed-in user the tests give (null: nobody is signed in); signing in always fails.</summary>
    internal sealed class TestIdentityService : IIdentityService
    {
        public TestIdentityService(UserInformation user) => User = user;

        public UserInformation User { get; }
        public Task<KleosLoginResult> LoginAsync(string state, string accessToken, string refreshToken) => Task.FromResult(KleosLoginResult.Error);
        public Task<KleosLoginResult> TryAutoLoginAsync() => Task.FromResult(KleosLoginResult.Error);
        public Task LogoutAsync() => Task.CompletedTask;
        public Task RegisterDevice(string token) => Task.CompletedTask;
        public Task TryRefreshTokenAsync() => Task.CompletedTask;
        public Task SaveEnvironmentSettingsAsync() => Task.CompletedTask;
    }
}
