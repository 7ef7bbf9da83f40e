/*
 * Runs the identity provider's sign-out in an embedded web view and then clears the local session.
 * The constructor builds OidcClientOptions from the logged-in authority and IdentitySettings, with
 * CallbackScheme as the post-logout redirect. It takes the LogoutViewModel from the binding
 * context. OnAppearing prepares the end-session URL with the saved state and loads it. When the
 * web view reaches a URL containing account/logout, the view model does the local logout and
 * navigation.
 */
using IdentityModel.OidcClient;
using Kleos.Mobile.Settings;
using Kleos.Mobile.ViewModels;
using Microsoft.Extensions.Options;
using TinyHelpers.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Core.Mobile.Abstractions;

namespace Kleos.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LogoutPage : WKContentPageBase
    {
        /// <summary>
        /// Recreated on each OnAppearing from the options built once in the constructor.
        /// </summary>
        private OidcClient oidcClient;
        private readonly OidcClientOptions options;
        private readonly LogoutViewModel viewModel;
        public LogoutPage()
        {
            InitializeComponent();
            var authorityUrl = ServiceHost.Services.Resolve<ISettingsService>().LoggedAuthority;
            var identitySettings = ServiceHost.SystemServices.GetService<IOptions<IdentitySettings>>().Value;
            options = new OidcClientOptions
            {
                Authority = authorityUrl,
                ClientId = identitySettings.ClientId,
                Scope = identitySettings.Scope,
                RedirectUri = identitySettings.RedirectUri,
                PostLogoutRedirectUri = identitySettings.CallbackScheme
            };
            // Read after InitializeComponent, so any binding context set by the XAML is already in
            // place.
            viewModel = BindingContext as LogoutViewModel;
        }

        /// <summary>
        /// Hides the web view while the logout URL is prepared and shows it again in finally, even
        /// on failure. Exceptions appear in an alert titled "Sign-out".
        /// </summary>
        protected async override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                viewModel.IsBusy = true;
                IdentityWebView.IsVisible = false;
                oidcClient = new OidcClient(options);

                var settingsService = ServiceHost.Services.Resolve<ISettingsService>();

                var request = new LogoutRequest()
                {
                    State = settingsService.State,
                };
                // PrepareLogoutAsync builds the end-session URL, which becomes the web view's
                // source.
                var result = await oidcClient.PrepareLogoutAsync(request);
                IdentityWebView.Source = result;
            }
            catch (System.Exception ex)
            {
                await DisplayAlert("Sign-out", ex.Message, "OK");
            }
            finally
            {
                viewModel.IsBusy = false;
                IdentityWebView.IsVisible = true;
            }
        }
        /// <summary>
        /// The match is a case-insensitive substring test on the full URL, and each matching
        /// navigation starts a local logout.
        /// </summary>
        private async void IdentityWebView_Navigated(object sender, WebNavigatedEventArgs e)
        {
            if (e.Url.ContainsIgnoreCase("account/logout"))
            {
                await viewModel.LogoutAsync();
            }
        }
    }
}
