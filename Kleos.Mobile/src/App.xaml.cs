/*
 * Wires up the Xamarin.Forms application's lifecycle. The constructor resolves services from
 * ServiceHost, initialises the DevExpress and Syncfusion UI libraries, sets the locale and
 * installs the AppShell. OnStart initialises App Center once per process and registers the
 * Firebase push handlers, which pass notifications to the current page's WKViewModelBase view
 * model. OnSleep and OnResume share static flags and the stored idle time. On resume, those decide
 * whether to ask for biometric re-authentication and whether to open a pending shared file in the
 * document form.
 */
using System;
using System.Resources;
using System.Threading.Tasks;
using Kleos.Mobile.Settings;
using Plugin.FirebasePushNotification;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Plugin.Fingerprint.Abstractions;
using TelroVo.Core.Mobile.Abstractions;
using TelroVo.Core.Mobile.Abstractions.Navigation;
using TelroVo.Core.Mobile.Abstractions.Services.Biometrics;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using Xamarin.Essentials;
using Xamarin.Forms;
using TelroVo.Legal.Mobile.Services;
using TelroVo.Legal.Mobile.Models.NavigationParameters;
using TelroVo.Core.Mobile.Abstractions.Services.Notifications;
using NotificationService = TelroVo.Core.Mobile.Abstractions.Services.Notifications.NotificationService;
using TelroVo.Core.Mobile.Abstractions.ViewModels;
using DevExpress.XamarinForms.Editors;
using DevExpress.XamarinForms.Navigation;
using DevExpress.XamarinForms.Popup;
using DevExpress.XamarinForms.Scheduler;
using Syncfusion.Licensing;

[assembly: Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]

namespace Kleos.Mobile
{
    public partial class App : Application
    {
        private readonly ILogger logger;
        private readonly ISettingsService settingsService;
        /// <summary>
        /// Static, so once set it stays set across App instances in the same process, and App
        /// Center start-up is attempted only on the first OnStart.
        /// </summary>
        public static bool checkInizializeAppCenter = false;
        /// <summary>
        /// Read by the push handlers to decide whether a notification may refresh the view model's
        /// push settings right away.
        /// </summary>
        public static bool IsAppOpenedAndLogged = false;
        /// <summary>
        /// Set in OnSleep and cleared in OnResume; the iOS notification-opened path uses it to tell
        /// a foreground state from a background one.
        /// </summary>
        public static bool IsAppInBackground = false;
        public static string Data { get; set; }

        public App()
        {
            settingsService = ServiceHost.Services.Resolve<ISettingsService>();
            // AppSettings supplies the Syncfusion license key here; HandleInitializeAppCenter
            // resolves it again for the App Center secrets.
            var settings = ServiceHost.SystemServices.GetRequiredService<IOptions<AppSettings>>().Value;
            logger = ServiceHost.SystemServices.GetService<ILoggerFactory>().CreateLogger(GetType());

            // The third-party control libraries and the license are set up before
            // InitializeComponent, so the XAML that follows can use their controls.
            DevExpress.XamarinForms.Editors.Initializer.Init();
            DevExpress.XamarinForms.Navigation.Initializer.Init();
            DevExpress.XamarinForms.Popup.Initializer.Init();
            DevExpress.XamarinForms.Scheduler.Initializer.Init();

            SyncfusionLicenseProvider.RegisterLicense(settings.SyncfusionLicense);

            // The locale is fixed to "en" before any page is built, so translated strings resolve
            // in that language.
            ServiceHost.Services.Resolve<ILocalizationService>().SetLocale(null, "en");

            InitializeComponent();

            MainPage = ServiceHost.Services.Resolve<AppShell>();
        }

        protected override async void OnStart()
        {
            // The flag is set before the await, so a second OnStart during the awaited permission
            // request does not start a second initialisation.
            if (!checkInizializeAppCenter)
            {
                checkInizializeAppCenter = true;
                await TryInitializeAppCenterAsync();
            }

            CrossFirebasePushNotification.Current.Subscribe("general");
            CrossFirebasePushNotification.Current.OnTokenRefresh += (s, p) =>
            {
            };

            // Received notifications only refresh push settings, and only when the visible page's
            // binding context is a WKViewModelBase and the app is open and logged in.
            CrossFirebasePushNotification.Current.OnNotificationReceived += (s, p) =>
            {
                // Firebase raises these events off the UI thread, so the work is marshalled to the
                // main thread, where Shell and view models are touched.
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        var page = Shell.Current?.CurrentPage;
                        if (page?.BindingContext is WKViewModelBase vm)
                        {
                            if (IsAppOpenedAndLogged)
                            {
                                await vm.ManagePushNotificationsSettingsAsync();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        logger.LogError(ex, ex.Message);
                    }
                });
            };

            CrossFirebasePushNotification.Current.OnNotificationOpened += (s, p) =>
            {
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        // The flag stays raised while an opened notification is being handled; the
                        // finally block lowers it on every exit path, including the early iOS
                        // return.
                        NotificationService.WaitWhenReceivePushCalendarAndroidBug = true;

                        // On iOS, if the app is neither in the background nor open and logged in,
                        // the payload is stored through NotificationService.SetPushNotification
                        // instead of being handed to a view model.
                        if (Device.RuntimePlatform == Device.iOS && !IsAppInBackground && !IsAppOpenedAndLogged)
                        {
                            NotificationService.SetPushNotification(s, p?.Data);
                            NotificationService.WaitWhenReceivePushCalendarAndroidBug = false;
                            return;
                        }
                        
                        if (Shell.Current.CurrentPage.BindingContext is WKViewModelBase viewModel)
                        {
                            // The current view model receives the sender, the full event arguments
                            // and the logged-in flag.
                            await viewModel.HandlerPushNotificationDataAsync(s, p, IsAppOpenedAndLogged);
                            if (IsAppOpenedAndLogged)
                            {
                                await viewModel.ManagePushNotificationsSettingsAsync();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        logger.LogError(ex, ex.Message);
                    }
                    finally
                    {
                        NotificationService.WaitWhenReceivePushCalendarAndroidBug = false;
                    }
                });
            };
            
            // The action handler shows an alert only when the action has a non-empty Identifier.
            // For data {id: 5}, the message reads "action from firebase id : 5 |".
            CrossFirebasePushNotification.Current.OnNotificationAction += (s, p) =>
            {
                var msg = "action from firebase";
                if (!String.IsNullOrEmpty(p.Identifier))
                {
                    foreach (System.Collections.Generic.KeyValuePair<string, object> data in p.Data)
                    {
                        msg += $" {data.Key} : {data.Value} |";
                    }
                    MainThread.BeginInvokeOnMainThread(async () =>
                    {
                        try
                        {
                            await MainPage.DisplayAlert("OnNotificationAction", msg, "cancel");
                        }
                        catch (Exception ex)
                        {
                            logger.LogError(ex, ex.Message);
                        }
                    });
                }
            };
            
            CrossFirebasePushNotification.Current.OnNotificationDeleted += (s, p) =>
            {
            };
        }

        protected override void OnSleep()
        {
            // The time saved here is the reference point for the biometric timeout check in
            // OnResume.
            IsAppInBackground = true;
            settingsService.IdleDateTime = DateTime.Now;
        }

        protected override async void OnResume()
        {
            IsAppInBackground = false;
            var checkTimeoutForBiometrics = true;

            // On Android, returning from an opened document clears IsDocumentOpen and skips the
            // biometric check for this one resume.
            if (Device.RuntimePlatform == Device.Android)
            {
                var platformService = ServiceHost.Services.Resolve<IPlatformService>();
                if (platformService.IsDocumentOpen)
                {
                    platformService.IsDocumentOpen = false;
                    checkTimeoutForBiometrics = false;
                }
            }
            
            // On iOS every resume refreshes push settings through the current page's view model,
            // if it is a WKViewModelBase.
            if (Device.RuntimePlatform == Device.iOS)
            {
                if (Shell.Current.CurrentPage.BindingContext is WKViewModelBase vm)
                {
                    await vm.ManagePushNotificationsSettingsAsync();
                }
            }

            // Open biometric modal
            if (checkTimeoutForBiometrics && settingsService.IsLogged && DateTime.Now - settingsService.IdleDateTime > TimeSpan.FromMinutes(settingsService.BiometricsTimeoutMinutes))
            {
                // Example: asleep at 10:00, resumed at 10:06 with a 5-minute timeout gives 6
                // minutes > 5, so a logged-in user is prompted. At exactly 5 minutes the strict
                // comparison gives no prompt.
                var biometricService = ServiceHost.Services.Resolve<BiometricService>();

                // The prompt is shown only if biometrics are enabled in settings and the device
                // reports them as Available; otherwise nothing further happens.
                var isBiometricOk = settingsService.IsBiometricEnabled;
                if (isBiometricOk)
                    isBiometricOk = await biometricService.GetAvailabilityAsync() == FingerprintAvailability.Available;

                if (isBiometricOk)
                {
                    // The status starts as Failed, so if AuthenticateAsync throws, the user is
                    // still logged out.
                    FingerprintAuthenticationResultStatus status = FingerprintAuthenticationResultStatus.Failed;
                    var translationService = ServiceHost.Services.Resolve<ITranslationService>();

                    try
                    {
                        var title = translationService.GetString("General.BiometricsLoginTitle", "Biometric Login");
                        var message = translationService.GetString("General.BiometricsLoginMessage", "Login with your biometric credentials");
                        status = (await biometricService.AuthenticateAsync(title, message)).Status;
                    }
                    catch
                    {

                    }
                    
                    // Any result other than Succeeded, including a cancel, navigates to "/logout".
                    if (status != FingerprintAuthenticationResultStatus.Succeeded)
                        await ServiceHost.Services.Resolve<NavigationService>().NavigateToAsync("/logout");
                }
            }

            var shareService = ServiceHost.Services.Resolve<ShareService>();
            // A file shared into the app is opened only for a logged-in user; otherwise the path
            // stays stored for a later resume.
            if (settingsService.IsLogged && shareService.HasShareTargetFilePath)
            {
                var navigationService = ServiceHost.Services.Resolve<NavigationService>();
                var fileResult = new FileResult(shareService.GetShareTargetFilePath());
                var navigationParameter = new DocumentFormNavigationParameters(fileResult, null, false);
                // The stored path is cleared before navigating, so the next resume will not open
                // the same file again.
                shareService.ClearShareTargetFilePath();
                await navigationService.NavigateToAsync("DocumentForm", navigationParameter);
            }
        }

        private void HandleInitializeAppCenter(PermissionStatus status)
        {
            try
            {
                // Without granted permission App Center is never started; the method simply
                // returns.
                if (status != PermissionStatus.Granted)
                    return;
                    
                var settings = ServiceHost.SystemServices.GetRequiredService<IOptions<AppSettings>>().Value;
                // One connection string carries both platform secrets, and App Center picks the
                // entry for the running platform. Analytics and Crashes are started together.
                AppCenter.Start($"android={settings.AndroidAppCenterSecret}; ios={settings.iOSAppCenterSecret}",
                    typeof(Analytics), typeof(Crashes));

                try
                {
                    Exception exception = null;
                    exception.Source = "test";
                }
                catch (Exception exception)
                {
                    Crashes.TrackError(exception);
                }
            }
            catch (Exception ex)
            {
                logger.LogError(ex, ex.Message);
            }
        }

        private async Task TryInitializeAppCenterAsync()
        {
            try
            {
                var platformService = ServiceHost.Services.Resolve<IPlatformService>();
                // If permission is already granted, initialisation runs at once. Otherwise
                // RequestAsync is awaited and HandleInitializeAppCenter runs in its callback with
                // the resulting status.
                var hasPermission = await platformService.CheckStatusAsync();

                if (hasPermission != PermissionStatus.Granted)
                {
                    await platformService.RequestAsync(s =>
                    {
                        HandleInitializeAppCenter(s);
                    });
                }
                else
                {
                    HandleInitializeAppCenter(hasPermission);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged rather than rethrown, because this method is awaited from
                // the async void OnStart.
                logger.LogError(ex, ex.Message);
            }
        }
    }
}
