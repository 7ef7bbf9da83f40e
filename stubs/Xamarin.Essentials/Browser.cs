// Stand-in for Xamarin.Essentials.Browser: there is no browser on this device, so the launch is
// shown on the device console.
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Xamarin.Essentials
{
    [Flags]
    public enum BrowserLaunchFlags
    {
        None = 0,
        LaunchAdjacent = 1,
        PresentAsPageSheet = 2,
        PresentAsFormSheet = 4,
    }

    public enum BrowserTitleMode
    {
        Default,
        Show,
        Hide,
    }

    public class BrowserLaunchOptions
    {
        public BrowserLaunchFlags Flags { get; set; }
        public Color? PreferredControlColor { get; set; }
        public Color? PreferredToolbarColor { get; set; }
        public BrowserTitleMode TitleMode { get; set; }
    }

    public static class Browser
    {
        public static Task<bool> OpenAsync(string uri, BrowserLaunchOptions options)
        {
            Console.WriteLine($"[browser] open {uri}");
            return Task.FromResult(true);
        }
    }
}
