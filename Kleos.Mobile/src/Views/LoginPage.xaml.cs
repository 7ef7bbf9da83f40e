/*
 * Runs the sign-in screen. On its first appearance it asks the view model for an automatic login,
 * and when enough idle time has passed it puts a biometric prompt in front of that login.
 * Otherwise it starts an OIDC authorization flow in the embedded web view. The Navigating handler
 * inspects each requested URL: app-scheme callbacks either switch the identity authority and
 * restart the flow, or are processed as authorization responses, and some http links are sent to
 * the external browser. UpdateSourceWebViewAsync must have set oidcClient and state before any
 * callback is processed.
 */
using System;
using System.Threading.Tasks;
using Kleos.Mobile.ViewModels;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Plugin.Fingerprint.Abstractions;
using Kleos.Mobile.Controls;
using Kleos.Mobile.Settings;
using TelroVo.Core.Mobile.Abstractions;
using TelroVo.Core.Mobile.Abstractions.Services.Biometrics;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Core.Mobile.Abstractions.Views;
using IdentityModel.OidcClient;
using TinyHelpers.Extensions;
using System.Web;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TelroVo.Core.Mobile.Abstractions.Helpers;
using LoginResult = IdentityModel.OidcClient.LoginResult;

namespace Kleos.Mobile.Views
{
    public partial class LoginPage : WKContentPageBase
    {
        readonly LoginViewModel viewModel;
        readonly BiometricService biometricService;
        readonly ITranslationService translationService;
        readonly ISettingsService settingsService;
        readonly IIdentityService identityService;

        /// <summary>
        /// True only while a flow started by an authority switch is loading; Navigating reads it to
        /// keep the spinner up, and Navigated clears it.
        /// </summary>
        private bool _isRedirect;
        /// <summary>
        /// Last URL accepted by Navigating; it is reset whenever a new flow starts so the first
        /// page of that flow is not seen as a repeat.
        /// </summary>
        private string previousUrl = String.Empty;
        /// <summary>
        /// oidcClient and state are replaced together on each flow start, because
        /// ProcessResponseAsync must get the state from the same PrepareLoginAsync call.
        /// </summary>
        private OidcClient oidcClient;
        private AuthorizeState state;
        /// <summary>
        /// Makes OnAppearing run the login flow once per page instance; later appearances return
        /// before base.OnAppearing is called.
        /// </summary>
        private bool isLoaded;

        public LoginPage()
        {
            InitializeComponent();

            // The view model comes from the BindingContext set up by InitializeComponent, so this
            // assignment must follow that call.
            viewModel = BindingContext as LoginViewModel;
            biometricService = ServiceHost.Services.Resolve<BiometricService>();
            translationService = ServiceHost.Services.Resolve<ITranslationService>();
            settingsService = ServiceHost.Services.Resolve<ISettingsService>();
            identityService = ServiceHost.Services.Resolve<IIdentityService>();
        }

        protected override async void OnAppearing()
        {
            if (isLoaded)
                return;

            isLoaded = true;

            base.OnAppearing();

            // The spinner stays on and the web view hidden until a login completes or a sign-in
            // page is shown.
            viewModel.IsBusy = true;
            IdentityWebView.IsVisible = false;

            var autoLoginResult = await viewModel.AutoLoginAsync();

            if (autoLoginResult)
            {
                // The && short-circuits, so device availability is only queried when the user
                // setting is on.
                var isBiometricEnabled = settingsService.IsBiometricEnabled && await biometricService.GetAvailabilityAsync() == FingerprintAvailability.Available;
                // Example: with a 5-minute timeout and IdleDateTime 10:00, at 10:07 the gap of 7
                // minutes exceeds 5 and the prompt is shown; at 10:03 login completes directly.
                var isBiometricTimedLogout = DateTime.Now - settingsService.IdleDateTime > TimeSpan.FromMinutes(settingsService.BiometricsTimeoutMinutes);
                if (isBiometricEnabled && isBiometricTimedLogout)
                {
                    // The prompt starts after 200 ms on the main thread, and the task is
                    // discarded, so OnAppearing returns at once while the spinner remains.
                    _ = Task.Delay(200).ContinueWith(async _ =>
                    {
                        await MainThread.InvokeOnMainThreadAsync(async () =>
                        {
                            var title = translationService.GetString("General.BiometricsLoginTitle", "Biometric Login");
                            try
                            {
                                var message = translationService.GetString("General.BiometricsLoginMessage", "Login with your biometric credentials");
                                var result = await biometricService.AuthenticateAsync(title, message);
                                if (result.Status == FingerprintAuthenticationResultStatus.Succeeded)
                                {
                                    await viewModel.CompleteLoginAsync();
                                }
                                else
                                {
                                    // Any status other than Succeeded, such as a cancel or a
                                    // failed match, drops the session and shows the web sign-in.
                                    await identityService.LogoutAsync();
                                    await UpdateSourceWebViewAsync();
                                }
                            }
                            catch (Exception ex)
                            {
                                // An exception here shows an alert and then falls back to the
                                // sign-in web page.
                                await DisplayAlert(title, ex.Message, "OK");
                                await identityService.LogoutAsync();
                                await UpdateSourceWebViewAsync();
                            }
                        });
                    });
                }
                else
                {
                    await viewModel.CompleteLoginAsync();
                }
            }
            else
            {
                await UpdateSourceWebViewAsync();
            }
        }

        /// <summary>
        /// Builds client options from the stored authority and the identity settings, prepares a
        /// login and points the web view at its start URL; isRedirect marks an authority switch.
        /// </summary>
        private async Task UpdateSourceWebViewAsync(bool isRedirect = false)
        {
            previousUrl = String.Empty;

            _isRedirect = isRedirect;

            var settingsService = ServiceHost.Services.Resolve<ISettingsService>();
            var authority = settingsService.LoggedAuthority;
            var identitySettings = ServiceHost.SystemServices.GetService<IOptions<IdentitySettings>>().Value;
            var logger = ServiceHost.SystemServices.GetService<ILoggerFactory>().CreateLogger(GetType());

            OidcClientOptions options = new OidcClientOptions
            {
                Authority = authority,
                ClientId = identitySettings.ClientId,
                Scope = identitySettings.Scope,
                RedirectUri = identitySettings.RedirectUri,
                PostLogoutRedirectUri = identitySettings.CallbackScheme,
            };

            // Retries until PrepareLoginAsync succeeds, creating a new client each attempt; every
            // failure is logged and shown in an alert whose only button is Retry.
            bool done = false;

            while (!done)
            {
                try
                {
                    oidcClient = new OidcClient(options);
                    state = await oidcClient.PrepareLoginAsync();

                    IdentityWebView.Source = state.StartUrl;
                    done = true;
                }
                catch (Exception ex)
                {
                    logger.LogError(ex, ex.Message);

                    var title = translationService.GetString("General.LoginServiceUnavailableTitle", "Error");
                    var message = translationService.GetString("General.LoginServiceUnavailableRetryMessage", "The login is unavailable at the moment. Please try again later");
                    var action = translationService.GetString("General.Retry", "Retry");
                    await DisplayAlert(title, message, action);
                }
            }
        }

        /// <summary>
        /// Runs before each web view navigation, hides the view, and decides whether to cancel,
        /// handle or allow the URL.
        /// </summary>
        private async void IdentityWebView_Navigating(object sender, WebNavigatingEventArgs e)
        {
            try
            {
                viewModel.IsBusy = true;
                IdentityWebView.IsVisible = false;

                Console.WriteLine($"Navigazione pagine: {e.Url} | SPINNER: {viewModel.IsBusy} VISIBILITA BROSWER: {IdentityWebView.IsVisible}");

                // URLs with the app's callback scheme are never shown; they carry either an
                // authority-switch request or the authorization response.
                if (e.Url.StartsWithIgnoreCase("kleosmobile:/authenticated"))
                {
                    Console.WriteLine($"Navigazione pagine: {e.Url} -> autenticata : state{state}");
                    if (e.Url.ContainsIgnoreCase("azure=True") ||
                        e.Url.ContainsIgnoreCase("azure=false"))
                    {
                        e.Cancel = true;
                        var platformService = ServiceHost.Services.Resolve<IPlatformService>();
                        var settingsService = ServiceHost.Services.Resolve<ISettingsService>();
                        // Toggles the authority. Example: with EnableAlternateEnv on and the
                        // current value equal to AuthorityUri, it becomes AuthorityAlternateUri,
                        // and the next switch goes back to AuthorityUri; with it off, it is always
                        // AuthorityUri.
                        settingsService.LoggedAuthority =
                            (platformService.EnableAlternateEnv && settingsService.LoggedAuthority == platformService.AuthorityUri) ?
                            platformService.AuthorityAlternateUri :
                                platformService.AuthorityUri;

                        viewModel.IsBusy = true;
                        IdentityWebView.IsVisible = false;
                        await UpdateSourceWebViewAsync(true);
                        return;
                    }

                    // The response is checked against the state from the most recent
                    // PrepareLoginAsync.
                    var response = await oidcClient.ProcessResponseAsync(e.Url, state);
                    Console.WriteLine($"Navigazione pagine: {e.Url} -> autenticata response: {response}");
                    if (response != null && !response.IsError)
                    {
                        var authenticated = await viewModel.LoginAsync(e.Url, response);
                        if (authenticated)
                        {
                            // Clearing the source stops the web view after a successful login; the
                            // spinner is left to the view model.
                            IdentityWebView.Source = null;
                            return;
                        }
                    }

                    // A null or error response, or a LoginAsync result of false, ends the session
                    // and restarts the web flow.
                    viewModel.IsBusy = true;
                    IdentityWebView.IsVisible = false;
                    await identityService.LogoutAsync();
                    await UpdateSourceWebViewAsync();
                    return;
                }
                else if (!previousUrl.Equals(e.Url) &&
                    (e.Url.StartsWithIgnoreCase("http") || e.Url.StartsWithIgnoreCase("https")))
                {
                    // Gdpr and GoToExthernalLinkMobile links, unless they are ForgotPassword
                    // pages, open the "url" query parameter externally. For example,
                    // ".../GoToExthernalLinkMobile?url=X" opens X, and the view returns to the
                    // start page.
                    if (!e.Url.ContainsIgnoreCase("Forgotten/ForgotPassword") &&
                        (e.Url.ContainsIgnoreCase("Gdpr") ||
                        e.Url.ContainsIgnoreCase("GoToExthernalLinkMobile")))
                    {
                        await Utilities.OpenLinkToExternalBroswerAsync(HttpUtility.ParseQueryString(new Uri(e.Url).Query).Get("url"));

                        //In  caso di richiesta da parte dell ' app mentre si sta tentando di aprire il link , al termine riapro la home page di login 
                        IdentityWebView.Source = state.StartUrl;
                        e.Cancel = true;

                        viewModel.IsBusy = false;
                        IdentityWebView.IsVisible = true;
                        return;

                    }
                }
                else if (e.Url.ContainsIgnoreCase("https://www.legalpublisher.example/privacy"))
                {
                    // This branch is reached only for a URL that is not http(s) or that repeats
                    // previousUrl; a matching privacy URL is then cancelled.
                    e.Cancel = true;
                    return;
                }

                // A null URL is stored as empty so the Equals call above never runs on null.
                previousUrl = e.Url ?? String.Empty;

                // During a provider switch the spinner stays on and the web view stays hidden.
                // _isRedirect is cleared once a page of the new flow has finished loading.
                if (!_isRedirect)
                {
                    viewModel.IsBusy = false;
                    IdentityWebView.IsVisible = true;
                }

                Console.WriteLine($"fine navigazione pagine: {e.Url} | SPINNER: {viewModel.IsBusy} VISIBILITA BROSWER: {IdentityWebView.IsVisible}");
            }
            catch (Exception ex)
            {
                // The error display is not awaited, and any exception from the steps above ends up
                // here.
                viewModel?.ShowErrorAsync(ex);
            }
        }

        private void IdentityWebView_Navigated(object sender, WebNavigatedEventArgs e)
        {
            // IsFirstRun is cleared after any completed navigation, including ones that keep the
            // spinner shown.
            viewModel.IsFirstRun = false;

            if (_isRedirect)
            {
                // Clearing the flag here means later Navigating calls in the new flow show the web
                // view again.
                _isRedirect = false;
                viewModel.IsBusy = false;
                IdentityWebView.IsVisible = true;
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning false leaves the hardware back press to the default handling instead of
            // consuming it, and the base method is not called.
            return false;
        }
    }
}
