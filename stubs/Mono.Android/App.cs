// Stand-in for Android.App of Mono.Android and AndroidX's AppCompat and Core: activities, the
// application and notifications. The device drives an activity's lifecycle through Instrumentation,
// as Android's own test runner does; notifications are shown on the console.
using System;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;

namespace Android.App
{
    public class Activity : Context
    {
        public Intent Intent { get; set; }

        public ScreenOrientation RequestedOrientation { get; set; } = ScreenOrientation.Unspecified;

        public bool IsFinishing { get; private set; }

        public Application Application => Android.App.Application.Context as Application;

        protected internal virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected internal virtual void OnNewIntent(Intent intent)
        {
        }

        protected internal virtual void OnResume()
        {
        }

        protected internal virtual void OnPause()
        {
        }

        public void Finish()
        {
            IsFinishing = true;
            Console.WriteLine($"[activity] finish {GetType().FullName}");
        }
    }

    /// <summary>Calls an activity's lifecycle methods, as the phone does when it starts, shows, hides or re-targets the activity.</summary>
    public class Instrumentation
    {
        public void CallActivityOnCreate(Activity activity, Bundle icicle) => activity.OnCreate(icicle);

        public void CallActivityOnNewIntent(Activity activity, Intent intent) => activity.OnNewIntent(intent);

        public void CallActivityOnResume(Activity activity) => activity.OnResume();

        public void CallActivityOnPause(Activity activity) => activity.OnPause();
    }

    public class Application : Context
    {
        private readonly AssetManager assets;

        /// <summary>An application whose assets are the files of the given folder.</summary>
        public Application(string assetsFolder) => assets = new AssetManager(assetsFolder);

        /// <summary>The running application: the device sets it when it starts the app.</summary>
        public static Context Context { get; set; }

        public override AssetManager Assets => assets;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Theme { get; set; }

        public bool MainLauncher { get; set; }

        public bool NoHistory { get; set; }

        public ScreenOrientation ScreenOrientation { get; set; }

        public LaunchMode LaunchMode { get; set; }

        public ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) => Actions = actions;

        public string[] Actions { get; }

        public string[] Categories { get; set; }

        public string[] DataMimeTypes { get; set; }
    }

    public enum NotificationImportance
    {
        Default = 3,
    }

    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
            Name = name;
        }

        public string Id { get; }

        public string Name { get; }

        public string Description { get; set; }
    }

    public class NotificationManager : Java.Lang.Object
    {
        internal NotificationManager()
        {
        }

        public void CreateNotificationChannel(NotificationChannel channel)
            => Console.WriteLine($"[notification] channel {channel.Id} \"{channel.Name}\": {channel.Description}");
    }
}

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : Android.App.Activity
    {
    }
}

namespace AndroidX.Core.App
{
    public sealed class NotificationManagerCompat : Java.Lang.Object
    {
        private NotificationManagerCompat()
        {
        }

        public static NotificationManagerCompat From(Context context) => new NotificationManagerCompat();

        /// <summary>The app-wide switch of the stand-in phone, on as after an install; the phone's settings turn it off.</summary>
        public static bool Enabled { get; set; } = true;

        public bool AreNotificationsEnabled() => Enabled;
    }
}
