// Stand-in for the back end's notification module: pending notifications (by area), their
// count and dismissal, the user's notification settings, and push device registration.
using System.Text.Json.Nodes;

namespace TelroVo.Server;

public static class NotificationModule
{
    public static void Map(IEndpointRouteBuilder api, Store s)
    {
        api.Map(s, "GET", "NotificationModule/MobileNotificationPage_GetNotificationSettings", _ => s.Section("notificationSettings"));
        api.Map(s, "POST", "NotificationModule/MobileNotificationPage_SaveNotificationSettings", c =>
        {
            var settings = s.Section("notificationSettings");
            foreach (var name in new[] { "followUp", "events", "tasks" })
            {
                settings[name] = c.Body.B(name);
            }
            return null;
        });
        api.Map(s, "POST", "NotificationModule/MobileNotificationPage_CountPendingNotifications", _ => Pending(s, null).Count());
        api.Map(s, "POST", "NotificationModule/MobileNotificationPage_SearchPendingNotifications", c =>
            s.Page(Pending(s, c.Body.S("advancedFilterConditions.Area")).OrderByDescending(n => n.T("creationDate")), c.Body));
        api.Map(s, "POST", "NotificationModule/MobileNotificationPage_DismissAllNotification", c =>
        {
            foreach (var notification in Pending(s, c.Q("area")))
            {
                notification["deleted"] = true;
            }
            return null;
        });
        api.Map(s, "POST", "NotificationModule/MobileNotificationPage_DismissNotification", c =>
            Dismiss(s, c.Q("correlationId")) ? null : throw ApiError.NotFound("notification " + c.Q("correlationId")));
        api.Map(s, "POST", "NotificationModule/MobileNotificationPage_RegisterOrUpdateDevice", c =>
        {
            var deviceId = c.Body.S("deviceId") ?? throw ApiError.Invalid("No device id");
            var devices = s.List("devices");
            foreach (var old in devices.OfType<JsonObject>().Where(d => d.S("deviceId") == deviceId).ToList())
            {
                devices.Remove(old);
            }
            var device = (JsonObject)c.Body.DeepClone();
            device["sessionId"] = c.SessionId;
            devices.Add(device);
            return null;
        });
        api.Map(s, "POST", "NotificationModule/MobileNotificationPage_UnregisterDevice", c =>
        {
            var devices = s.List("devices");
            foreach (var device in devices.OfType<JsonObject>().Where(d => d.L("sessionId") == c.SessionId).ToList())
            {
                devices.Remove(device);
            }
            return null;
        });
    }

    /// <summary>Notifications not dismissed, of one area ("FollowUps", "Events") or of all ("All" or none).</summary>
    static IEnumerable<JsonObject> Pending(Store s, string area) => s.All("notifications").Where(n => !n.B("deleted")
        && (string.IsNullOrEmpty(area) || area == "All" || string.Equals(n.S("area"), area, StringComparison.OrdinalIgnoreCase)));

    public static bool Dismiss(Store s, string correlationId)
    {
        var found = s.All("notifications").Where(n => !string.IsNullOrEmpty(correlationId) && n.S("correlationID") == correlationId).ToList();
        found.ForEach(n => n["deleted"] = true);
        return found.Count > 0;
    }
}
