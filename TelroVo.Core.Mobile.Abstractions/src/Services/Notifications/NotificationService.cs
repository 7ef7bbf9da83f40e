using System.Collections.Generic;
using Xamarin.Forms;

namespace TelroVo.Core.Mobile.Abstractions.Services.Notifications
{
    /// <summary>
    /// Keeps the payload of the last push notification until a screen handles it, so a push that
    /// arrives before sign-in is handled after it.
    /// </summary>
    public static class NotificationService
    {
        /// <summary>
        /// Set while an opened push is being handled, so the calendar does not reload meanwhile.
        /// </summary>
        public static bool WaitWhenReceivePushCalendarAndroidBug { get; set; }

        public static string PushTitle { get; private set; }
        public static string PushBody { get; private set; }
        public static string PushArea { get; private set; }
        public static string PushCorrelationId { get; private set; }
        public static string PushContentId { get; private set; }
        public static bool IsAppOpened { get; private set; }

        public static void SetPushNotification(object sender, IDictionary<string, object> data, bool isAppOpened = false)
        {
            CleanData();
            if (data == null)
            {
                return;
            }

            PushTitle = Read(data, "title");
            PushBody = Read(data, "body");
            PushArea = Read(data, "area");
            PushCorrelationId = Read(data, "correlationId");
            PushContentId = Read(data, "contentId");
            IsAppOpened = isAppOpened;
        }

        public static bool ExistsNotification()
        {
            return !string.IsNullOrWhiteSpace(PushArea);
        }

        public static void CleanData()
        {
            PushTitle = PushBody = PushArea = PushCorrelationId = PushContentId = null;
            IsAppOpened = false;
        }

        public static bool WaitReceivePushCalendarAndroidBug()
        {
            return Device.RuntimePlatform == Device.Android && WaitWhenReceivePushCalendarAndroidBug;
        }

        private static string Read(IDictionary<string, object> data, string key)
        {
            return data.TryGetValue(key, out var value) ? value?.ToString() : null;
        }
    }
}
