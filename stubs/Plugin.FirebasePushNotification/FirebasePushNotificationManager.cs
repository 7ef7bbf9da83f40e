// Stand-in for Plugin.FirebasePushNotification's Android part: the notification channel and the flags
// that the launcher activity sets. The stand-in phone has no notification tray, so no intent it starts
// comes from a tapped notification and ProcessIntent has nothing to hand on.
using Android.App;
using Android.Content;

namespace Plugin.FirebasePushNotification
{
    public static class FirebasePushNotificationManager
    {
        public static string DefaultNotificationChannelId { get; set; }

        public static string DefaultNotificationChannelName { get; set; }

        public static ActivityFlags NotificationActivityFlags { get; set; }

        public static void ProcessIntent(Activity activity, Intent intent, bool enableDelayedResponse = true)
        {
        }
    }
}
