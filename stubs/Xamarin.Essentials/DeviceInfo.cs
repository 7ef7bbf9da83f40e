// Stand-in for Xamarin.Essentials (its NuGet build only throws): what the app reads of the device and of
// its own installed version. The stand-in phone is an Android device running this process; the app's
// version is the version of the program that hosts it.
using System;
using System.Reflection;

namespace Xamarin.Essentials
{
    public sealed class DevicePlatform
    {
        private DevicePlatform(string name) => Name = name;

        public string Name { get; }

        public static DevicePlatform Android { get; } = new DevicePlatform("Android");

        public override string ToString() => Name;
    }

    public static class DeviceInfo
    {
        public static DevicePlatform Platform => DevicePlatform.Android;

        public static string VersionString => Environment.OSVersion.Version.ToString();
    }

    public static class VersionTracking
    {
        private static Version Version => (Assembly.GetEntryAssembly() ?? typeof(VersionTracking).Assembly).GetName().Version ?? new Version(1, 0);

        public static string CurrentVersion => Version.ToString(3);

        public static string CurrentBuild => Math.Max(Version.Revision, 0).ToString();
    }
}
