// Stand-in for Syncfusion.Licensing (a paid suite, not served here): the app registers its licence
// key before any control is made. The stand-in keeps the key it was given; it holds no key of its own.
namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        /// <summary>The key last registered, null until the app registers one.</summary>
        public static string RegisteredLicense { get; private set; }

        public static void RegisterLicense(string licenseKey) => RegisteredLicense = licenseKey;
    }
}
