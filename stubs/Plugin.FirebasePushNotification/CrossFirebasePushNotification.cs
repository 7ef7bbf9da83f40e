// Stand-in for Plugin.FirebasePushNotification (not served here): the push service of the phone. It has
// no token until the device sets one (which raises OnTokenRefresh), keeps the topics subscribed to, and
// raises a notification only when the device delivers one (received) or the user taps it (opened).
using System;
using System.Collections.Generic;

namespace Plugin.FirebasePushNotification
{
    public class FirebasePushNotificationTokenEventArgs : EventArgs
    {
        public FirebasePushNotificationTokenEventArgs(string token) => Token = token;

        public string Token { get; }
    }

    public static class CrossFirebasePushNotification
    {
        public static FirebasePushNotification Current { get; } = new FirebasePushNotification();
    }

    public class FirebasePushNotification
    {
        private readonly HashSet<string> topics = new HashSet<string>();

        public string Token { get; private set; }

        public IReadOnlyCollection<string> SubscribedTopics => topics;

        public event EventHandler<FirebasePushNotificationTokenEventArgs> OnTokenRefresh;
        public event EventHandler<FirebasePushNotificationDataEventArgs> OnNotificationReceived;
        public event EventHandler<FirebasePushNotificationResponseEventArgs> OnNotificationOpened;
        public event EventHandler<FirebasePushNotificationResponseEventArgs> OnNotificationAction;
        public event EventHandler<FirebasePushNotificationDataEventArgs> OnNotificationDeleted;

        public void Subscribe(string topic) => topics.Add(topic);

        /// <summary>A notification with this data arrived.</summary>
        public void Receive(IDictionary<string, object> data) => OnNotificationReceived?.Invoke(this, new FirebasePushNotificationDataEventArgs(data));

        /// <summary>The user tapped a notification with this data.</summary>
        public void Open(IDictionary<string, object> data) => OnNotificationOpened?.Invoke(this, new FirebasePushNotificationResponseEventArgs(data));

        /// <summary>The device was given a (new) token.</summary>
        public void SetToken(string token)
        {
            Token = token;
            OnTokenRefresh?.Invoke(this, new FirebasePushNotificationTokenEventArgs(token));
        }
    }
}
