// Stand-in for Microsoft.AppCenter, .Analytics and .Crashes (the App Center SDK, whose service is not
// reached here): starting records the app secret and the services, and analytics events and tracked
// errors are recorded in memory, with the user id set at sign-in, so they can be read back.
using System;
using System.Collections.Generic;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static string AppSecret { get; private set; }
        public static IReadOnlyList<Type> Services { get; private set; } = Array.Empty<Type>();
        public static string UserId { get; private set; }

        public static void Start(string appSecret, params Type[] services)
        {
            AppSecret = appSecret;
            Services = services;
        }

        public static void SetUserId(string userId) => UserId = userId;
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        public static List<(string Name, IDictionary<string, string> Properties, string UserId)> Events { get; } = new();

        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            lock (Events)
            {
                Events.Add((name, properties, AppCenter.UserId));
            }
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        public static List<(Exception Exception, IDictionary<string, string> Properties, string UserId)> Errors { get; } = new();

        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
            lock (Errors)
            {
                Errors.Add((exception, properties, AppCenter.UserId));
            }
        }
    }
}
