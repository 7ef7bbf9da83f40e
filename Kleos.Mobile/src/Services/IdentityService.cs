/*
 * Signs the user in against the service and keeps the resulting session state. LoginAsync stores
 * the given tokens and TryAutoLoginAsync reuses stored ones; both run DoLoginAsync. DoLoginAsync
 * fetches environment settings, checks the app version and reads the session. It then fills User,
 * claims, translations, locale and country customizations, and registers the push-notification
 * device. Tokens, State, ServiceUri and MinimumVersion live in the settings service, so
 * SaveEnvironmentSettingsAsync must run before NeedToUpdateApp can read a minimum version.
 * LogoutAsync clears local state even when its server calls fail.
 */
using IdentityModel.OidcClient;
using Kleos.Mobile.Authorization;
using Kleos.Mobile.Settings;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Polly;
using TelroVo.Core.Mobile.Abstractions;
using TelroVo.Core.Mobile.Abstractions.Models.Remote;
using TelroVo.Core.Mobile.Abstractions.Services;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces.Enum;
using TelroVo.Core.Mobile.Abstractions.Services.Remote;
using TelroVo.Legal.Mobile.Architecture;
using TelroVo.Legal.Mobile.Models.Notifications;
using TelroVo.Legal.Mobile.Services.Api;
using Xamarin.Essentials;

using Plugin.FirebasePushNotification;

using System;
using System.Threading.Tasks;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Collections.Generic;

namespace Kleos.Mobile.Services
{
    public class IdentityService : WKServiceBase, IIdentityService
    {
        const string MINIMUM_VERSION_KEY = "MobileMinimumVersion";
        const string SERVICE_URI_KEY = "ServiceUri";
        const string PENDO_IOS_API_KEY = "PendoIosApiKey";
        const string PENDO_ANDROID_API_KEY = "PendoAndroidApiKey";
        /// <summary>
        /// Country whose customizations were loaded last, so a later login for another country
        /// unloads them first.
        /// </summary>
        private string previousCountry;

        private readonly ILocalizationService localizationService;
        private readonly ITranslationService translationService;
        private readonly ICookieService cookieService;
        private readonly ISettingsService settingsService;
        private readonly IAuthorizationService authorizationService;
        private readonly IPlatformService platformService;

        private UserInformation user = null;
        /// <summary>
        /// Null until a login reaches the session step, and null again after LogoutAsync.
        /// </summary>
        public UserInformation User
        {
            get => user;
            private set => SetProperty(ref user, value);
        }

        public IdentityService(
            ILocalizationService localizationService,
            ITranslationService translationService,
            ICookieService cookieService,
            ISettingsService settingsService,
            IAuthorizationService authorizationService,
            IPlatformService platformService
            )
        {
            this.localizationService = localizationService;
            this.translationService = translationService;
            this.cookieService = cookieService;
            this.settingsService = settingsService;
            this.authorizationService = authorizationService;
            this.platformService = platformService;
        }

        /// <summary>
        /// State and both tokens are saved before the login sequence, which reads the access token
        /// from settings.
        /// </summary>
        public async Task<KleosLoginResult> LoginAsync(string state, string accessToken, string refreshToken)
        {
            settingsService.SaveCredentials(state, accessToken, refreshToken);
            return await DoLoginAsync();
        }

        private async Task<KleosLoginResult> DoLoginAsync()
        {
            // pre-save env variables
            await SaveEnvironmentSettingsAsync();
            // Runs after SaveEnvironmentSettingsAsync because that step fills MinimumVersion. An
            // outdated app returns here before any session request is made.
            if (NeedToUpdateApp())
                return KleosLoginResult.NeedToUpdateApp;

            using HttpResponseMessage httpResponse = await CreateHttpClient().GetAsync("UserInfo/GetSession");

            // Only 401, 403 and 500 count as a failed login. Clearing credentials makes IsLogged
            // false, so TryAutoLoginAsync will not retry with the same tokens.
            switch (httpResponse.StatusCode)
            {
                case System.Net.HttpStatusCode.Unauthorized:
                case System.Net.HttpStatusCode.Forbidden:
                case System.Net.HttpStatusCode.InternalServerError:
                    settingsService.ClearCredentials();
                    return KleosLoginResult.Error;
            }

            var response = await httpResponse.Content.ReadFromJsonAsync<ApiResponse<UserInformation>>();

            User = response.Result;
            // Tags later AppCenter crash and analytics reports with this user's id.
            Microsoft.AppCenter.AppCenter.SetUserId(user.UserId.ToString());
            settingsService.BiometricsTimeoutMinutes = user.GetBiometricsTimeout();

            authorizationService.Claims = response.Result.Claims;

            string country = response.Result.CountryCode;
            string uiCulture = response.Result.UICulture;

            // The translation dictionary for this country and culture is replaced before the
            // thread culture and the customizations change.
            await translationService.LoadTranslationsAsync(country, uiCulture);
            localizationService.SetLocale(country, uiCulture);

            // Unloads the previous login's country customizations before loading common features
            // and the new country's. On the first login previousCountry is still null.
            Loader.UnloadCustomizations(previousCountry);
            Loader.LoadCommonFeatures();
            Loader.LoadCustomizations(country);
            previousCountry = country;

            // RegisterDevice swallows its own errors, so push registration never fails the login.
            await RegisterDevice(CrossFirebasePushNotification.Current.Token);

            return KleosLoginResult.Success;
        }

        private bool NeedToUpdateApp()
        {
            bool needToUpdate = false;

            // Both strings are parsed as Version. For example, current 2.3.0 against a minimum of
            // 2.4 compares minor 3 below 4 and asks for an update, while 2.4.0 does not.
            var environmentMinVersion = new Version(ServiceHost.Services.Resolve<ISettingsService>().MinimumVersion);

            if (new Version(VersionTracking.CurrentVersion) < environmentMinVersion)
                needToUpdate = true;

            return needToUpdate;
        }

        public async Task<KleosLoginResult> TryAutoLoginAsync()
        {
            var result = KleosLoginResult.Error;

            // Without a stored access token no request is sent and the result stays Error.
            if (settingsService.IsLogged)
                result = await DoLoginAsync();

            return result;
        }

        public async Task TryRefreshTokenAsync()
        {
            var httpClient = ServiceHost.SystemServices.GetService<IHttpClientFactory>().CreateClient("kleos-identity");
            var settings = ServiceHost.SystemServices.GetService<IOptions<IdentitySettings>>().Value;

            // OAuth refresh-token grant sent as a form body to the identity client's connect/token
            // endpoint, with the configured ClientId.
            var body = new StringContent($"grant_type=refresh_token&refresh_token={settingsService.RefreshToken}&client_id={settings.ClientId}", Encoding.UTF8, "application/x-www-form-urlencoded");
            using HttpResponseMessage httpResponse = await httpClient.PostAsync("connect/token", body);

            // A non-success status throws here, leaving the stored tokens unchanged.
            httpResponse.EnsureSuccessStatusCode();

            using var jsonDocument = JsonDocument.Parse(await httpResponse.Content.ReadAsStreamAsync());
            // GetProperty throws when either token is missing from the response, again before
            // anything is saved.
            var access_token = jsonDocument.RootElement.GetProperty("access_token").GetString();
            var refresh_token = jsonDocument.RootElement.GetProperty("refresh_token").GetString();

            // The two-argument overload keeps the stored State as it is.
            settingsService.SaveCredentials(access_token, refresh_token);
        }

        public async Task LogoutAsync()
        {
            // Device unregistration and the server logout are best-effort: any exception is
            // swallowed so the local sign-out below still runs.
            try
            {
                await UnregisterDevice();
                using var x = await CreateHttpClient().PostAsync($"WKServiceCore/Logout?sessionId={user.SessionId}", null);
            }
            catch
            {
                // ignored
            }

            // Besides the tokens, ClearCredentials also drops State, ServiceUri and
            // MinimumVersion.
            cookieService.ClearCookies();
            settingsService.ClearCredentials();

            User = null;
        }

        public async Task RegisterDevice(string token)
        {
            try
            {
                // Any platform other than Android is reported as IOS. Errors while building or
                // sending the DTO are swallowed.
                var notificationDevice = new NotificationDeviceDto
                {
                    DeviceId = platformService.GetDeviceId(),
                    Token = token,
                    PlatformVersion = DeviceInfo.VersionString,
                    Platform = DeviceInfo.Platform == DevicePlatform.Android ? NotificatoinDevicePlatform.Android : NotificatoinDevicePlatform.IOS
                };
                await ApiClient.GetInstance().FirebaseRegisterOrUpdateDevice(notificationDevice);
            }
            catch
            {
                // quiet fail
            }
        }

        public async Task UnregisterDevice()
        {
            try
            {
                await ApiClient.GetInstance().FirebaseUnregisterDevice();
            }
            catch
            {
                // quiet fail
            }
        }

        public async Task SaveEnvironmentSettingsAsync()
        {
            //pre-save the settings
            var settings = ServiceHost.Services.Resolve<ISettingsService>();

            // The envID claim comes from the access token, so nothing can be fetched before one
            // exists.
            if (string.IsNullOrEmpty(settings.AccessToken))
                return;

            var appSettings = ServiceHost.SystemServices.GetService<IOptions<AppSettings>>().Value;
            string layerName = appSettings.LayerName;

            // Load only when ServiceUri and MobileMinimumVersion are missing
            if (string.IsNullOrEmpty(settings.ServiceUri) && string.IsNullOrEmpty(settings.MinimumVersion))
            {
                //get the details
                string envId = GetJwtTokenClaim(settings.AccessToken, "envID");
                // Reached only when both ServiceUri and MinimumVersion are empty, for example on
                // first login or after ClearCredentials. The layer name and the envID claim select
                // the configuration.
                HttpClient httpClient = ServiceHost.SystemServices.GetService<IHttpClientFactory>().CreateClient("kleos-identity");
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", settings.AccessToken);

                using HttpResponseMessage httpResponse = await httpClient.GetAsync($"api/EnvConfiguration?layerName={layerName}&envID={envId}");

                // A failed request, or a reply without ServiceUri or MobileMinimumVersion, throws.
                // Nothing catches it on the way out, so the login call itself fails.
                if (!httpResponse.IsSuccessStatusCode)
                    throw new Exception("Missing configuration parameters");

                var environmentProperties = await httpResponse.Content.ReadFromJsonAsync<IDictionary<string, string>>();
                if (environmentProperties == null || !environmentProperties.ContainsKey(MINIMUM_VERSION_KEY) || !environmentProperties.ContainsKey(SERVICE_URI_KEY))
                    throw new Exception("Missing configuration parameters");

                settingsService.SaveEnvironmentSettings(environmentProperties[SERVICE_URI_KEY], environmentProperties[MINIMUM_VERSION_KEY]);

                // The Pendo keys are optional: TryGetValue leaves a missing one null, and
                // SavePendoSettings keeps only the key for the running platform.
                environmentProperties.TryGetValue(PENDO_ANDROID_API_KEY, out string pendoAndroidApiKey);
                environmentProperties.TryGetValue(PENDO_IOS_API_KEY, out string pendoIosApiKey);
                settingsService.SavePendoSettings(pendoAndroidApiKey, pendoIosApiKey);
            }
        }

        private string GetJwtTokenClaim(string token, string claimName)
        {
            // Returns the first claim of that type, or null when the token has none.
            return ((JwtSecurityToken)new JwtSecurityTokenHandler().ReadToken(token)).Claims
                .FirstOrDefault(c => c.Type == claimName)?.Value;
        }
    }
}
