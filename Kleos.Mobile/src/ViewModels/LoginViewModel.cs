/*
 * Drives sign-in and reports success as a bool. AutoLoginAsync tries a stored session, and
 * LoginAsync passes the state and tokens from the OpenID Connect client to the identity service.
 * Both map KleosLoginResult to true only on Success and log out after an exception. After an
 * interactive login, CompleteLoginAsync sends the user to a pending notification, a shared file or
 * the main shell; AutoLoginAsync does not call it. Both success paths then start analytics through
 * PendoServiceManager, which needs a granted platform permission. IsBusy is raised for the length
 * of each login call.
 */
using IdentityModel.OidcClient;
using Kleos.Mobile.Models;
using Kleos.Mobile.Services;
using Microsoft.Extensions.Logging;
using Microsoft.Toolkit.Mvvm.Messaging;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using TelroVo.Core.Mobile.Abstractions;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces.Enum;
using TelroVo.Core.Mobile.Abstractions.Services.Remote;
using TelroVo.Core.Mobile.Abstractions.Services.Notifications;
using NotificationService = TelroVo.Core.Mobile.Abstractions.Services.Notifications.NotificationService;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Models.NavigationParameters;
using TelroVo.Legal.Mobile.ViewModels.WKViewModels;
using TelroVo.Legal.Mobile.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Kleos.Mobile.Models.Pendo;

namespace Kleos.Mobile.ViewModels
{
    public class LoginViewModel : WKViewModelLegalBase
    {
        private readonly IIdentityService identityService;
        private readonly ISettingsService settingsService;
        private readonly ShareService shareService;
        private string appVersion;
        /// <summary>
        /// Starts true and is cleared only at the end of CompleteLoginAsync.
        /// </summary>
        private bool isFirstRun = true;
        public bool IsFirstRun
        {
            get => isFirstRun;
            set => SetProperty(ref isFirstRun, value);
        }
        public string AppVersion
        {
            get => appVersion;
            set => SetProperty(ref appVersion, value);
        }

        public LoginViewModel(IIdentityService identityService, ISettingsService settingsService, ShareService shareService)
        {
            this.identityService = identityService;
            this.settingsService = settingsService;
            this.shareService = shareService;
            // For example, version 2.1.0 and build 45 give "Version 2.1.0 (45)".
            AppVersion = "Version " + VersionTracking.CurrentVersion + " (" + VersionTracking.CurrentBuild + ")";
        }
        /// <summary>
        /// On InvalidClientVersion it shows a translated error and logs out. Any other non-success
        /// result returns false and leaves the session as it is. An exception logs out and returns
        /// false. The finally block clears IsBusy on every path, including the early return.
        /// </summary>
        public async Task<bool> AutoLoginAsync()
        {
            bool autoLoginResult = false;
            IsBusy = true;
            try
            {
                var loginResult = await identityService.TryAutoLoginAsync();
                if (loginResult == KleosLoginResult.Success)
                {
                    // TryInitializePendoAsync catches and logs its own exceptions, so analytics
                    // failures cannot turn a successful login into false.
                    await TryInitializePendoAsync();
                    autoLoginResult = true;
                }
                else
                {
                    autoLoginResult = false;

                    if (loginResult == KleosLoginResult.InvalidClientVersion)
                    {
                        await ShowTranslatedErrorAsync("Login.MinimumVersionError", "Login.MinimumVersionErrorTitle");
                        await identityService.LogoutAsync();
                    }
                }
            }
            catch
            {
                // If this logout throws, the exception reaches the caller, but finally still
                // clears IsBusy.
                await identityService.LogoutAsync();
                return false;
            }
            finally
            {
                IsBusy = false;
            }

            return autoLoginResult;
        }

        /// <summary>
        /// Resets the idle timestamp and broadcasts LoginCompletedMessage before navigating. A
        /// pending notification has priority over a shared file, and the main shell is the
        /// fallback.
        /// </summary>
        public async Task CompleteLoginAsync()
        {
            settingsService.IdleDateTime = DateTime.Now;
            WeakReferenceMessenger.Default.Send(new LoginCompletedMessage());
            if (NotificationService.ExistsNotification())
            {
                IsBusy = true;
                await NavigationService.NavigateToAsync("//main");
                await HandlerPushNotificationAsync();
                IsBusy = false;
            }
            else if (shareService.HasShareTargetFilePath)
            {
                // The shared path is read and then cleared before navigation, so a later login
                // does not reopen the same file.
                var navArgs = new DocumentFormNavigationParameters(new FileResult(shareService.GetShareTargetFilePath()));
                shareService.ClearShareTargetFilePath();
                await NavigationService.NavigateToAsync("DocumentForm", navArgs);
            }
            else
            {
                await NavigationService.NavigateToAsync("//main");
            }
            // These flags change only after navigation has finished without throwing.
            IsFirstRun = false;
            App.IsAppOpenedAndLogged = true;
        }

        /// <summary>
        /// Unlike AutoLoginAsync, it logs out on every non-success result. An exception shows the
        /// translated general login error, logs out and returns false.
        /// </summary>
        public async Task<bool> LoginAsync(string state, LoginResult loginResult)
        {
            IsBusy = true;
            bool loginCompleted = false;
            try
            {
                var result = await identityService.LoginAsync(state, loginResult.AccessToken, loginResult.RefreshToken);
                if (result == KleosLoginResult.Success)
                {
                    // CompleteLoginAsync runs first. If it throws, the catch reports a login error
                    // and logs out even though the identity service returned Success.
                    await CompleteLoginAsync();
                    await TryInitializePendoAsync();
                    loginCompleted = true;
                }
                else
                {
                    loginCompleted = false;

                    if (result == KleosLoginResult.InvalidClientVersion)
                    {
                        await ShowTranslatedErrorAsync("Login.MinimumVersionError", "Login.MinimumVersionErrorTitle");
                    }

                    await identityService.LogoutAsync();
                }
            }
            catch (Exception ex)
            {
                string generalText = TranslationService.GetString("General.LoginError", "Login error");
                await ShowErrorAsync(generalText, ex);
                await identityService.LogoutAsync();
                return false;
            }
            finally
            {
                IsBusy = false;
            }

            return loginCompleted;
        }

        /// <summary>
        /// Does nothing unless the status is Granted and the platform key is non-blank. iOS uses
        /// the iOS key and every other platform uses the Android key. The method initializes the
        /// app first, then fetches extra user data, and initializes the user only when the response
        /// is 200 with a non-null Result. Errors are logged and not rethrown.
        /// </summary>
        private async Task HandleInitializePendo(PermissionStatus status)
        {
            try
            {
                if (status != PermissionStatus.Granted)
                {
                    return;
                }

                // This local resolves from ServiceHost and shadows the injected settingsService
                // field.
                var settingsService = ServiceHost.Services.Resolve<ISettingsService>();
                var pendoApiKey = "";
                if (Device.RuntimePlatform == Device.iOS)
                {
                    pendoApiKey = settingsService.PendoiOSApiKey;
                }
                else
                {
                    pendoApiKey = settingsService.PendoAndroidApiKey;
                }

                if (string.IsNullOrWhiteSpace(pendoApiKey))
                {
                    return;
                }

                PendoServiceManager.Instance.AppInitialize(pendoApiKey);

                var httpClient = CreateHttpClient();
                using var httpResponse = await httpClient.GetAsync($"UserInfo/GetPendoAdditionalData");
                // Only an exact 200 leads to user initialization; other success codes such as 204
                // skip it.
                if (httpResponse.StatusCode == HttpStatusCode.OK)
                {
                    var pendoUserData = await httpResponse.Content.ReadFromJsonAsync<ApiResponse<PendoUserData>>();
                    if (pendoUserData != null && pendoUserData.Result != null)
                    {
                        PendoServiceManager.Instance.UserInitialize(pendoUserData.Result, identityService.User);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
            }
        }
        /// <summary>
        /// When permission is already granted, it initializes at once. Otherwise it asks
        /// platformService to request permission and passes a callback that runs
        /// HandleInitializePendo with the resulting status, so the timing depends on that service.
        /// </summary>
        private async Task TryInitializePendoAsync()
        {
            try
            {
                var platformService = ServiceHost.Services.Resolve<IPlatformService>();
                PermissionStatus status = await platformService.CheckStatusAsync();

                if (status != PermissionStatus.Granted)
                {
                    await platformService.RequestAsync(async (s) => await HandleInitializePendo(s));
                    return;
                }
                await HandleInitializePendo(status);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
            }
        }
    }
}
