using Android.App;
using Android.Content.PM;
using Android.OS;
using Kleos.Mobile.Droid.Services;
using Kleos.Mobile.Services;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using Xamarin.Forms.Platform.Android;

namespace Kleos.Mobile.Droid
{
    /// <summary>
    /// Runs the app, started by SplashActivity: Forms and the app's host are set up with the
    /// platform's services before the app is loaded.
    /// </summary>
    [Activity(LaunchMode = LaunchMode.SingleTask, ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class MainActivity : FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            Xamarin.Forms.Forms.Init(this, savedInstanceState);
            PendoServiceManager.Instance = new PendoService { Application = Application };
            Host.Init((_, container) =>
            {
                container.Register<IPlatformService, PlatformService>().AsSingleton();
                container.Register<ICookieService, CookieService>().AsSingleton();
            });
            LoadApplication(new App());
        }
    }
}
