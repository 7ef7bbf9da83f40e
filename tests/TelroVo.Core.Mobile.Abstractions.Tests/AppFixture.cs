using System.Globalization;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using TelroVo.Core.Mobile.Abstractions;
using TelroVo.Core.Mobile.Abstractions.Models.Remote;
using TelroVo.Core.Mobile.Abstractions.Navigation;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces.Enum;
using Xamarin.Forms;
using Xunit;

namespace TelroVo.Core.Mobile.Abstractions.Tests
{
    /// <summary>
    /// Sets up what the app's host sets up before any view model or rule is built: headless Forms,
    /// the service provider with its logger factory, and the container's services.
    /// </summary>
    public sealed class AppFixture
    {
        public AppFixture()
        {
            Forms.Init();
            ServiceHost.SystemServices = new ServiceCollection()
                .AddSingleton<ILoggerFactory>(NullLoggerFactory.Instance)
                .BuildServiceProvider();

            var container = ServiceHost.Services;
            container.Register<ITranslationService, KeyTranslationService>().AsSingleton();
            container.Register<ILocalizationService, InvariantLocalizationService>().AsSingleton();
            container.Register<IIdentityService, SignedOutIdentityService>().AsSingleton();
            container.Register<NavigationService>().AsSingleton();
        }
    }

    [CollectionDefinition(Name)]
    public sealed class AppCollection : ICollectionFixture<AppFixture>
    {
        public const string Name = "App";
    }

    /// <summary>Answers each key with the key and a slot for a parameter, so messages can be compared.</summary>
    internal sealed class KeyTranslationService : ITranslationService
    {
        public Task LoadTranslationsAsync(string country, string culture) => Task.CompletedTask;

        public string GetString(string key, string defaultValue = null) => key == null ? defaultValue : key + " {0}";
    }

    internal sealed class InvariantLocalizationService : ILocalizationService
    {
        public string Country => "IT";
        public CultureInfo CurrentCultureInfo => CultureInfo.InvariantCulture;
        public void SetLocale() { }
        public void SetLocale(string country, string culture) { }
    }

    internal sealed class SignedOutIdentityService : IIdentityService
    {
        public UserInformation User => null;
        public Task<KleosLoginResult> LoginAsync(string state, string accessToken, string refreshToken) => Task.FromResult(KleosLoginResult.Error);
        public Task<KleosLoginResult> TryAutoLoginAsync() => Task.FromResult(KleosLoginResult.Error);
        public Task LogoutAsync() => Task.CompletedTask;
        public Task RegisterDevice(string token) => Task.CompletedTask;
        public Task TryRefreshTokenAsync() => Task.CompletedTask;
        public Task SaveEnvironmentSettingsAsync() => Task.CompletedTask;
    }
}
