// Stand-in for Xamarin.Forms.Platform.Android (the Android renderers, which need a phone): Forms.Init
// installs headless platform services, so pages and controls can be created, bound and navigated
// with no phone. The thread that calls Init is the main thread; work for it is posted to the
// synchronization context it had then, or run at once when it had none.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static partial class Forms
    {
        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// Takes no Activity or Bundle and sets up no renderers, unlike the Android Forms.Init,
        /// which needs both.
        /// </summary>
        public static void Init()
        {
            Device.PlatformServices = new HeadlessPlatformServices(SynchronizationContext.Current);
            Device.Info = new HeadlessDeviceInfo();
            Device.SetFlags(new List<string>());
            DependencyService.Register<ISystemResourcesProvider, HeadlessSystemResources>();
            IsInitialized = true;
        }

        private sealed class HeadlessSystemResources : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        private sealed class HeadlessDeviceInfo : DeviceInfo
        {
            public override Size PixelScreenSize => new Size(1080, 1920);
            public override Size ScaledScreenSize => new Size(360, 640);
            public override double ScalingFactor => 3;
        }

        private sealed class HeadlessPlatformServices : IPlatformServices
        {
            private readonly SynchronizationContext mainContext;

            public HeadlessPlatformServices(SynchronizationContext mainContext) => this.mainContext = mainContext;

            public bool IsInvokeRequired => mainContext != null && SynchronizationContext.Current != mainContext;

            public string RuntimePlatform => Device.Android;

            /// <summary>
            /// Always Light here, while on Android the theme follows the device's night mode.
            /// </summary>
            public OSAppTheme RequestedTheme => OSAppTheme.Light;

            public void BeginInvokeOnMainThread(Action action)
            {
                // With no context the action runs at once on the calling thread, whereas Android
                // always posts it to the main looper.
                if (mainContext == null)
                {
                    action();
                }
                else
                {
                    mainContext.Post(_ => action(), null);
                }
            }

            public Ticker CreateTicker() => new HeadlessTicker(this);

            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

            public string GetHash(string input) => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(input)));

            /// <summary>
            /// Gives the SHA-256 hex of the text here, not the MD5 hash Android returns.
            /// </summary>
            public string GetMD5Hash(string input) => GetHash(input);

            /// <summary>Android's named text sizes, in scaled pixels.</summary>
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
            {
                NamedSize.Micro => 10,
                NamedSize.Small => 14,
                NamedSize.Medium => 17,
                NamedSize.Large => 22,
                NamedSize.Body => 16,
                NamedSize.Caption => 12,
                NamedSize.Header => 96,
                NamedSize.Subtitle => 16,
                NamedSize.Title => 24,
                _ => 14,
            };

            public Color GetNamedColor(string name) => Color.Default;

            public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
            {
                using var client = new HttpClient();
                return new MemoryStream(await client.GetByteArrayAsync(uri, cancellationToken));
            }

            /// <summary>
            /// Throws here, where Android returns the app's isolated storage.
            /// </summary>
            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException("No isolated storage on the headless device");

            /// <summary>
            /// Only writes a line to the console; Android starts an activity to open the URI.
            /// </summary>
            public void OpenUriAction(Uri uri) => Console.WriteLine($"[launcher] open {uri}");

            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                Timer timer = null;
                timer = new Timer(_ => BeginInvokeOnMainThread(() =>
                {
                    if (!callback())
                    {
                        timer.Dispose();
                    }
                }), null, interval, interval);
            }

            public void QuitApplication() => Console.WriteLine("[device] application quit");

            /// <summary>There is no native view to measure: every view asks for one line of text.</summary>
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
                => new SizeRequest(new Size(Math.Min(widthConstraint, 100), Math.Min(heightConstraint, 20)));
        }

        private sealed class HeadlessTicker : Ticker
        {
            private readonly HeadlessPlatformServices services;
            private Timer timer;

            public HeadlessTicker(HeadlessPlatformServices services) => this.services = services;

            protected override void EnableTimer()
                => timer ??= new Timer(_ => services.BeginInvokeOnMainThread(() => SendSignals()), null, 16, 16);

            protected override void DisableTimer()
            {
                timer?.Dispose();
                timer = null;
            }
        }
    }
}
