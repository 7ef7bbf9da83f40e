/*
 * Starts the mobile app against a local sign-in server built by StandIn, then checks its first
 * screen, its error logging and the token refresh handler. InitializeAsync starts the server on a
 * free port and stores its address in the static Authority. TestPlatformService hands that address
 * to the app as its sign-in server. Start clears the saved token, initializes Forms and the Host
 * container with the test services, then builds and starts App. DisposeAsync restores the provider
 * captured at construction, so later tests in the collection see the original services.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Kleos.Mobile;
using Kleos.Mobile.Authorization;
using Kleos.Mobile.Controls;
using Kleos.Mobile.Services;
using Kleos.Mobile.Views;
using Kleos.Mobile.ViewModels;
using Microsoft.AppCenter.Analytics;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Plugin.FirebasePushNotification;
using TelroVo.Core.Mobile.Abstractions;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Server;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace TelroVo.Tests.App
{
    /// <summary>
    /// Starts the app as the phone does: Forms.Init, Host.Init with the platform's services,
    /// a new App and its start, with the server stand-in as the sign-in server. The services the
    /// other tests rely on are put back afterwards.
    /// </summary>
    [Collection(AppCollection.Name)]
    public class StartTests : IAsyncLifetime
    {
        /// <summary>
        /// Captured at construction, before any test calls Start, so DisposeAsync can put back the
        /// provider that was in place before the app was started.
        /// </summary>
        private readonly IServiceProvider systemServices = ServiceHost.SystemServices;
        private WebApplication server;

        /// <summary>The sign-in server the phone is set up for: the server stand-in on a loopback port.</summary>
        private static string Authority { get; set; }

        public async Task InitializeAsync()
        {
            // Port 0 lets the operating system choose a free port, so no fixed port has to be
            // available; the data file is read from the test output directory.
            server = StandIn.Build(new[] { "--urls", "http://127.0.0.1:0", "--data", Path.Combine(AppContext.BaseDirectory, "data.json") });
            await server.StartAsync();
            // Read after StartAsync, once the bound port is known. The trailing slash lets the
            // login test append connect/authorize directly.
            Authority = server.Urls.First() + "/";
        }

        // Run off the test's synchronization context, as the phone's main thread has none of the
        // test runner's: Forms.Init takes the caller's context as the main thread. Awaited, not waited
        // for, so that the start is never run inline on the test's thread.
        internal static Task<Kleos.Mobile.App> Start() => Task.Run(() =>
        {
            // Clearing the stored access token makes the app start with nobody signed in.
            Preferences.Set("AccessToken", default(string));
            Forms.Init();
            Host.Init((_, container) =>
            {
                container.Register<IPlatformService, TestPlatformService>().AsSingleton();
                container.Register<ICookieService, TestCookieService>().AsSingleton();
            });
            var app = new Kleos.Mobile.App();
            // The tests inspect the app only after its start handling has run here.
            app.SendStart();
            return app;
        });

        [Fact]
        public async Task TheFirstPageIsTheLoginPageShowingTheSignInServer()
        {
            var app = await Start();

            var shell = Assert.IsType<AppShell>(app.MainPage);
            Assert.Equal("//login", shell.CurrentState.Location.OriginalString);
            var content = (IShellContentController)shell.CurrentItem.CurrentItem.CurrentItem;
            // The content is created lazily; creating it on a pool thread keeps it off the test's
            // synchronization context, for the same reason Start does.
            var page = Assert.IsType<LoginPage>(await Task.Run(content.GetOrCreateContent));
            Assert.IsType<LoginViewModel>(page.BindingContext);
            // Starting the app must have subscribed the device to the general push topic.
            Assert.Contains("general", CrossFirebasePushNotification.Current.SubscribedTopics);

            // Nobody is signed in, so the page shows the sign-in server's authorize page for the app's client.
            var webView = page.FindByName<LoginWebView>("IdentityWebView");
            // The source is set after the page appears, so this polls up to 100 times, 100 ms
            // apart, about ten seconds in all, before failing on a null source.
            for (var wait = 0; wait < 100 && webView.Source == null; wait++)
                await Task.Delay(100);
            var address = Assert.IsType<UrlWebViewSource>(webView.Source).Url;
            Assert.StartsWith(Authority + "connect/authorize?", address);
            Assert.Contains("client_id=kleos.mobile", address);
        }

        [Fact]
        public async Task ErrorsAreLoggedToAppCenter()
        {
            await Start();

            // Taken after Start, so the logger factory is the one in place once the app has
            // started.
            var logger = ServiceHost.SystemServices.GetRequiredService<ILoggerFactory>().CreateLogger("Start");
            logger.LogError("Start failed {Code}", 42);
            logger.LogWarning("Only a warning");

            var logged = Analytics.Events.Where(e => e.Properties?["Category"] == "Start").ToList();
            // Exactly one event is expected: the error with 42 filled into its template. The
            // warning must produce none.
            Assert.Equal("Start failed 42", Assert.Single(logged).Name);
        }

        [Fact]
        public async Task AnExpiredTokenIsRefreshedOnceAndTheRequestSentAgain()
        {
            var token = "old";
            var refreshes = 0;
            // Answers OK only when the bearer value is new, and 401 to anything else. It records
            // every token it sees.
            var server = new AnsweringHandler(request =>
                request.Headers.Authorization?.Parameter == "new" ? HttpStatusCode.OK : HttpStatusCode.Unauthorized);
            var client = new HttpClient(new RefreshTokenHandler(_ => Task.FromResult(token),
                _ => { refreshes++; token = refreshes == 1 ? "new" : "newer"; return Task.CompletedTask; }, server));

            // Trace: the request is sent with old and gets 401. One refresh sets new, and the
            // request is sent again and gets OK. So the server sees two tokens and refreshes is 1.
            var response = await client.GetAsync("http://server.test/api/UserInfo/GetSession");

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Equal(1, refreshes);
            Assert.Equal(new[] { "old", "new" }, server.Tokens);

            // Second round: revoked gets 401. refreshes is reset to 1, so the next refresh yields
            // newer, which also gets 401. refreshes ending at 2 shows one refresh per request,
            // after which the second 401 is returned.
            token = "revoked";
            refreshes = 1;
            response = await client.GetAsync("http://server.test/api/UserInfo/GetSession");
            Assert.Equal(HttpStatusCode.Unauthorized, response.StatusCode);
            Assert.Equal(2, refreshes);
        }

        public async Task DisposeAsync()
        {
            // The services are restored before the server is stopped, so they are back even if
            // stopping the server throws.
            await AppFixture.RestoreAsync(systemServices);
            await server.DisposeAsync();
        }

        private sealed class AnsweringHandler : HttpMessageHandler
        {
            private readonly Func<HttpRequestMessage, HttpStatusCode> answer;

            public AnsweringHandler(Func<HttpRequestMessage, HttpStatusCode> answer) => this.answer = answer;

            public System.Collections.Generic.List<string> Tokens { get; } = new System.Collections.Generic.List<string>();

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                Tokens.Add(request.Headers.Authorization?.Parameter);
                return Task.FromResult(new HttpResponseMessage(answer(request)));
            }
        }

        private sealed class TestCookieService : ICookieService
        {
            public void ClearCookies() { }
        }

        /// <summary>The phone's platform service: sign-in at the server stand-in's address, permissions granted.</summary>
        private sealed class TestPlatformService : IPlatformService
        {
            /// <summary>
            /// Reads the static Authority at call time, so it follows whichever server
            /// InitializeAsync started for the current test.
            /// </summary>
            public string AuthorityUri => Authority;
            public string AuthorityAlternateUri => AuthorityUri;
            public bool EnableAlternateEnv => false;
            public bool IsDocumentOpen { get; set; }
            public Task OpenPdfAsync(string fileName) => Task.CompletedTask;
            public Task OpenAppSettingsAsync() => Task.CompletedTask;
            public string GetDeviceId() => "test-device";
            public Task<PermissionStatus> CheckStatusAsync() => Task.FromResult(PermissionStatus.Granted);
            /// <summary>
            /// Calls the completion at once with Granted, so code waiting on a permission prompt
            /// continues without one.
            /// </summary>
            public Task RequestAsync(Action<PermissionStatus> completionAction) { completionAction(PermissionStatus.Granted); return Task.CompletedTask; }
            public bool registeredForNotifications() => true;
            public bool IsImage(Stream stream) => false;
            public byte[] RotateImage(byte[] imageData, float degree) => imageData;
        }
    }
}
