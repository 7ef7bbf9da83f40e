/*
 * Init-only application configuration: a layer name, a key for each mobile platform, and a license
 * string.
 */
namespace Kleos.Mobile.Settings
{
    public class AppSettings
    {
        public string LayerName { get; init; }
        public string AndroidAppCenterSecret { get; init; }
        public string iOSAppCenterSecret { get; init; }
        public string SyncfusionLicense { get; init; }
    }
}
