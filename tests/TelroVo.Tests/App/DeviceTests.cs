using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Device;
using Kleos.Mobile.Droid;
using Microsoft.AspNetCore.Builder;
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;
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
        private readonly IFingerprint fingerprint = CrossFingerprint.Current;
        private WebApplication server;

        public async Task InitializeAsync() => server = await StartServerAsync(_ => { });

        /// <summary>Runs the phone with the app set up for the sign-in server until the user's commands end; returns what the screen showed.</summary>
        private static Task<string> RunPhoneAsync(string authority, string commands, string alternateAuthority = null)
            => RunPhoneAsync(authority, new StringReader(commands), alternateAuthority);

        private static async Task<string> RunPhoneAsync(string authority, TextReader commands, string alternateAuthority = null)
        {
            var assets = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            File.WriteAllText(Path.Combine(assets, "appsettings.json"), $"{{ \"IdentitySettings\": {{ \"AuthorityUri\": \"{authority}\", " +
                $"\"AuthorityAlternateUri\": \"{alternateAuthority ?? authority}\", \"EnableAlternateEnv\": \"{alternateAuthority != null}\" }} }}");
            var screen = new StringWriter();
            var ran = new TaskCompletionSource<int>();
            new Thread(() => ran.SetResult(new Phone(assets, typeof(SplashActivity).Assembly, screen).Run(commands))).Start();
            Assert.Equal(0, await ran.Task.WaitAsync(TimeSpan.FromMinutes(1)));
            return screen.ToString();
        }

        private static string After(string shown, string text)
        {
            var at = shown.IndexOf(text, StringComparison.Ordinal);
            Assert.True(at >= 0, $"The screen never showed {text}");
            return shown.Substring(at + text.Length);
        }

        [Fact]
        public async Task TheLauncherStartsTheAppWhichSignsInWithTheSessionsCountryAndSignsOutFromTheSideMenu()
        {
            Preferences.Set("AccessToken", default(string));

            string signedIn = null;

            var shown = await RunPhoneAsync(server.Urls.First(), new Script(() => "wait 5", () =>
            {
                signedIn = Preferences.Get("AccessToken", "");
                return "tap NavigationBar_OpenSideMenuButton";
            }, () => "tap WKRightSideMenu_Logout", () => "wait 5", () => "quit"));

            Assert.Contains("[phone] launching Kleos.Mobile.Droid.SplashActivity", shown);
            var tabs = After(After(After(shown, "(LoginPage) =="), $"[web] {server.Urls.First()}/connect/authorize"), "(CasePage) ==");
            Assert.Contains("Label \"Pratiche\"  [BottomShell_Case]", tabs);
            Assert.StartsWith("TelroVo.Legal.Mobile.IT.", (await Task.Run(() => Xamarin.Forms.Routing.GetOrCreateContent("Case"))).GetType().FullName);
            var signedOut = After(tabs, "> tap WKRightSideMenu_Logout");
            Assert.Contains("(LoginPage) ==", After(signedOut, "(LogoutPage) =="));
            using var client = new System.Net.Http.HttpClient();
            client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", signedIn);
            Assert.Equal(System.Net.HttpStatusCode.Unauthorized, (await client.GetAsync(server.Urls.First() + "/api/UserInfo/GetSession")).StatusCode);
        }

        [Fact]
        public async Task TheNextStartSignsInFromTheStoredSessionWithoutTheSignInPage()
        {
            await RunPhoneAsync(server.Urls.First(), "wait 4\nquit");

            var shown = await RunPhoneAsync(server.Urls.First(), "wait 4\nquit");

            Assert.Contains("(CasePage) ==", shown);
            Assert.DoesNotContain("[web]", shown);
        }

        /// <summary>The user's commands, each worked out when the phone asks for it (the screen has settled by then).</summary>
        private sealed class Script : TextReader
        {
            private readonly Queue<Func<string>> lines;

            public Script(params Func<string>[] lines) => this.lines = new Queue<Func<string>>(lines);

            public override string ReadLine() => lines.Count == 0 ? null : lines.Dequeue()();
        }

        [Fact]
        public async Task AnAccessTokenTheServerRefusesIsRefreshedOnceAndTheSessionGoesOn()
        {
            Preferences.Set("AccessToken", default(string));
            string refused = null;

            var shown = await RunPhoneAsync(server.Urls.First(), new Script(() => "wait 4", () =>
            {
                // Signed by someone else, as a token the server no longer takes.
                var token = Preferences.Get("AccessToken", "").Split('.');
                refused = $"{token[0]}.{token[1]}.{new string(token[2].Reverse().ToArray())}";
                Preferences.Set("AccessToken", refused);
                return "tap BottomShell_ToDos";
            }, () => "wait 3", () => "quit"));

            var afterwards = After(shown, "> tap BottomShell_ToDos");
            Assert.Contains("(ToDosPage) ==", afterwards);
            Assert.DoesNotContain("(LoginPage) ==", afterwards);
            Assert.NotEqual(refused, Preferences.Get("AccessToken", refused));
        }

        [Fact]
        public async Task ASessionTheServerEndedLeadsToAFreshSignIn()
        {
            await RunPhoneAsync(server.Urls.First(), "wait 4\nquit");
            using (var client = new System.Net.Http.HttpClient())
            {
                client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", Preferences.Get("AccessToken", ""));
                (await client.PostAsync(server.Urls.First() + "/api/WKServiceCore/Logout", null)).EnsureSuccessStatusCode();
            }

            var shown = await RunPhoneAsync(server.Urls.First(), "wait 6\nquit");

            Assert.Contains("(CasePage) ==", After(After(shown, "(LoginPage) =="), $"[web] {server.Urls.First()}/connect/authorize"));
        }

        [Fact]
        public async Task ASignInPageThatAsksForTheOtherProviderSwitchesToTheAlternateAuthority()
        {
            Preferences.Set("AccessToken", default(string));
            await using var main = await StartServerAsync(data => data["signIn"]["alternateProvider"] = true);

            var shown = await RunPhoneAsync(main.Urls.First(), "wait 5\nquit", alternateAuthority: server.Urls.First() + "/");

            var switched = After(After(shown, $"[web] {main.Urls.First()}/connect/authorize"), $"[web] {server.Urls.First()}/connect/authorize");
            Assert.Contains("(CasePage) ==", switched);
            Assert.Equal(server.Urls.First() + "/", Preferences.Get("LoggedAuthority", ""));
        }

        [Fact]
        public async Task AnUnreachableSignInServerIsAskedAgainAfterAnAlert()
        {
            Preferences.Set("AccessToken", default(string));
            var closed = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            closed.Start();
            var authority = $"http://127.0.0.1:{((System.Net.IPEndPoint)closed.LocalEndpoint).Port}/";
            closed.Stop();

            var shown = await RunPhoneAsync(authority, "wait 2\nanswer Retry\nanswer Riprova\nwait 2\nquit");

            Assert.Matches("Alert \".*\": .*\\[(Retry|Riprova)\\]", shown);
            Assert.Matches("> answer .*\\n(.*\\n)*Alert \"", shown.Replace("\r", ""));
        }

        /// <summary>A server stand-in on a loopback port whose data file is the tests' one, changed as given.</summary>
        private static async Task<WebApplication> StartServerAsync(Action<System.Text.Json.Nodes.JsonNode> change)
        {
            var data = System.Text.Json.Nodes.JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")));
            change(data);
            var file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".json");
            File.WriteAllText(file, data.ToJsonString());
            var changed = StandIn.Build(new[] { "--urls", "http://127.0.0.1:0", "--data", file });
            await changed.StartAsync();
            return changed;
        }

        [Fact]
        public async Task AnAppBelowTheServersMinimumVersionShowsTheUpdateAlert()
        {
            Preferences.Set("AccessToken", default(string));
            await using var newer = await StartServerAsync(data => data["environment"]["MobileMinimumVersion"] = "999.0");

            var shown = await RunPhoneAsync(newer.Urls.First(), "wait 4\nquit");

            Assert.Contains("Alert \"Login.MinimumVersionErrorTitle", shown);
            Assert.DoesNotContain("(CasePage) ==", shown);
        }

        [Fact]
        public async Task ResumingPastTheBiometricTimeoutWithAFailedFingerprintSignsOut()
        {
            Preferences.Set("AccessToken", default(string));
            Preferences.Set("IsBiometricEnabled", true);
            CrossFingerprint.Current = new RefusingFingerprint();
            await using var strict = await StartServerAsync(data =>
                ((System.Text.Json.Nodes.JsonArray)data["user"]["profileProperties"]).First(p => (string)p["name"] == "MobileBiometricDefaultTimeoutMinutes")["value"] = "0");

            var shown = await RunPhoneAsync(strict.Urls.First(), "wait 4\nsleep\nresume\nwait 4\nquit");

            Assert.Equal(1, ((RefusingFingerprint)CrossFingerprint.Current).Asked);
            Assert.Contains("(LoginPage) ==", After(After(shown, "> resume"), "(LogoutPage) =="));
        }

        private sealed class RefusingFingerprint : IFingerprint
        {
            public int Asked { get; private set; }

            public Task<FingerprintAvailability> GetAvailabilityAsync() => Task.FromResult(FingerprintAvailability.Available);

            public Task<FingerprintAuthenticationResult> AuthenticateAsync(AuthenticationRequestConfiguration configuration)
            {
                Asked++;
                return Task.FromResult(new FingerprintAuthenticationResult { Status = FingerprintAuthenticationResultStatus.Failed });
            }
        }

        [Fact]
        public async Task TheCaseTabSearchesTheCasesAndKeepsTheChosenCategory()
        {
            Preferences.Set("CaseFilterIndex", 1);

            var shown = await RunPhoneAsync(server.Urls.First(), "wait 4\ntap NavigationBar_SearchButton\ntap General.Filter.Cateogry.All\n" +
                "type SearchNavigationBar_TextEdit Rossi\ntap SearchNavigationBar_SearchIcon\nwait 2\nquit");

            Assert.Equal(0, Preferences.Get("CaseFilterIndex", 1));
            var found = After(shown, "> tap SearchNavigationBar_SearchIcon");
            Assert.Contains("Label \"Rossi Holding - revisione contratti\"", found);
            Assert.DoesNotContain("Neri", found);
        }

        [Fact]
        public async Task ANoteIsRefusedWithoutItsCaseAndSavedWithTheCasePickedInTheSelector()
        {
            var shown = await RunPhoneAsync(server.Urls.First(), "wait 4\ntap CasePage_AddButton_OpenAddMenu\ntap ActionMenu_Note_Add\nwait 1\n" +
                "tap NewCaseNotePage_Button_Create\ntap NewCaseNotePage_Case\nwait 2\ntap Neri - licenziamento Neri\nwait 1\n" +
                "type NewCaseNotePage_Text Udienza rinviata\ntap NewCaseNotePage_Button_Create\nwait 3\nquit");

            Assert.Contains("#5 TextEdit \"\"  ! ", After(shown, "> tap NewCaseNotePage_Button_Create"));
            Assert.Contains("Label \"Neri - licenziamento Neri\"", After(After(shown, "(CaseSelectorPage) =="), "(NewCaseNotePage) =="));
            Assert.Contains("(CasePage) ==", shown.Substring(shown.LastIndexOf("> tap NewCaseNotePage_Button_Create", StringComparison.Ordinal)));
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
            Preferences.Set("IsBiometricEnabled", false);
            Preferences.Set("LoggedAuthority", default(string));
            Preferences.Set("CaseFilterIndex", default(string));
            CrossFingerprint.Current = fingerprint;
            Preferences.Set("AccessToken", default(string));
            Context.StartedActivities.Clear();
            await AppFixture.RestoreAsync(systemServices);
            await server.DisposeAsync();
        }
    }
}
