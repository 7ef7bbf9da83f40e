using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Device;
using Kleos.Mobile.Droid;
using Microsoft.AspNetCore.Builder;
using TelroVo.Core.Mobile.Abstractions;
using TelroVo.Legal.Mobile.Services;
using TelroVo.Server;
using Xamarin.Essentials;
using Xunit;

namespace TelroVo.Tests.App
{
    /// <summary>
    /// The phone starts the app as Android does, from the launcher activity with the app's assets pointing
    /// at the server stand-in on a loopback port; what the phone shows is read from its screen.
    /// </summary>
    [Collection(AppCollection.Name)]
    public class DeviceTests : IAsyncLifetime
    {
        private readonly IServiceProvider systemServices = ServiceHost.SystemServices;
        private WebApplication server;

        public async Task InitializeAsync()
        {
            server = StandIn.Build(new[] { "--urls", "http://127.0.0.1:0", "--data", Path.Combine(AppContext.BaseDirectory, "data.json") });
            await server.StartAsync();
        }

        [Fact]
        public async Task TheLauncherStartsTheAppWhichShowsTheLoginPage()
        {
            Preferences.Set("AccessToken", default(string));
            var assets = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            File.WriteAllText(Path.Combine(assets, "appsettings.json"),
                $"{{ \"IdentitySettings\": {{ \"AuthorityUri\": \"{server.Urls.First()}\", \"AuthorityAlternateUri\": \"{server.Urls.First()}\", \"EnableAlternateEnv\": \"false\" }} }}");
            var screen = new StringWriter();
            var ran = new TaskCompletionSource<int>();

            new Thread(() => ran.SetResult(new Phone(assets, typeof(SplashActivity).Assembly, screen).Run(new StringReader("wait 5\nquit")))).Start();

            Assert.Equal(0, await ran.Task.WaitAsync(TimeSpan.FromMinutes(1)));
            var shown = screen.ToString();
            Assert.Contains("[phone] launching Kleos.Mobile.Droid.SplashActivity", shown);
            var login = shown.Substring(shown.IndexOf("(LoginPage) ==", StringComparison.Ordinal));
            Assert.Contains("#1 WebView", login);
        }

        [Fact]
        public void AFileSharedToTheSplashActivityIsKeptForTheApp()
        {
            var file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".txt");
            File.WriteAllText(file, "minutes of the hearing");
            var share = new Intent(Intent.ActionSend).SetType("text/plain");
            share.ClipData = ClipData.NewRawUri("", Android.Net.Uri.FromFile(new Java.IO.File(file)));

            new Instrumentation().CallActivityOnCreate(new SplashActivity { Intent = share }, null);

            var kept = new ShareService().GetShareTargetFilePath();
            Assert.Equal(Path.Combine(FileSystem.CacheDirectory, Path.GetFileName(file)), kept);
            Assert.Equal("minutes of the hearing", File.ReadAllText(kept));
            Assert.Contains(Context.StartedActivities, intent => intent.Component.ClassName == typeof(MainActivity).FullName);
        }

        public async Task DisposeAsync()
        {
            new ShareService().ClearShareTargetFilePath();
            Preferences.Set("AccessToken", default(string));
            Context.StartedActivities.Clear();
            await AppFixture.RestoreAsync(systemServices);
            await server.DisposeAsync();
        }
    }
}
