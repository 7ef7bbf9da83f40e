/*
 * Drives the app on a Phone that reads one command per line and writes what each page shows to a
 * text screen. The commands include tap, type, wait, scroll, share, push and quit. Tests cut that
 * transcript with After and Before and assert on the labels between two commands. InitializeAsync
 * starts a fresh HTTP server for every test, and StartServerAsync builds extra ones from an edited
 * copy of the data file. Sign-in state, filters and biometrics live in Xamarin.Essentials
 * Preferences, which outlast a phone run, so a second RunPhoneAsync resumes the first run's
 * session. DisposeAsync resets them and the shared platform objects. Script and Steps work out
 * each command only when the phone asks for it, so a command can depend on what was just shown.
 */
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
        /// <summary>
        /// Captured when the test instance is built, before any phone run changes the shared
        /// services, so DisposeAsync can hand it back to AppFixture.RestoreAsync.
        /// </summary>
        private readonly IServiceProvider systemServices = ServiceHost.SystemServices;
        /// <summary>
        /// Kept so DisposeAsync can put the platform fingerprint back after a test swaps in
        /// RefusingFingerprint.
        /// </summary>
        private readonly IFingerprint fingerprint = CrossFingerprint.Current;
        /// <summary>
        /// One server per test: xUnit builds one instance of the class per test, and
        /// InitializeAsync and DisposeAsync bracket each test.
        /// </summary>
        private WebApplication server;

        /// <summary>
        /// The no-op change leaves the data file as shipped.
        /// </summary>
        public async Task InitializeAsync() => server = await StartServerAsync(_ => { });

        /// <summary>Runs the phone with the app set up for the sign-in server until the user's commands end; returns what the screen showed.</summary>
        private static Task<string> RunPhoneAsync(string authority, string commands, string alternateAuthority = null)
            => RunPhoneAsync(authority, new StringReader(commands), alternateAuthority);

        /// <summary>
        /// Each run gets a new random assets folder, so runs never share an appsettings.json. The
        /// alternate authority defaults to the main one, and the alternate flag is set only when
        /// one is given. Passing screen in lets a Script's commands read what has been shown so
        /// far, while the run is still going.
        /// </summary>
        private static async Task<string> RunPhoneAsync(string authority, TextReader commands, string alternateAuthority = null, StringWriter screen = null)
        {
            var assets = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            // The bool is interpolated with its .NET spelling, True or False, inside a JSON
            // string.
            File.WriteAllText(Path.Combine(assets, "appsettings.json"), $"{{ \"IdentitySettings\": {{ \"AuthorityUri\": \"{authority}\", " +
                $"\"AuthorityAlternateUri\": \"{alternateAuthority ?? authority}\", \"EnableAlternateEnv\": \"{alternateAuthority != null}\" }} }}");
            screen ??= new StringWriter();
            // The phone runs on a thread of its own and reports its exit code through this source.
            // The test awaits the source rather than blocking that thread.
            var ran = new TaskCompletionSource<int>();
            new Thread(() => ran.SetResult(new Phone(assets, typeof(SplashActivity).Assembly, screen).Run(commands))).Start();
            // Run must return exit code 0 within a minute. Otherwise WaitAsync throws
            // TimeoutException, so a hung script fails the test instead of stalling it.
            Assert.Equal(0, await ran.Task.WaitAsync(TimeSpan.FromMinutes(1)));
            return screen.ToString();
        }

        private static string After(string shown, string text)
        {
            // The ordinal search finds the first occurrence. Later occurrences are reached by
            // chaining After calls, each starting past the previous match.
            var at = shown.IndexOf(text, StringComparison.Ordinal);
            Assert.True(at >= 0, $"The screen never showed {text}");
            // The remainder starts just past the match, so After(After(s, "a"), "b") requires b to
            // appear after a. Before has no such check and needs its text to be present, or
            // Substring throws.
            return shown.Substring(at + text.Length);
        }

        /// <summary>What was shown before the text (the next command, say).</summary>
        private static string Before(string shown, string text) => shown.Substring(0, shown.IndexOf(text, StringComparison.Ordinal));

        /// <summary>A file on the phone, in a folder of its own, for the user to pick or another app to share.</summary>
        private static string FileOnThePhone(string name, string content)
        {
            // Each file gets its own random folder. Files with the same name never collide, and
            // the file keeps exactly the given name, which the upload forms show as the title.
            var file = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName, name);
            File.WriteAllText(file, content);
            return file;
        }

        /// <summary>A client that calls the server as the holder of the access token (the one the app keeps when none is given).</summary>
        private static System.Net.Http.HttpClient ClientWith(string accessToken = null)
        {
            // Uses the app's stored token. With none stored, the header is "Bearer" with an empty
            // value.
            accessToken ??= Preferences.Get("AccessToken", "");
            var client = new System.Net.Http.HttpClient();
            // Set once on the client, so every request through it carries the same token.
            client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", accessToken);
            return client;
        }

        [Fact]
        public async Task TheLauncherStartsTheAppWhichSignsInWithTheSessionsCountryAndSignsOutFromTheSideMenu()
        {
            // Clearing the stored token makes the app start at the sign-in page instead of
            // resuming a session.
            Preferences.Set("AccessToken", default(string));

            string signedIn = null;

            // The token is read after the first wait, once sign-in has finished, and before logout
            // can clear it.
            var shown = await RunPhoneAsync(server.Urls.First(), new Script(() => "wait 5", () =>
            {
                signedIn = Preferences.Get("AccessToken", "");
                return "tap NavigationBar_OpenSideMenuButton";
            }, () => "tap WKRightSideMenu_Logout", () => "wait 5", () => "quit"));

            Assert.Contains("[phone] launching Kleos.Mobile.Droid.SplashActivity", shown);
            // Each After must find its text past the previous one: first the sign-in page, then
            // the browser at the authorize endpoint, then the Case page with its tabs.
            var tabs = After(After(After(shown, "(LoginPage) =="), $"[web] {server.Urls.First()}/connect/authorize"), "(CasePage) ==");
            Assert.Contains("Label \"Pratiche\"  [BottomShell_Case]", tabs);
            // The route is resolved on a thread-pool thread. The page registered for Case must
            // come from the Italian namespace, matching the session's country.
            Assert.StartsWith("TelroVo.Legal.Mobile.IT.", (await Task.Run(() => Xamarin.Forms.Routing.GetOrCreateContent("Case"))).GetType().FullName);
            var signedOut = After(tabs, "> tap WKRightSideMenu_Logout");
            // Logout passes through LogoutPage and ends back on the sign-in page.
            Assert.Contains("(LoginPage) ==", After(signedOut, "(LogoutPage) =="));
            using var client = ClientWith(signedIn);
            // The token held before logout must no longer open the session endpoint. That shows
            // the session ended on the server, not only in the app.
            Assert.Equal(System.Net.HttpStatusCode.Unauthorized, (await client.GetAsync(server.Urls.First() + "/api/UserInfo/GetSession")).StatusCode);
        }

        [Fact]
        public async Task TheNextStartSignsInFromTheStoredSessionWithoutTheSignInPage()
        {
            // The first run signs in through the web flow and leaves the session in Preferences,
            // which outlive the phone run.
            await RunPhoneAsync(server.Urls.First(), "wait 4\nquit");

            var shown = await RunPhoneAsync(server.Urls.First(), "wait 4\nquit");

            Assert.Contains("(CasePage) ==", shown);
            // No "[web]" line means the browser was never opened for sign-in.
            Assert.DoesNotContain("[web]", shown);
        }

        /// <summary>The user's commands, each worked out when the phone asks for it (the screen has settled by then).</summary>
        private sealed class Script : TextReader
        {
            /// <summary>
            /// A queue keeps the commands in order. Each command is computed when it is dequeued,
            /// not when the Script is built.
            /// </summary>
            private readonly Queue<Func<string>> lines;

            public Script(params Func<string>[] lines) => this.lines = new Queue<Func<string>>(lines);

            /// <summary>
            /// Returning null once the queue is empty tells the phone that the commands have ended.
            /// </summary>
            public override string ReadLine() => lines.Count == 0 ? null : lines.Dequeue()();
        }

        [Fact]
        public async Task AnAccessTokenTheServerRefusesIsRefreshedOnceAndTheSessionGoesOn()
        {
            // Starts signed out, so the first wait covers a fresh sign-in that stores a token.
            Preferences.Set("AccessToken", default(string));
            string refused = null;

            var shown = await RunPhoneAsync(server.Urls.First(), new Script(() => "wait 4", () =>
            {
                // Signed by someone else, as a token the server no longer takes.
                var token = Preferences.Get("AccessToken", "").Split('.');
                // The header and claims are kept and only the signature segment is reversed. The
                // token still parses but fails its signature check.
                refused = $"{token[0]}.{token[1]}.{new string(token[2].Reverse().ToArray())}";
                Preferences.Set("AccessToken", refused);
                // Switching tab makes the app call the server with the refused token.
                return "tap BottomShell_ToDos";
            }, () => "wait 3", () => "quit"));

            var afterwards = After(shown, "> tap BottomShell_ToDos");
            Assert.Contains("(ToDosPage) ==", afterwards);
            Assert.DoesNotContain("(LoginPage) ==", afterwards);
            // The fallback passed to Get equals refused, so a cleared preference would fail this
            // check too. The app must have stored a different token after refreshing.
            Assert.NotEqual(refused, Preferences.Get("AccessToken", refused));
        }

        [Fact]
        public async Task ASessionTheServerEndedLeadsToAFreshSignIn()
        {
            // Signs in and leaves a stored session for the next run.
            await RunPhoneAsync(server.Urls.First(), "wait 4\nquit");
            // The logout call uses the app's own stored token. It ends that session on the server
            // while the app still keeps the token.
            using (var client = ClientWith())
            {
                (await client.PostAsync(server.Urls.First() + "/api/WKServiceCore/Logout", null)).EnsureSuccessStatusCode();
            }

            var shown = await RunPhoneAsync(server.Urls.First(), "wait 6\nquit");

            // The stale session must send the app back through the sign-in page and the web flow
            // before the Case page appears.
            Assert.Contains("(CasePage) ==", After(After(shown, "(LoginPage) =="), $"[web] {server.Urls.First()}/connect/authorize"));
        }

        [Fact]
        public async Task ASignInPageThatAsksForTheOtherProviderSwitchesToTheAlternateAuthority()
        {
            Preferences.Set("AccessToken", default(string));
            // await using disposes this extra server when the test ends. The per-test server is
            // disposed in DisposeAsync.
            await using var main = await StartServerAsync(data => data["signIn"]["alternateProvider"] = true);

            // The alternate authority ends in a slash and Urls.First() does not, so the stored
            // LoggedAuthority shows which of the two the app used.
            var shown = await RunPhoneAsync(main.Urls.First(), "wait 5\nquit", alternateAuthority: server.Urls.First() + "/");

            // The browser must reach the main server's authorize endpoint first, and the alternate
            // server's only afterwards.
            var switched = After(After(shown, $"[web] {main.Urls.First()}/connect/authorize"), $"[web] {server.Urls.First()}/connect/authorize");
            Assert.Contains("(CasePage) ==", switched);
            Assert.Equal(server.Urls.First() + "/", Preferences.Get("LoggedAuthority", ""));
        }

        [Fact]
        public async Task AnUnreachableSignInServerIsAskedAgainAfterAnAlert()
        {
            Preferences.Set("AccessToken", default(string));
            // Port 0 makes the OS pick a free loopback port. Stopping the listener straight away
            // leaves a port where connections are refused.
            var closed = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            closed.Start();
            var authority = $"http://127.0.0.1:{((System.Net.IPEndPoint)closed.LocalEndpoint).Port}/";
            closed.Stop();

            // The alert's button may read Retry or Riprova, so answering both lets the script work
            // whichever one is shown.
            var shown = await RunPhoneAsync(authority, "wait 2\nanswer Retry\nanswer Riprova\nwait 2\nquit");

            Assert.Matches("Alert \".*\": .*\\[(Retry|Riprova)\\]", shown);
            // Carriage returns are dropped so the pattern's \n matches on every platform. The
            // pattern requires an alert to appear again after an answer, which shows the sign-in
            // server was tried once more.
            Assert.Matches("> answer .*\\n(.*\\n)*Alert \"", shown.Replace("\r", ""));
        }

        /// <summary>A server stand-in on a loopback port whose data file is the tests' one, changed as given.</summary>
        private static async Task<WebApplication> StartServerAsync(Action<System.Text.Json.Nodes.JsonNode> change)
        {
            // Read from the output folder, where data.json sits beside the test assembly.
            var data = System.Text.Json.Nodes.JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")));
            // The change edits the parsed tree in place, before the copy is written.
            change(data);
            // Beside the data file, whose documents name their files by a path relative to it.
            var file = Path.Combine(AppContext.BaseDirectory, Path.GetRandomFileName() + ".json");
            // Written as the data file is, with "today+1" unescaped, so that the server reads its dates.
            File.WriteAllText(file, data.ToJsonString(new System.Text.Json.JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
            // Port 0 lets the OS choose. Urls.First(), read after StartAsync, gives the address
            // actually bound, which tests pass to the phone.
            var changed = StandIn.Build(new[] { "--urls", "http://127.0.0.1:0", "--data", file });
            await changed.StartAsync();
            // The copy is deleted as soon as the server has started, so the server must have read
            // it during startup.
            File.Delete(file);
            return changed;
        }

        [Fact]
        public async Task AnAppBelowTheServersMinimumVersionShowsTheUpdateAlert()
        {
            Preferences.Set("AccessToken", default(string));
            // A minimum version no build of the app reaches, so sign-in must stop at the update
            // alert.
            await using var newer = await StartServerAsync(data => data["environment"]["MobileMinimumVersion"] = "999.0");

            var shown = await RunPhoneAsync(newer.Urls.First(), "wait 4\nquit");

            Assert.Contains("Alert \"Login.MinimumVersionErrorTitle", shown);
            Assert.DoesNotContain("(CasePage) ==", shown);
        }

        [Fact]
        public async Task ResumingPastTheBiometricTimeoutWithAFailedFingerprintSignsOut()
        {
            Preferences.Set("AccessToken", default(string));
            // Biometrics are switched on and the fingerprint always fails. DisposeAsync turns both
            // back.
            Preferences.Set("IsBiometricEnabled", true);
            CrossFingerprint.Current = new RefusingFingerprint();
            // A biometric timeout of zero minutes means any resume after sleep counts as past the
            // timeout.
            await using var strict = await StartServerAsync(data =>
                ((System.Text.Json.Nodes.JsonArray)data["user"]["profileProperties"]).First(p => (string)p["name"] == "MobileBiometricDefaultTimeoutMinutes")["value"] = "0");

            // sleep then resume sends the app to the background and back, which is when the
            // fingerprint check runs.
            var shown = await RunPhoneAsync(strict.Urls.First(), "wait 4\nsleep\nresume\nwait 4\nquit");

            // Exactly one prompt: a failed check must sign out rather than ask again.
            Assert.Equal(1, ((RefusingFingerprint)CrossFingerprint.Current).Asked);
            // After the resume, the app passes through LogoutPage and lands on the sign-in page.
            Assert.Contains("(LoginPage) ==", After(After(shown, "> resume"), "(LogoutPage) =="));
        }

        private sealed class RefusingFingerprint : IFingerprint
        {
            /// <summary>
            /// Counts the prompts; the tests read only this counter.
            /// </summary>
            public int Asked { get; private set; }

            /// <summary>
            /// Reports a sensor as present, so the app goes on to prompt.
            /// </summary>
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
            // Starts from category index 1, so the test can see the tap on All write index 0 back.
            Preferences.Set("CaseFilterIndex", 1);

            var shown = await RunPhoneAsync(server.Urls.First(), "wait 4\ntap NavigationBar_SearchButton\ntap General.Filter.Cateogry.All\n" +
                "type SearchNavigationBar_TextEdit Rossi\ntap SearchNavigationBar_SearchIcon\nwait 2\nquit");

            // The default passed to Get is 1, so a removed preference would not pass. A 0 must
            // actually have been written.
            Assert.Equal(0, Preferences.Get("CaseFilterIndex", 1));
            var found = After(shown, "> tap SearchNavigationBar_SearchIcon");
            Assert.Contains("Label \"Rossi Holding - revisione contratti\"", found);
            // Only the matching case remains after the search, so no label of the other client's
            // case is present.
            Assert.DoesNotContain("Neri", found);
        }

        [Fact]
        public async Task ANoteIsRefusedWithoutItsCaseAndSavedWithTheCasePickedInTheSelector()
        {
            // Create is tapped first with no case picked. Then a case is picked in the selector,
            // the selector is opened again and left with back, and the text is typed before the
            // note is saved.
            var shown = await RunPhoneAsync(server.Urls.First(), "wait 4\ntap CasePage_AddButton_OpenAddMenu\ntap ActionMenu_Note_Add\nwait 1\n" +
                "tap NewCaseNotePage_Button_Create\ntap NewCaseNotePage_Case\nwait 2\ntap Neri - licenziamento Neri\nwait 1\ntap NewCaseNotePage_Case\nwait 2\n" +
                "back\nwait 1\ntype NewCaseNotePage_Text Udienza rinviata\ntap NewCaseNotePage_Button_Create\nwait 3\nquit");

            // The first Create without a case shows element #5 with the error marker "! ".
            Assert.Contains("#5 TextEdit \"\"  ! ", After(shown, "> tap NewCaseNotePage_Button_Create"));
            // The selector opens again with the case already chosen.
            Assert.Contains("Label \"Neri - licenziamento Neri\"", Before(After(After(shown, "> tap Neri - licenziamento Neri"), "(CaseSelectorPage) =="), "> back"));
            // Back on the note form, the picked case is shown.
            Assert.Contains("Label \"Neri - licenziamento Neri\"", After(After(shown, "(CaseSelectorPage) =="), "(NewCaseNotePage) =="));
            // Measured from the last Create tap, so the first, refused tap cannot satisfy the
            // check.
            Assert.Contains("(CasePage) ==", shown.Substring(shown.LastIndexOf("> tap NewCaseNotePage_Button_Create", StringComparison.Ordinal)));
        }

        [Fact]
        public void AFileSharedToTheSplashActivityIsKeptForTheApp()
        {
            // A plain text file in the temp folder, outside the app's cache.
            var file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".txt");
            File.WriteAllText(file, "minutes of the hearing");
            var share = new Intent(Intent.ActionSend).SetType("text/plain");
            // The file goes in as the intent's ClipData, with a file URI and an empty label.
            share.ClipData = ClipData.NewRawUri("", Android.Net.Uri.FromFile(new Java.IO.File(file)));

            // OnCreate is called directly with no saved state, so no phone run is needed. The
            // activity reads the share from its Intent.
            new Instrumentation().CallActivityOnCreate(new SplashActivity { Intent = share }, null);

            var kept = new ShareService().GetShareTargetFilePath();
            // The share is kept as a copy in the app's cache folder, under the same file name and
            // with the same content.
            Assert.Equal(Path.Combine(FileSystem.CacheDirectory, Path.GetFileName(file)), kept);
            Assert.Equal("minutes of the hearing", File.ReadAllText(kept));
            // The splash then starts MainActivity. Context.StartedActivities records the start,
            // and DisposeAsync clears that list.
            Assert.Contains(Context.StartedActivities, intent => intent.Component.ClassName == typeof(MainActivity).FullName);
        }

        [Fact]
        public async Task AFileAnotherAppSharesOpensTheUploadFormAfterSignInOrOnResumeWhenSignedIn()
        {
            // Two files in folders of their own: one shared from another app, one picked in the
            // import flow.
            var file = FileOnThePhone("verbale.pdf", "%PDF-1.4");
            var picked = FileOnThePhone("istanza.pdf", "%PDF-1.4");
            // The upload steps pick the case in the form and add the document. They serve both the
            // shared file and the picked one.
            var upload = new[] { "tap DocumentForm_Case", "wait 2", "tap Rossi c. Bianchi Rossi c. Bianchi", "wait 2", "tap DocumentForm_Add", "wait 3" };
            Preferences.Set("AccessToken", default(string));

            // The first run starts signed out, so the shared file must wait until sign-in
            // completes.
            var beforeSignIn = await RunPhoneAsync(server.Urls.First(), $"share {file}\nwait 6\nquit");
            // The second form opens once the first one's page is collected, as it is on the phone by then.
            var signedIn = await RunPhoneAsync(server.Urls.First(), Steps(new StringWriter(), new object[] { "wait 4", $"share {file}", "wait 3" }.Concat(upload)
                .Concat(new object[] { "tap CasePage_AddButton_OpenAddMenu", "tap General.AddDocument", "tap General.AddImport", (Func<string>)Collected, $"answer {picked}", "wait 1" })
                .Concat(upload).ToArray()));

            // The form must open only after the browser sign-in, with the title taken from the
            // file name without its extension.
            Assert.Contains("TextEdit \"verbale\"  [DocumentForm_Title]", After(After(beforeSignIn, $"[web] {server.Urls.First()}/connect/authorize"), "(DocumentFormPage) =="));
            // Already signed in, the form opens straight after the share.
            Assert.Contains("TextEdit \"verbale\"  [DocumentForm_Title]", After(After(signedIn, "> share"), "(DocumentFormPage) =="));
            // Both uploads of the session end on the Case tab, the second past the first form's selections.
            Assert.Contains("(CasePage) ==", Before(After(signedIn, "> tap DocumentForm_Add"), "> tap"));
            // The second upload, of the picked file, must also end on the Case page.
            Assert.Contains("(CasePage) ==", After(After(signedIn, "> answer"), "> tap DocumentForm_Add"));
            using var client = ClientWith();
            // The server's document list for case 1 must now hold both titles, which shows both
            // uploads reached it.
            var documents = await (await client.PostAsync(server.Urls.First() + "/api/CaseModule/CaseOverviewPage_SearchCaseDocuments?caseId=1", new System.Net.Http.StringContent("{}", System.Text.Encoding.UTF8, "application/json"))).Content.ReadAsStringAsync();
            Assert.Contains("\"title\":\"verbale\"", documents);
            Assert.Contains("\"title\":\"istanza\"", documents);
        }

        /// <summary>Collects what nothing holds any more and runs its finalizers, as the phone's runtime does in its own time.</summary>
        private static string Collected()
        {
            // Collect, then WaitForPendingFinalizers, makes the finalizers of unreachable pages
            // run before the phone's next step.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            // The collection runs when the phone asks for this command, and the returned wait
            // gives the app time to react.
            return "wait 1";
        }

        /// <summary>The number of the element shown the given count of lines below the last one showing the text.</summary>
        private static string Below(StringWriter screen, string text, int lines)
        {
            // The screen text so far, which grows during the run. The last occurrence is searched,
            // so the newest showing of the text wins.
            var shown = screen.ToString();
            // Finds the start of the line holding the text. LastIndexOf('\n', pos) is the line
            // break before it, and +2 skips that break and the '#'. For "\n#12 Label \"X\"", line
            // points at "12". On the first line the search returns -1, and +2 still lands just
            // past the '#'.
            var line = shown.LastIndexOf('\n', shown.LastIndexOf(text, StringComparison.Ordinal)) + 2;
            return "#" + (int.Parse(shown.Substring(line, shown.IndexOf(' ', line) - line)) + lines);
        }

        /// <summary>What the phone showed, and what it handed to other apps (dialer, mail, browser, share...), shown on its console.</summary>
        private static async Task<(string Shown, string OtherApps)> WithOtherAppsAsync(Func<Task<string>> run)
        {
            // Kept so finally can restore it even when the run throws.
            var console = Console.Out;
            var otherApps = new StringWriter();
            // The phone writes its hand-offs to other apps on the console, so the swap must cover
            // the whole run.
            Console.SetOut(otherApps);
            try
            {
                // The captured text is read once the run has completed, inside try, so the restore
                // still follows.
                return (await run(), otherApps.ToString());
            }
            finally
            {
                Console.SetOut(console);
            }
        }

        /// <summary>The first case's overview, opened from its meeting's menu in the agenda.</summary>
        private static Script ToOverviewThen(StringWriter screen, params string[] commands) => Steps(screen, new[]
        {
            "wait 4", "tap BottomShell_Calendar", "wait 2", "tap CalendarScheduleOptions", "tap Case.Calendar.Agenda",
            "wait 8", "tap below Label \"Riunione con il cliente\"", "tap ActionMenu_Appointment_OpenCase", "wait 4",
        }.Concat(commands).ToArray());

        /// <summary>The commands, then quit; "tap below TEXT" taps what is shown two lines below the text (a row's menu button), "tap N below TEXT" N lines below it.</summary>
        private static Script Steps(StringWriter screen, params object[] commands) =>
            new Script(commands.Select(command => command as Func<string> ?? (() => System.Text.RegularExpressions.Regex.Match((string)command, "^tap (-?[0-9]+ )?below (.*)$") is { Success: true } below
                ? "tap " + Below(screen, below.Groups[2].Value, below.Groups[1].Success ? int.Parse(below.Groups[1].Value) : 2) : (string)command)).Append(() => "quit").ToArray());

        [Fact]
        public async Task TheAgendaOpensACaseWhoseOverviewTabsLoadFromTheServerAndTheCaseBecomesRecent()
        {
            // With no recent case ids in the data, the case can appear in the recent list only
            // after the app opens it.
            await using var noneRecent = await StartServerAsync(data => data["recentCaseIds"] = new System.Text.Json.Nodes.JsonArray());
            var screen = new StringWriter();

            // After the overview opens, the documents tab is shown and the filter button two lines
            // below its [FilterItem] marker is tapped. Ordering by name is then confirmed.
            var shown = await RunPhoneAsync(noneRecent.Urls.First(), ToOverviewThen(screen, "tap Case.Overview.AllDocumentsMobile", "wait 2",
                "tap below [FilterItem]", "tap General.OrderBy.Name", "tap General.Confirm", "wait 2"), screen: screen);

            var overview = After(shown, "> tap ActionMenu_Appointment_OpenCase");
            // One card from each section of the overview must have loaded from the server.
            foreach (var card in new[] { "Tribunale di Milano", "Preparare la memoria", "Parere legale", "Mario Rossi", "Il cliente chiede un aggiornamento entro venerdì." })
            {
                Assert.Contains($"Label \"{card}\"", overview);
            }
            var sorted = After(shown, "> tap General.Confirm");
            // Ordered by name, "Atto di citazione" must come before "Parere legale", since A sorts
            // before P.
            Assert.True(sorted.IndexOf("Atto di citazione", StringComparison.Ordinal) < sorted.IndexOf("Parere legale", StringComparison.Ordinal));
            using var client = ClientWith();
            // The server records the opening, so its recent list now names the case.
            Assert.Contains("Rossi c. Bianchi", await client.GetStringAsync(noneRecent.Urls.First() + "/api/CaseModule/RecentCasesPage_GetRecentCases"));
        }

        [Fact]
        public async Task TheCaseDetailsShowTheSessionsCountryCourtFieldsAndTheSubCases()
        {
            var screen = new StringWriter();

            var shown = await RunPhoneAsync(server.Urls.First(), ToOverviewThen(screen, "tap CaseOverviewPage_DetailsButton", "wait 2",
                "tap CaseDetail.SubCasesMobile", "wait 2"), screen: screen);

            // The court section field appears on the details page.
            Assert.Contains("Label \"II civile\"", After(shown, "> tap CaseOverviewPage_DetailsButton"));
            Assert.Contains("Label \"Rossi Holding - revisione contratti\"", After(shown, "> tap CaseDetail.SubCasesMobile"));
        }

        [Fact]
        public async Task TheCaseTabOpensACaseFromItsRowItsDetailsAndLinkedCasesFromItsMenuAndASubCaseFromTheDetails()
        {
            // Opens the case from its row, then its details and its linked cases from the row's
            // menu, and finally a sub-case from the linked list.
            var shown = await RunPhoneAsync(server.Urls.First(), "wait 4\ntap Rossi c. Bianchi\nwait 3\nback\nwait 2\ntap CasePage_CaseItem_3DotsButton\n" +
                "tap ActionMenu_CaseDetails\nwait 3\nback\nwait 2\ntap CasePage_CaseItem_3DotsButton\ntap ActionMenu_ShowLinkedCases\nwait 3\n" +
                "tap Rossi Holding - revisione contratti\nwait 3\nquit");

            // Each slice runs from the command up to the next back, so each page's labels are
            // checked only within its own visit.
            Assert.Contains("Label \"Rossi c. Bianchi Rossi c. Bianchi\"", After(Before(After(shown, "> tap Rossi c. Bianchi"), "> back"), "(CaseOverviewPage) =="));
            Assert.Contains("Label \"RG 1234/2024\"", After(Before(After(shown, "> tap ActionMenu_CaseDetails"), "> back"), "(CaseDetailsPage) =="));
            // The creator label is followed, on the next two lines, by initials and a full name,
            // each with its own element number.
            Assert.Matches("Label \"CaseDetail.CreationBy\"\n#\\d+ Label \"MC\"\n#\\d+ Label \"Maria Conti\"", Before(After(shown, "> tap ActionMenu_CaseDetails"), "> back"));
            // The linked cases are listed as rows with menu buttons of their own.
            Assert.Contains("CaseDetailsPage_SubCaseItem_3DotsButton", Before(After(shown, "> tap ActionMenu_ShowLinkedCases"), "> tap"));
            Assert.Contains("Label \"Rossi Holding - revisione contratti Rossi Holding\"", After(After(shown, "> tap Rossi Holding"), "(CaseOverviewPage) =="));
        }

        [Fact]
        public async Task WithoutTheCaseClaimATappedCaseShowsTheNotAuthorisedPopupAndOpensNothing()
        {
            // Removes the "Case" entry from the user's claims. First throws if the data file lacks
            // that entry.
            await using var refused = await StartServerAsync(data => data["user"]["claims"].AsArray().Remove(data["user"]["claims"].AsArray().First(c => (string)c == "Case")));

            var shown = await RunPhoneAsync(refused.Urls.First(), "wait 4\ntap Rossi c. Bianchi\nwait 3\nquit");

            var tapped = After(shown, "> tap Rossi c. Bianchi");
            Assert.Contains("Label \"Non autorizzato\"", tapped);
            // No overview page may follow the tap at all.
            Assert.DoesNotContain("(CaseOverviewPage)", tapped);
        }

        [Fact]
        public async Task InACountryWithoutItsOwnPagesTheDetailsShowTheCourtCardTheTypeAndFirstNamesAndTheCaseSelectorListsCases()
        {
            // NL is a country without pages of its own, so the app uses its generic pages.
            await using var dutch = await StartServerAsync(data => data["user"]["countryCode"] = "NL");

            var shown = await RunPhoneAsync(dutch.Urls.First(), "wait 4\ntap CasePage_CaseItem_3DotsButton\ntap ActionMenu_CaseDetails\nwait 3\nback\nwait 2\n" +
                "tap CasePage_AddButton_OpenAddMenu\ntap ActionMenu_Note_Add\nwait 1\ntap NewCaseNotePage_Case\nwait 3\nquit");

            // Only the details visit is checked, up to the back.
            var details = Before(After(shown, "> tap ActionMenu_CaseDetails"), "> back");
            Assert.Contains("Label \"Contenzioso\"", details);
            Assert.Contains("Label \"Maria\"", details);
            Assert.Contains("Label \"CaseDetail.CourtCase.Section\"", details);
            Assert.Contains("Label \"II civile\"", details);
            // The case selector lists cases under the generic pages too.
            Assert.Contains("Label \"Rossi c. Bianchi Rossi c. Bianchi\"", After(shown, "(CaseSelectorPage) =="));
        }

        [Fact]
        public async Task ANoteEditedAndDeletedInTheOverviewChangesItsNotesList()
        {
            var screen = new StringWriter();

            // Edits the note's text and saves, then deletes the note through its menu and confirms
            // the alert.
            var shown = await RunPhoneAsync(server.Urls.First(), ToOverviewThen(screen, "tap Case.Overview.Notes", "tap CaseOverviewPage_NoteItem_3DotsButton",
                "tap ActionMenu_Note_Edit", "wait 1", "type NewCaseNotePage_Text Aggiornamento inviato", "tap NewCaseNotePage_Button_Save", "wait 2",
                "tap CaseOverviewPage_NoteItem_3DotsButton", "tap ActionMenu_Note_Delete", "tap AlertConfirm_ConfirmButton", "wait 2"), screen: screen);

            Assert.Contains("Label \"Aggiornamento inviato\"", After(shown, "> tap NewCaseNotePage_Button_Save"));
            // The closing bracket matches an element id ending in NoteItem, so no note row may be
            // left after the deletion.
            Assert.DoesNotContain("CaseOverviewPage_NoteItem]", After(shown, "> tap AlertConfirm_ConfirmButton"));
        }

        [Fact]
        public async Task ScrollingTheFoundCasesToTheirEndAppendsTheNextPage()
        {
            Preferences.Set("CaseFilterIndex", 1);
            // Scrolls to a row near the end of the first page, which makes the app fetch the next
            // page.
            var shown = await RunPhoneAsync(server.Urls.First(), "wait 4\ntap NavigationBar_SearchButton\nwait 2\nscroll Pratica 2026/009\nwait 2\nquit");

            // Before the scroll, only the first page is shown: it holds one reference but not the
            // reference after it.
            var firstPage = Before(After(shown, "> tap NavigationBar_SearchButton"), "> scroll");
            Assert.Contains("Pratica 2026/026", firstPage);
            Assert.DoesNotContain("Pratica 2026/027", firstPage);
            // After the scroll, both an earlier reference and the last one are shown, so the next
            // page was appended rather than swapped in.
            var appended = After(shown, "> scroll");
            Assert.Contains("Label \"Pratica 2026/005\"", appended);
            Assert.Contains("Label \"Pratica 2026/028\"", appended);
        }

        [Fact]
        public async Task ADeadlineIsRefusedWithoutItsCaseOrDeferralDateThenSavedWithItsLinkedTaskListedAndOpenedAgainOnTheToDosTab()
        {
            var screen = new StringWriter();
            // Create is first tapped on an empty form. Then the case, a deadline type, the subject
            // and the due date are set. Rinviata is chosen and the fulfilment date cleared to see
            // it required, before a fulfilment date lets the save go through. Last, the saved
            // row's menu opens it for edit.
            var shown = await RunPhoneAsync(server.Urls.First(), Steps(screen, "wait 4", "tap BottomShell_ToDos", "wait 2", "tap ToDosPage_AddButton_OpenNewMenu",
                "tap ActionMenu_Deadline_Add", "wait 3", "tap DeadlineForm_Button_Create", "wait 1", "tap TaskForm_Case", "wait 2", "tap Rossi c. Bianchi Rossi c. Bianchi", "wait 1",
                "tap Deposito memoria", "wait 1", "type TaskForm_Subject Memoria di replica", "type TaskForm_DueDate 2027-02-01", "wait 1", "tap Rinviata", "type TaskForm_FulfilmentDate",
                "tap DeadlineForm_Button_Create", "wait 1", "type TaskForm_FulfilmentDate 2027-01-15", "tap DeadlineForm_Button_Create", "wait 3",
                "tap below Label \"Memoria di replica\"", "tap ActionMenu_Deadline_Edit", "wait 4"), screen: screen);

            Assert.Contains("Label \"Deposito memoria conclusionale\"", After(shown, "> tap BottomShell_ToDos"));
            // The first Create without a case marks an empty text field as an error.
            Assert.Contains("TextEdit \"\"  ! ", After(shown, "> tap DeadlineForm_Button_Create"));
            // The trailing newline picks the type command with no value, which clears the field,
            // not the later one that sets a date.
            Assert.Contains("DateEdit \"\"  ! ", Before(After(shown, "> type TaskForm_FulfilmentDate\n"), "> type"));
            // The type's linked task falls its reminder's five days before the deadline.
            Assert.Matches("AvatarView \"MC\"\n#\\d+ Label \"MC\"\n#\\d+ Label \"27 gen 2027\"", Before(After(shown, "> type TaskForm_DueDate"), "> tap"));
            var saved = After(shown, "> type TaskForm_FulfilmentDate 2027-01-15");
            Assert.Contains("Label \"Memoria di replica\"", After(saved, "(ToDosPage) =="));
            var reopened = After(shown, "> tap ActionMenu_Deadline_Edit");
            // The edit form shows the stored due date and the linked task's date.
            Assert.Contains("DateEdit \"2027-02-01\"  [TaskForm_DueDate]", reopened);
            Assert.Contains("Label \"27 gen 2027\"", reopened);
        }

        [Fact]
        public async Task TheToDosTabsTasksPageOnScrollAndTheirMenuDeletesATaskAndOpensItsCase()
        {
            var screen = new StringWriter();

            // Built from closures, so each Below reads the screen only when the phone asks for it.
            // By then the list has scrolled and loaded more tasks.
            var shown = await RunPhoneAsync(server.Urls.First(), new Script(() => "wait 4", () => "tap BottomShell_ToDos", () => "wait 2", () => "scroll Adempimento 10",
                () => "wait 2", () => "tap " + Below(screen, "Label \"Deposito memoria conclusionale\"", 2), () => "tap ActionMenu_Deadline_Delete",
                () => "tap AlertConfirm_ConfirmButton", () => "wait 2", () => "tap " + Below(screen, "Label \"Preparare la memoria\"", 2),
                () => "tap ActionMenu_Task_OpenCase", () => "wait 3", () => "quit"), screen: screen);

            // Before the scroll this task is not loaded yet, so it can only come from the next
            // page.
            Assert.DoesNotContain("Preparare la memoria", Before(After(shown, "> tap BottomShell_ToDos"), "> scroll"));
            // A task due 30 days from today, with its date in the app's Italian "dd MMM yyyy"
            // form.
            Assert.Matches($"Label \"Adempimento 10\"\n#\\d+ Label \"{DateTime.Today.AddDays(30).ToString("dd MMM yyyy", new System.Globalization.CultureInfo("it-IT"))}\"", After(shown, "> tap BottomShell_ToDos"));
            Assert.Contains("Label \"Preparare la memoria\"", After(shown, "> scroll"));
            // Between the confirm and the next tap, the deleted deadline must no longer show.
            Assert.DoesNotContain("Deposito memoria conclusionale", Before(After(shown, "> tap AlertConfirm_ConfirmButton"), "> tap"));
            // The task's menu opens its case overview.
            Assert.Contains("(CaseOverviewPage) ==", After(shown, "> tap ActionMenu_Task_OpenCase"));
        }

        [Fact]
        public async Task ATaskSetAsCompletedLeavesTheListUnderTheToDoFilterAndStaysUnderAllOnTheToDosTabAndInACasesOverview()
        {
            var screen = new StringWriter();
            // The filter button sits three elements below the results header.
            const string filters = "tap 3 below Label \"Case.Results\"";
            // Opens a row's menu two lines below its label, sets the item completed, confirms and
            // waits for the list to reload.
            string[] Complete(string task, string kind) => new[] { $"tap below Label \"{task}\"", $"tap ActionMenu_{kind}_SetAsCompleted", "tap AlertConfirm_ConfirmButton", "wait 2" };

            var shown = await RunPhoneAsync(server.Urls.First(), Steps(screen, new[] { "wait 4", "tap BottomShell_ToDos", "wait 2" }
                .Concat(Complete("Adempimento 10", "Task")).Concat(new[] { filters, "tap General.Filter.Status.All", "tap General.Confirm", "wait 2" })
                .Concat(Complete("Adempimento 11", "Task")).Concat(new[] { "tap BottomShell_Case", "wait 2", "tap Rossi c. Bianchi", "wait 3",
                    "tap Case.Overview.TasksAndDeadlines", "wait 2", filters, "tap General.Filter.Status.All", "tap General.Confirm", "wait 2" })
                .Concat(Complete("Deposito memoria conclusionale", "Deadline")).Concat(new[] { filters, "tap General.Filter.Status.ToDo", "tap General.Confirm", "wait 2" })
                .Concat(Complete("Preparare la memoria", "Task")).ToArray()), screen: screen);

            // Splitting at the confirm tap gives one piece per completion. "> tap" is appended so
            // Before also works on the last piece, where no tap follows. completed[i] is what
            // showed right after the i-th confirmation.
            var completed = shown.Split("> tap AlertConfirm_ConfirmButton").Skip(1).Select(after => Before(after + "> tap", "> tap")).ToArray();
            Assert.DoesNotContain("Label \"Adempimento 10\"", completed[0]);
            Assert.Contains("Label \"Adempimento 11\"", completed[1]);
            Assert.Contains("Label \"Deposito memoria conclusionale\"", completed[2]);
            Assert.DoesNotContain("Label \"Preparare la memoria\"", completed[3]);
        }

        [Fact]
        public async Task ALinkedTaskAddedInTheTaskFormIsSavedWithItsTask()
        {
            var screen = new StringWriter();

            // Reaches the task by scrolling and opens it for edit. It gets a linked task of type
            // "Adempimento collegato" with a description, and the task form is then saved.
            await RunPhoneAsync(server.Urls.First(), new Script(() => "wait 4", () => "tap BottomShell_ToDos", () => "wait 2", () => "scroll Adempimento 10",
                () => "wait 2", () => "tap " + Below(screen, "Label \"Preparare la memoria\"", 2), () => "tap ActionMenu_Task_Edit", () => "wait 3", () => "tap Task.AddLinkedTask",
                () => "wait 2", () => "tap Adempimento collegato", () => "type LinkedTask_Description Raccogliere i documenti", () => "tap LinkedTask_Button_Save",
                () => "wait 1", () => "tap TaskForm_Button_Save", () => "wait 2", () => "quit"), screen: screen);

            using var client = ClientWith();
            // The edited task is read back from the server by id 3, and its form must carry the
            // linked task's description.
            Assert.Contains("Raccogliere i documenti", await client.GetStringAsync(server.Urls.First() + "/api/TaskModule/TaskForm_Get?id=3"));
        }

        [Fact]
        public async Task AFollowUpAssignedToMeIsOpenedForEditAndCompletedFromTheToDosTab()
        {
            // Opens the follow-ups tab and edits the follow-up assigned to the user, goes back,
            // then sets that follow-up completed.
            var shown = await RunPhoneAsync(server.Urls.First(), "wait 4\ntap BottomShell_ToDos\nwait 2\ntap ToDos.FollowUps\nwait 2\n" +
                "tap ToDosPage_FollowUpsItem_3DotsButton\ntap ActionMenu_FollowUp_Edit\nwait 3\nback\nwait 2\n" +
                "tap ToDosPage_FollowUpsItem_3DotsButton\ntap ActionMenu_FollowUp_SetAsCompleted\ntap AlertConfirm_ConfirmButton\nwait 2\nquit");

            Assert.Contains("Label \"Revisionare\"", After(shown, "> tap ToDos.FollowUps"));
            // The edit form's title comes before the text field holding the follow-up's action.
            Assert.Contains("TextEdit \"Revisionare\"", After(Before(After(shown, "> tap ActionMenu_FollowUp_Edit"), "> back"), "Label \"Modifica follow-up\""));
            // With the only follow-up completed, the empty state is shown.
            Assert.Contains("Label \"ToDos.FollowUpEmptyState\"", After(shown, "> tap AlertConfirm_ConfirmButton"));
        }

        [Fact]
        public async Task AFollowUpsDocumentPreviewsFromATapAndFromTheMenuAndIsSharedFromTheToDosTab()
        {
            const string followUps = "wait 4\ntap BottomShell_ToDos\nwait 2\ntap ToDos.FollowUps\nwait 2\n";

            var tapped = await RunPhoneAsync(server.Urls.First(), followUps + "tap Parere legale\nwait 3\nquit");
            // The second run shares from the menu and then previews from it, with the console
            // captured for the share hand-off.
            var (shown, otherApps) = await WithOtherAppsAsync(() => RunPhoneAsync(server.Urls.First(), followUps +
                "tap ToDosPage_FollowUpsItem_3DotsButton\ntap ActionMenu_Document_Share\nwait 2\ntap ToDosPage_FollowUpsItem_3DotsButton\ntap ActionMenu_Document_Preview\nwait 3\nquit"));

            Assert.Contains("Parere legale.pdf", After(After(tapped, "> tap Parere legale"), "== CustomPDFActivity =="));
            // The share goes to another app, so it appears on the captured console rather than on
            // the screen.
            Assert.Contains("Parere legale.pdf", After(otherApps, "[share] "));
            Assert.Contains("Parere legale.pdf", After(After(shown, "> tap ActionMenu_Document_Preview"), "== CustomPDFActivity =="));
        }

        [Fact]
        public async Task AFileUploadedFromTheCaseTabOpensTheFollowUpWhosePerformerIsMandatoryAndIsListedAsCreatedByMe()
        {
            var file = FileOnThePhone("memoria.pdf", "%PDF-1.4");
            var screen = new StringWriter();

            // A null command is worked out at run time as a tap one line below the user's name
            // label, resolved only when the phone asks for it. The follow-up is first saved with
            // no performer to see it refused. Then a member and an action are picked, and it is
            // saved again.
            var shown = await RunPhoneAsync(server.Urls.First(), new Script(new[] { "wait 4", "tap CasePage_AddButton_OpenAddMenu", "tap General.AddDocument",
                "tap General.AddImport", $"answer {file}", "wait 1", "tap DocumentForm_Case", "wait 2", "tap Rossi c. Bianchi Rossi c. Bianchi", "wait 2",
                "tap ..\\2024/001", "wait 3", "tap Atti", "wait 2", "tap FolderAndDocumentSelectorPage_BottomButton", "wait 1", "tap DocumentForm_AddFollowUp", "tap DocumentForm_Add", "wait 3", null, "tap NewFollowUpPage_Button_Save", "tap NewFollowUpPage_OfficeMember", "wait 2",
                "tap Luca Ferri", "wait 1", "tap NewFollowUpPage_Action", "tap Firmare", "tap NewFollowUpPage_Button_Save", "wait 2", "tap BottomShell_ToDos", "wait 2",
                "tap ToDos.FollowUps", "wait 2", "tap General.Filter.Cateogry.CreatedByMe", "wait 2", "quit" }
                .Select(command => (Func<string>)(() => command ?? "tap " + Below(screen, "Label \"Maria Conti\"", 1))).ToArray()), screen: screen);

            // The folder picker returns its choice to the form, shown as a relative folder path.
            Assert.Contains("Label \"..\\Atti\"", Before(After(shown, "> tap FolderAndDocumentSelectorPage_BottomButton"), "> tap"));
            Assert.Contains("Label \"Maria Conti\"", After(shown, "(NewFollowUpPage) =="));
            // The first save, with no performer, marks the field with the empty-assignment error.
            Assert.Contains("TextEdit \"\"  ! Case.Follow.EmptyAssignedErrorDescription", Before(After(shown, "> tap NewFollowUpPage_Button_Save"), "> tap"));
            // Under created-by-me, the new follow-up shows its action, the document title and the
            // performer's initials.
            var created = After(shown, "> tap General.Filter.Cateogry.CreatedByMe");
            Assert.Contains("Label \"Firmare\"", created);
            Assert.Contains("Label \"memoria\"", created);
            Assert.Contains("Label \"LF\"", created);
        }

        [Fact]
        public async Task TheUploadFormRefusesAFileOfAForbiddenType()
        {
            // An .exe file, whose extension the upload form refuses.
            var file = FileOnThePhone("setup.exe", "MZ");

            var shown = await RunPhoneAsync(server.Urls.First(), "wait 4\ntap CasePage_AddButton_OpenAddMenu\ntap General.AddDocument\ntap General.AddImport\n" +
                $"answer {file}\nwait 1\ntap DocumentForm_Case\nwait 2\ntap Rossi c. Bianchi Rossi c. Bianchi\nwait 2\ntap DocumentForm_Add\nwait 2\nquit");

            // The refusal is shown as a message after the Add tap.
            Assert.Contains(": File.ExtensionNotSupportedDescription", After(shown, "> tap DocumentForm_Add"));
            using var client = ClientWith();
            // The server's document search must hold no trace of the refused file.
            var documents = await client.PostAsync(server.Urls.First() + "/api/CommonModule/Search_SearchDocuments", new System.Net.Http.StringContent("{}", System.Text.Encoding.UTF8, "application/json"));
            Assert.DoesNotContain("setup", await documents.Content.ReadAsStringAsync());
        }

        [Fact]
        public async Task ADocumentIsSharedItsPropertiesEditedAndItsPreviewOpensInTheViewerActivity()
        {
            var screen = new StringWriter();

            // Shares a document and edits its properties. One save follows the tap below the
            // initials label and is refused. A new owner and title are then set and saved, before
            // the document is previewed.
            var (shown, otherApps) = await WithOtherAppsAsync(() => RunPhoneAsync(server.Urls.First(), ToOverviewThen(screen, "tap Case.Overview.AllDocumentsMobile", "wait 2", "tap DocumentItem_3DotsButton",
                "tap ActionMenu_Document_Share", "wait 2", "tap DocumentItem_3DotsButton", "tap ActionMenu_Document_EditProperties", "wait 3", "tap below Label \"MC\"",
                "tap ActionMenu_Document_SaveProperties", "wait 1", "tap DocumentPropertiesForm_Owner", "wait 2", "tap Luca Ferri", "wait 1",
                "type DocumentPropertiesForm_Title_IsNotCheckedOut Parere legale definitivo", "tap ActionMenu_Document_SaveProperties", "wait 3",
                "tap DocumentItem_3DotsButton", "tap ActionMenu_Document_Preview", "wait 3", "back", "wait 2"), screen: screen));

            Assert.Contains("Parere legale.pdf", After(otherApps, "[share] "));
            // The save right after the tap below the initials label is refused with a
            // required-field message.
            Assert.Contains("TextEdit \"\"  ! Campo obbligatorio", Before(After(shown, "> tap ActionMenu_Document_SaveProperties"), "> tap"));
            Assert.Contains("Label \"Parere legale definitivo\"", After(shown, "> type DocumentPropertiesForm_Title_IsNotCheckedOut"));
            // The edited document's modified time shows as today, with hours and minutes.
            Assert.Matches("Label \"Oggi, \\d\\d:\\d\\d\"  \\[DocumentItem_LastModifiedDate\\]", After(shown, "> type DocumentPropertiesForm_Title_IsNotCheckedOut"));
            var preview = After(shown, "> tap ActionMenu_Document_Preview");
            Assert.Contains("== CustomPDFActivity ==", preview);
            // The preview's file name follows the new title.
            Assert.Contains("Parere legale definitivo.pdf", preview);
            // Back from the viewer, the overview keeps the new title.
            Assert.Contains("Label \"Parere legale definitivo\"", After(After(preview, "> back"), "(CaseOverviewPage) =="));
        }

        [Fact]
        public async Task TheOverviewsFolderButtonBrowsesTheCasesFoldersSearchesOneAndGoesBackUp()
        {
            var screen = new StringWriter();

            // Opens the folder view, enters the case's folder and a subfolder, goes up, and enters
            // the subfolder again. There it searches twice: once with no match, once with one.
            var shown = await RunPhoneAsync(server.Urls.First(), ToOverviewThen(screen, "tap Case.Overview.AllDocumentsMobile", "wait 2", "tap CaseOverviewPage_DocumentsFolderButton",
                "wait 3", "tap 2024/001", "wait 2", "tap Atti", "wait 2", "tap SearchNavigationBar_BackButton", "wait 2", "tap Atti", "wait 2",
                "type SearchNavigationBar_TextEdit ricorso", "tap SearchNavigationBar_SearchIcon", "wait 2",
                "type SearchNavigationBar_TextEdit citazione", "tap SearchNavigationBar_SearchIcon", "wait 2", "tap DocumentItem_3DotsButton",
                "tap ActionMenu_Document_Preview", "wait 3"), screen: screen);

            // The first visit to the subfolder lists both documents and no empty-search message.
            var atti = Before(After(shown, "> tap Atti"), "> tap");
            Assert.Contains("Label \"Parere legale\"", atti);
            Assert.Contains("Label \"Atto di citazione\"", atti);
            Assert.DoesNotContain("General.Search.NoResultsFound", atti);
            Assert.Contains("Label \"General.Search.NoResultsFound\"", Before(After(shown, "> type SearchNavigationBar_TextEdit ricorso"), "> type"));
            // Going back up shows the subfolder itself but not its documents.
            var up = Before(After(shown, "> tap SearchNavigationBar_BackButton"), "> tap");
            Assert.Contains("Label \"Atti\"", up);
            Assert.DoesNotContain("Atto di citazione", up);
            // The second search shows only the matching document, before its row menu is used.
            var found = Before(After(shown, "> type SearchNavigationBar_TextEdit citazione"), "> tap DocumentItem");
            Assert.Contains("Label \"Atto di citazione\"", found);
            Assert.DoesNotContain("Parere legale", found);
            Assert.Contains("Atto di citazione.pdf", After(After(shown, "> tap ActionMenu_Document_Preview"), "== CustomPDFActivity =="));
        }

        /// <summary>A date and time as the app's rows show them in an Italian session.</summary>
        private static string Shown(DateTime at) => at.ToString("dd MMM yyyy, HH:mm", new System.Globalization.CultureInfo("it-IT"));

        [Fact]
        public async Task TheThreeDayViewShowsTomorrowsMeetingWhoseEditIsRefusedWithoutSubjectThenSavedAndShown()
        {
            // Switches to the three-day view and opens the first meeting for edit. Saving with the
            // subject cleared is refused, then a new subject is saved and searched for.
            var shown = await RunPhoneAsync(server.Urls.First(), "wait 4\ntap BottomShell_Calendar\nwait 2\ntap CalendarScheduleOptions\ntap Case.Calendar.ThreeDay\nwait 3\n" +
                "tap Appointment_1\ntap ActionMenu_Appointment_Edit\nwait 4\ntype AppointmentForm_Subject\ntap AppointmentForm_Button_Save\nwait 1\n" +
                "type AppointmentForm_Subject Riunione con il cliente e il perito\ntap AppointmentForm_Button_Save\nwait 4\n" +
                "tap NavigationBar_SearchButton\ntype SearchNavigationBar_TextEdit perito\nwait 3\nquit");

            // The day view shows each day's header and the meeting's card: subject, location and the case as caption.
            var days = Before(After(shown, "> tap Case.Calendar.ThreeDay"), "> tap");
            // In the verbatim string, "" is one quote. The lines must follow one another: a
            // weekday header, tomorrow's day number, the meeting's grid, then its subject.
            Assert.Matches(@"Label ""General.Scheduler.\w+day""\n#\d+ Label """ + DateTime.Today.AddDays(1).Day + @"""\n#\d+ Grid   \[Appointment_1\]\n#\d+ Label ""Riunione con il cliente""", days);
            Assert.Contains("Label \"Studio\"", days);
            Assert.Contains("Label \"Rossi c. Bianchi Rossi c. Bianchi\"", days);
            // Saving with the subject cleared marks the subject required.
            Assert.Contains("TextEdit \"\"  ! Campo obbligatorio  [AppointmentForm_Subject]", Before(After(shown, "> tap AppointmentForm_Button_Save"), "> type"));
            var saved = After(shown, "> type AppointmentForm_Subject Riunione con il cliente e il perito");
            // The new subject shows on the calendar page the save returns to.
            Assert.Contains("Label \"Riunione con il cliente e il perito\"", Before(After(saved, "(CalendarPage) =="), "> tap"));
            // The phone is in the practice's zone: the edit keeps the meeting at 10:00, and the search results' header counts it.
            var found = After(shown, "> type SearchNavigationBar_TextEdit perito");
            Assert.Contains($"Label \"{Shown(DateTime.Today.AddDays(1).AddHours(10))}\"", found);
            Assert.Contains("[SearchAnywhereItem_SearchButton]\n#", found);
            using var client = ClientWith();
            // The server's stored form for appointment 1 of category 1 must keep the start at
            // 10:00 tomorrow.
            var stored = await client.PostAsync(server.Urls.First() + "/api/CalendarModule/AppointmentForm_InitializeAppointmentForm?category=1&id=1", null);
            Assert.Contains($"\"startDate\":\"{DateTime.Today.AddDays(1):yyyy-MM-dd}T10:00:00\"", await stored.Content.ReadAsStringAsync());
        }

        [Fact]
        public async Task TheCalendarOpensToFourWeeksWithMarkersFindsAHearingByTextAndItsAgendaLoadsThirtyDaysEitherWay()
        {
            var tomorrow = DateTime.Today.AddDays(1);
            // Swipes down on tomorrow's cell, searches, switches to the agenda, then scrolls down
            // and back up past the empty-day rows.
            var shown = await RunPhoneAsync(server.Urls.First(), $"wait 4\ntap BottomShell_Calendar\nwait 2\nswipe {tomorrow:yyyy-MM-dd} down\n" +
                "tap NavigationBar_SearchButton\ntype SearchNavigationBar_TextEdit precisazione\nwait 2\ntap SearchNavigationBar_BackButton\nwait 1\n" +
                "tap CalendarScheduleOptions\ntap Case.Calendar.Agenda\nwait 3\nscroll General.Scheduler.EmptyAppointment\nwait 3\nscroll General.Scheduler.EmptyAppointment up\nwait 3\nquit");

            // Matches an agenda header ending in " - day month" for the date that many days from
            // today, closed by the label's quote.
            string Day(int days) => $" - {DateTime.Today.AddDays(days).Day} {DateTime.Today.AddDays(days):MMMM}\"";
            // Before the swipe, tomorrow shows with its date as the element id and no marker.
            Assert.Contains($"Label \"{tomorrow.Day}\"  [{tomorrow:yyyy-MM-dd}]", Before(shown, "> swipe"));
            var month = Before(After(shown, "> swipe"), "> tap");
            // After the swipe tomorrow carries a star, and a day three weeks ahead is shown, so
            // the view covers weeks beyond the first.
            Assert.Contains($"Label \"{tomorrow.Day}*\"  [{tomorrow:yyyy-MM-dd}]", month);
            Assert.Contains($"[{DateTime.Today.AddDays(21):yyyy-MM-dd}]", month);
            // The search finds the hearing by one word of its subject.
            Assert.Contains("Label \"Udienza di precisazione conclusioni\"", Before(After(shown, "> type SearchNavigationBar_TextEdit"), "> tap"));
            var agenda = Before(After(shown, "> tap Case.Calendar.Agenda"), "> scroll");
            // The agenda first loads through day 30 and not day 31.
            Assert.Contains(Day(30), agenda);
            Assert.DoesNotContain(Day(31), agenda);
            // Scrolling down loads through day 60.
            Assert.Contains(Day(60), Before(After(shown, "> scroll General.Scheduler.EmptyAppointment\n"), "> scroll"));
            var earlier = After(shown, "> scroll General.Scheduler.EmptyAppointment up");
            // Scrolling up reaches day -30, and day 60 no longer shows.
            Assert.Contains(Day(-30), earlier);
            Assert.DoesNotContain(Day(60), earlier);
        }

        [Fact]
        public async Task AnItalianHearingIsCreatedFromTheCalendarWithItsStatusAndCourtOrderAndShownOnItsDay()
        {
            var tomorrow = DateTime.Today.AddDays(1).ToString("yyyy-MM-dd");
            // The start date is typed as tomorrow and then as today, with times, a status, a court
            // order and the case, before the hearing is created.
            var shown = await RunPhoneAsync(server.Urls.First(), "wait 4\ntap BottomShell_Calendar\nwait 2\ntap CalendarAdd\ntap ActionMenu_Hearing_Edit\nwait 4\n" +
                $"tap Udienza\ntype AppointmentForm_Subject Udienza di trattazione\ntype AppointmentForm_StartDate {tomorrow}\ntype AppointmentForm_StartDate {DateTime.Today:yyyy-MM-dd}\n" +
                "type AppointmentForm_StartTime 15:00\ntype AppointmentForm_EndTime 16:00\n" +
                "tap Rinviata\ntype AppointmentForm_CourtOrder Rinvio\ntap AppointmentForm_Case\nwait 3\n" +
                "tap Rossi c. Bianchi Rossi c. Bianchi\nwait 2\ntap HearingForm_Button_Create\nwait 7\ntap NavigationBar_SearchButton\n" +
                "type SearchNavigationBar_TextEdit trattazione\nwait 3\nquit");

            // A new hearing starts with Fissata selected.
            Assert.Contains("Segment \"Fissata\" (selected)", After(shown, "> tap ActionMenu_Hearing_Edit"));
            // A start moved to another day takes the end with it.
            Assert.Contains($"DateEdit \"{tomorrow}\"  [AppointmentForm_EndDate]", Before(After(shown, $"> type AppointmentForm_StartDate {tomorrow}"), "> type"));
            // The created hearing shows on the calendar.
            Assert.Contains("Label \"Udienza di trattazione\"", Before(After(After(shown, "> tap HearingForm_Button_Create"), "(CalendarPage) =="), "> tap"));
            // The search shows the hearing today at 15:00.
            Assert.Contains($"Label \"{Shown(DateTime.Today.AddHours(15))}\"", After(shown, "> type SearchNavigationBar_TextEdit trattazione"));
            using var client = ClientWith();
            // The created hearing is read back as id 34 of category 2. Its stored status id, court
            // order and start must match what was typed.
            var stored = await client.PostAsync(server.Urls.First() + "/api/CalendarModule/AppointmentForm_InitializeAppointmentForm?category=2&id=34", null);
            var form = await stored.Content.ReadAsStringAsync();
            Assert.Contains("\"appointmentStatusID\":16", form);
            Assert.Contains("\"courtOrder\":\"Rinvio\"", form);
            Assert.Contains($"\"startDate\":\"{DateTime.Today:yyyy-MM-dd}T15:00:00\"", form);
        }

        [Fact]
        public async Task AHearingTakesItsLocationFromTheCasesAndParticipantsFoundByNameOneRemovedByItsChipAndIsStoredPrivateWithItsTypesColour()
        {
            var screen = new StringWriter();
            // The location is typed in part and picked from the suggestions. Participants are
            // searched by name and one is picked; the search is then changed and a second one
            // picked. One of them is removed by its chip before the hearing is saved as private.
            var shown = await RunPhoneAsync(server.Urls.First(), Steps(screen, "wait 4", "tap BottomShell_Calendar", "wait 2", "tap CalendarAdd", "tap ActionMenu_Hearing_Edit", "wait 4",
                "tap Udienza", "type AppointmentForm_Subject Udienza di discussione", "tap AppointmentForm_Case", "wait 3", "tap Rossi c. Bianchi Rossi c. Bianchi", "wait 3",
                "type AppointmentForm_Location Trib", "tap Tribunale di Milano", "tap AppointmentForm_Partecipants", "wait 3", "type #2 Ferri", "wait 3", "tap Luca Ferri", "wait 1",
                "type Ferri Rossi", "wait 3", "tap Mario Rossi", "tap NavigationBar_RightButton", "wait 2", "tap 1 below Label \"Mario Rossi\"",
                "tap AppointmentForm_Private", "tap HearingForm_Button_Create", "wait 7"), screen: screen);

            Assert.Contains("Suggestion \"Tribunale di Milano\"", After(shown, "> type AppointmentForm_Location Trib"));
            // Only the last participants page before the first pick is checked, so it must hold
            // only the result of the first search.
            var found = Before(shown, "> tap Luca Ferri");
            found = found.Substring(found.LastIndexOf("(PartecipantsSelectorPage)", StringComparison.Ordinal));
            Assert.Contains("Luca Ferri", found);
            Assert.DoesNotContain("Mario Rossi", found);
            // The new hearing's card follows its grid id on the next lines.
            var card = After(After(shown, "> tap HearingForm_Button_Create"), "[Appointment_34]");
            Assert.StartsWith("\n#", card);
            Assert.Contains("Label \"Udienza di discussione\"", card);
            Assert.Contains("Label \"Tribunale di Milano\"", card);
            using var client = ClientWith();
            var stored = await client.PostAsync(server.Urls.First() + "/api/CalendarModule/AppointmentForm_InitializeAppointmentForm?category=2&id=34", null);
            var form = await stored.Content.ReadAsStringAsync();
            // The stored fields: the location, the colour id from the hearing type, the private
            // flag and the case id.
            foreach (var field in new[] { "\"location\":\"Tribunale di Milano\"", "\"idColor\":2", "\"isPrivateEvent\":true", "\"caseId\":1" })
            {
                Assert.Contains(field, form);
            }
            // Only the participant left after the chip removal is stored.
            Assert.Equal(new[] { "Luca Ferri" }, System.Text.Json.Nodes.JsonNode.Parse(form)["result"]["appointment"]["participants"].AsArray().Select(p => (string)p["fullName"]));
        }

        [Fact]
        public async Task TheTimesheetTabShowsTodaysTimeAgainstTheWorkdayRefusesDeletingOneLockedSinceAndSavesAnEditRecalculatedByTheServerAndOpensItsCase()
        {
            var screen = new StringWriter();
            // The server's Store, reached through its service container, so the test can change
            // data mid-run.
            var store = (Store)server.Services.GetService(typeof(Store));
            // A closure, so the lock is set only when the phone asks for the delete command, after
            // the list and the menu are shown.
            Func<string> lockedSince = () =>
            {
                // Locked on the server after the list was shown.
                lock (store.Gate)
                {
                    // Taken under store.Gate, so this write is not interleaved with other code
                    // holding the same lock.
                    store.Get("timesheets", 2)["isLocked"] = true;
                }
                return "tap ActionMenu_Timesheet_Delete";
            };
            // After the refused delete, the remaining row is edited: hours, rate, the billing
            // checkbox twice, a new item and save. Then the calendar and the case are opened.
            var shown = await RunPhoneAsync(server.Urls.First(), Steps(screen, "wait 4", "tap BottomShell_Timesheet", "wait 3", "tap below Label \"200.000\"", "wait 1",
                lockedSince, "tap AlertConfirm_ConfirmButton", "wait 2", "tap TimesheetPage_TimesheetItem_3DotsButton", "wait 1", "tap ActionMenu_Timesheet_Edit", "wait 4",
                "type Timesheet_BillingItem_Hours 2", "wait 2", "tap CORP - Tariffa aziende", "wait 2", "tap 1 below [Timesheet_BillingItem_IsBilling]", "wait 1",
                "tap 1 below [Timesheet_BillingItem_IsBilling]", "wait 1", "tap Timesheet_AddBillingItem", "tap Trasferta", "wait 2", "tap Timesheet_Button_Save", "wait 4", "tap TimesheetPage_SwipeCalendarButton",
                "tap TimesheetPage_TimesheetItem_3DotsButton", "wait 1", "tap ActionMenu_Timesheet_OpenCase", "wait 3"), screen: screen);

            var day = Before(After(shown, "> tap BottomShell_Timesheet"), "> tap");
            // Today's total is shown against the workday.
            Assert.Contains("Label \"2:30 on 8:00\"", day);
            Assert.Contains("Label \"Revisione contratti\"", day);
            var refused = Before(After(shown, "> tap AlertConfirm_ConfirmButton"), "> tap");
            // The refused delete shows an alert, and the record stays listed.
            Assert.Contains("Label \"Eliminazione non consentita\"", refused);
            Assert.Contains("Label \"Revisione contratti\"", refused);
            // Two hours at the first rate. The rate picked next reprices the same hours.
            Assert.Contains("Label \"€ 300.00\"", Before(After(shown, "> type Timesheet_BillingItem_Hours 2"), "> tap"));
            var corp = After(shown, "> tap CORP - Tariffa aziende");
            Assert.Contains("Label \"€ 400.00\"", Before(corp, "> tap"));
            // off is the text after the first "> tap #", the first checkbox tap. A second After on
            // it reaches the second tap.
            var off = After(corp, "> tap #");
            Assert.Contains("CheckEdit unchecked", Before(off, "> tap"));
            Assert.Contains("CheckEdit checked", Before(After(off, "> tap #"), "> tap"));
            // An added item starts at quantity zero.
            Assert.Contains("NumericEdit \"0\"  [Timesheet_BillingItem_Quantity]", Before(After(shown, "> tap Trasferta"), "> tap"));
            var saved = Before(After(shown, "> tap Timesheet_Button_Save"), "> tap");
            // After the save, the day total and the amount are those the server recalculated.
            Assert.Contains("Label \"3:00 on 8:00\"", saved);
            Assert.Contains("Label \"400.000\"", saved);
            // The calendar button shows today marked.
            Assert.Contains($"Label \"{DateTime.Today.Day}*\"  [{DateTime.Today:yyyy-MM-dd}]", After(shown, "> tap TimesheetPage_SwipeCalendarButton"));
            Assert.Contains("(CaseOverviewPage) ==", After(shown, "> tap ActionMenu_Timesheet_OpenCase"));
        }

        [Fact]
        public async Task ANewTimesheetIsRefusedBeforeTheClosingDateAndPastTheCasesCapUntilConfirmedThenListed()
        {
            // A date past the closing date is tried first. Then today's date with 120 hours, which
            // exceeds the case's cap, is confirmed.
            var shown = await RunPhoneAsync(server.Urls.First(), "wait 4\ntap BottomShell_Timesheet\nwait 3\ntap TimesheetPage_AddButton\nwait 4\ntap Timesheet_Case\nwait 3\n" +
                "tap Rossi c. Bianchi Rossi c. Bianchi\nwait 3\ntype Timesheet_Date 2026-11-30\ntype Timesheet_Description Ricerca giurisprudenza\ntap Timesheet_Button_Create\nwait 2\n" +
                $"type Timesheet_Date {DateTime.Today:yyyy-MM-dd}\ntype Timesheet_BillingItem_Hours 120\nwait 2\ntap Timesheet_Button_Create\nwait 2\ntap AlertConfirm_ConfirmButton\nwait 4\nquit");

            var late = Before(After(shown, "> type Timesheet_Date 2026-11-30"), "> type Timesheet_Date");
            // The late date is marked on the field, and Create leaves the form open.
            Assert.Contains("DateEdit \"2026-11-30\"  ! General.ErrorHigherDateTimeValidation  [Timesheet_Date]", late);
            Assert.Contains("(TimesheetFormPage)", Before(After(shown, "> tap Timesheet_Button_Create"), "> type"));
            var capped = Before(After(After(shown, "> type Timesheet_BillingItem_Hours 120"), "> tap Timesheet_Button_Create"), "> tap");
            // Past the cap, a message asks for confirmation.
            Assert.Contains("Label \"Timesheet.CapOnHourExceedsMessage\"", capped);
            var listed = After(shown, "> tap AlertConfirm_ConfirmButton");
            Assert.Contains("Label \"Ricerca giurisprudenza\"", listed);
            // Once confirmed, the day's total becomes 122:30: the 2:30 already booked today plus
            // 120 hours.
            Assert.Contains("Label \"122:30 on 8:00\"", listed);
        }

        [Fact]
        public async Task ACasesTimesheetTakesItsTypesItemsPricedByTheServerWithATypedDurationAndAnArchivedCaseOffersNoNewOne()
        {
            // Adds the KeyTimeFormat option, under which the form asks for a typed duration.
            await using var timed = await StartServerAsync(data => data["options"]["timesheetOptions"].AsArray().Add(System.Text.Json.Nodes.JsonNode.Parse("{\"key\": \"KeyTimeFormat\", \"value\": \"1\"}")));
            var screen = new StringWriter();
            // Reaches an archived case through a task and checks its timesheet tab. It then opens
            // another case through a deadline and adds a timesheet of a chosen type.
            var shown = await RunPhoneAsync(timed.Urls.First(), Steps(screen, "wait 4", "tap BottomShell_ToDos", "wait 3", "tap NavigationBar_SearchButton",
                "type SearchNavigationBar_TextEdit Adempimento 33", "wait 2", "tap below Label \"Adempimento 33\"", "tap ActionMenu_Task_OpenCase", "wait 3",
                "tap Case.Overview.Timesheets", "wait 1", "back", "wait 1", "type SearchNavigationBar_TextEdit memoria", "wait 2", "tap below Label \"Deposito memoria conclusionale\"",
                "tap ActionMenu_Deadline_OpenCase", "wait 3", "tap Case.Overview.Timesheets", "wait 1", "tap CaseOverviewPage_AddButton_NewTimesheet", "wait 3",
                "tap Partecipazione udienza", "wait 2", "type Timesheet_BillingItem_Time 01:45", "wait 2", "tap Timesheet_Button_Create", "wait 3"), screen: screen);

            // The archived case's timesheet tab offers no add button.
            Assert.DoesNotContain("CaseOverviewPage_AddButton_NewTimesheet", Before(After(shown, "> tap Case.Overview.Timesheets"), "> back"));
            var form = Before(After(shown, "> tap Partecipazione udienza"), "> type");
            Assert.Contains("Label \"Rossi c. Bianchi Rossi c. Bianchi\"", form);
            // Choosing the type fills its item with a quantity and price from the server.
            Assert.Contains("NumericEdit \"30\"  [Timesheet_BillingItem_Quantity]", form);
            Assert.Contains("Label \"€ 315.00\"", form);
            var typed = Before(After(shown, "> type Timesheet_BillingItem_Time 01:45"), "> tap");
            // The typed duration shows in hours, and the price changes with it.
            Assert.Contains("Label \"1:45 h\"", typed);
            Assert.Contains("Label \"€ 277.50\"", typed);
            var listed = After(shown, "> tap Timesheet_Button_Create");
            Assert.Contains("Label \"Partecipazione udienza\"", listed);
            // The listed amount is the price that was saved.
            Assert.Contains("Label \"277.500\"", listed);
        }

        [Fact]
        public async Task TheContactsTabFindsAContactAndAContactsNumbersMailAddressAndSiteOpenTheirApps()
        {
            // Opens a company contact and taps three of its elements by number. It then finds a
            // person by search and taps two more; each tap hands off to another app.
            var (shown, otherApps) = await WithOtherAppsAsync(() => RunPhoneAsync(server.Urls.First(), "wait 4\ntap BottomShell_Identities\nwait 3\ntap Verdi S.r.l.\nwait 3\n" +
                "tap #7\ntap #8\ntap #11\nback\nwait 2\ntap NavigationBar_SearchButton\ntype SearchNavigationBar_TextEdit Rossi\nwait 3\ntap Mario Rossi\nwait 3\ntap #10\ntap #13\nquit"));

            var found = Before(shown, "> tap Mario Rossi");
            // Only the last contacts page before the pick is checked, which holds the search
            // results.
            found = found.Substring(found.LastIndexOf("(IdentitiesPage)", StringComparison.Ordinal));
            Assert.Contains("Label \"Mario Rossi\"", found);
            Assert.DoesNotContain("Verdi S.r.l.", found);
            // Each hand-off writes a console line naming the receiving app and what it was given.
            foreach (var app in new[] { "[launcher] dial +39 333 1234567", "[launcher] sms +39 333 1234567", "[browser] open http://www.verdi.example/",
                "[launcher] open mailto:mario.rossi@example.com", "[launcher] map Via Roma 1, 20121 Milano" })
            {
                Assert.Contains(app, otherApps);
            }
        }

        [Fact]
        public async Task TheGlobalSearchCountsEachAreaAndOpensACaseAndAContactFoundThere()
        {
            // Runs the global search from the contacts tab, which counts each area, then opens a
            // case and afterwards a contact.
            var shown = await RunPhoneAsync(server.Urls.First(), "wait 4\ntap BottomShell_Identities\nwait 2\ntap NavigationBar_SearchButton\ntype SearchNavigationBar_TextEdit Rossi\nwait 3\n" +
                "tap SearchAnywhereItem_SearchButton\nwait 12\ntap Rossi Holding - revisione contratti\nwait 3\nback\nwait 2\n" +
                "tap General.GlobaSearch.Identities (1)\nwait 3\ntap Mario Rossi\nwait 3\nquit");

            var counted = Before(After(shown, "> tap SearchAnywhereItem_SearchButton"), "> tap");
            // The cases area counts two matches.
            Assert.Contains("Label \"General.GlobaSearch.Cases (2)\"", counted);
            Assert.Contains("Label \"Rossi Holding - revisione contratti\"", counted);
            Assert.Contains("Label \"Rossi Holding - revisione contratti Rossi Holding\"", After(Before(After(shown, "> tap Rossi Holding"), "> back"), "(CaseOverviewPage) =="));
            // The contact page shows the contact's mail.
            Assert.Contains("Label \"mario.rossi@example.com\"", After(After(shown, "> tap Mario Rossi"), "(IdentityPage)"));
        }

        [Fact]
        public async Task InACountryWithoutItsOwnPagesTheGlobalSearchShowsTheFoundCasesRowsThatOpenTheirOverview()
        {
            await using var dutch = await StartServerAsync(data => data["user"]["countryCode"] = "NL");

            // Under NL, the global search lists the found cases as rows.
            var shown = await RunPhoneAsync(dutch.Urls.First(), "wait 4\ntap BottomShell_Identities\nwait 2\ntap NavigationBar_SearchButton\ntype SearchNavigationBar_TextEdit Rossi\nwait 3\n" +
                "tap SearchAnywhereItem_SearchButton\nwait 12\ntap Risarcimento danni\nwait 3\nquit");

            var found = Before(After(shown, "> tap SearchAnywhereItem_SearchButton"), "> tap");
            Assert.Contains("Label \"Contenzioso\"", found);
            Assert.Contains("[GlobalSearchPage_CaseItem_3DotsButton]", found);
            Assert.Contains("Label \"Rossi c. Bianchi Rossi c. Bianchi\"", After(After(shown, "> tap Risarcimento danni"), "(CaseOverviewPage) =="));
        }

        [Fact]
        public async Task APushOpenedBeforeSignInIsHandledAfterItOpeningTheFollowUpsDocumentAndDismissingTheNotification()
        {
            // The opened push arrives before sign-in and carries a follow-up's area and content
            // id. The wait covers both the sign-in and the handling.
            var shown = await RunPhoneAsync(server.Urls.First(), "push opened area=FollowUps correlationId=f1a2b3c4-0001 contentId=1 title=Follow-up body=Revisionare\nwait 8\nquit");

            // The sign-in page is shown before the push arrives.
            Assert.Contains("(LoginPage)", Before(shown, "> push"));
            // After sign-in the app shows the Case page, then opens the document viewer.
            Assert.Contains("== CustomPDFActivity ==", After(After(shown, "> push"), "(CasePage)"));
            using var client = ClientWith();
            var count = await client.PostAsync(server.Urls.First() + "/api/NotificationModule/MobileNotificationPage_CountPendingNotifications", null);
            // Handling the push dismissed the notification on the server, leaving none pending.
            Assert.Contains("\"result\":0", await count.Content.ReadAsStringAsync());
        }

        [Fact]
        public async Task TheBellOpensThePendingNotificationsWhichDismissAllClearsAndAReceivedPushRefreshesTheSettingsThatShowIt()
        {
            // A Script, so the server change happens only when the phone reaches that step.
            var shown = await RunPhoneAsync(server.Urls.First(), new Script(() => "wait 4", () => "tap NavigationBar_NotificationsButton", () => "wait 4",
                () => "tap NotificationCenterPage_DismissAllButton", () => "wait 3", () => "back", () => "wait 2", () =>
                {
                    // Another device of the user turns both kinds of notification off.
                    using var client = ClientWith();
                    // Wait() is needed because ReadLine is synchronous, and the settings must be
                    // stored before the push is returned.
                    client.PostAsync(server.Urls.First() + "/api/NotificationModule/MobileNotificationPage_SaveNotificationSettings",
                        new System.Net.Http.StringContent("{\"followUp\":false,\"events\":false}", System.Text.Encoding.UTF8, "application/json")).Wait();
                    // A received push, not an opened one, for the Events area.
                    return "push received area=Events correlationId=x contentId=2";
                }, () => "wait 3", () => "quit"));

            var pending = Before(After(shown, "> tap NavigationBar_NotificationsButton"), "> tap");
            Assert.Contains("Label \"Parere legale\"", pending);
            Assert.Contains("Label \"Revisionare\"", pending);
            Assert.Contains("Label \"2024/001 Rossi c. Bianchi\"", pending);
            // Dismiss all empties the list.
            Assert.Contains("Label \"NotificationCenter.NoDataMessage\"", Before(After(shown, "> tap NotificationCenterPage_DismissAllButton"), "> back"));
            Assert.Contains("NavigationBar_NotificationsButton", Before(After(shown, "> back"), "> push"));
            // After the push the app reloads the settings, now with both kinds off, and the bell
            // is no longer shown.
            Assert.DoesNotContain("NavigationBar_NotificationsButton", After(shown, "> push"));
        }

        [Fact]
        public async Task TheSideMenuSavesANotificationSettingKeepsBiometricsAndWithThePhonesNotificationsOffTurnsAllOffWithAnAlert()
        {
            // Elements #43 and #39 on the side menu are tapped by number. The notifications off
            // command turns the phone's notifications off before the last tap.
            var shown = await RunPhoneAsync(server.Urls.First(), "wait 4\ntap NavigationBar_OpenSideMenuButton\nwait 2\ntap #43\nwait 2\ntap #39\nwait 1\n" +
                "notifications off\ntap #43\nwait 2\nquit");
            // Turned back on right after the run and before any assertion, so a failing assertion
            // still leaves it on for later tests.
            AndroidX.Core.App.NotificationManagerCompat.Enabled = true;

            Assert.Contains("Label \"maria.conti@studio.example\"", After(shown, "> tap NavigationBar_OpenSideMenuButton"));
            Assert.True(Preferences.Get("IsBiometricEnabled", false));
            // With the phone's notifications off, the toggle shows an alert.
            Assert.Contains("Alert \"General.TitleNotificationDisabled\"", After(shown, "> notifications off"));
            using var client = ClientWith();
            var settings = await client.GetStringAsync(server.Urls.First() + "/api/NotificationModule/MobileNotificationPage_GetNotificationSettings");
            // Both kinds of notification are saved off on the server.
            Assert.Contains("\"followUp\":false,\"events\":false", settings);
        }

        [Fact]
        public async Task TheToDosCalendarAndTimesheetTabsOpenTheSideMenuAndTheTimesheetTabsBellAndSearchOpenTheNotificationsAndTheGlobalSearch()
        {
            var screen = new StringWriter();
            // The side menu closes when the dimmed area beside it (shown just before its avatar) is touched.
            var tabs = new[] { "ToDos", "Calendar", "Timesheet" }.SelectMany(tab => new[] { $"tap BottomShell_{tab}", "wait 2",
                "tap NavigationBar_OpenSideMenuButton", "wait 1", "tap -3 below Label \"Maria Conti\"" });

            // The three tabs' steps follow the first wait, then come the bell, its back button and
            // the search button.
            var shown = await RunPhoneAsync(server.Urls.First(), Steps(screen, tabs.Prepend("wait 4").Concat(new[] { "tap NavigationBar_NotificationsButton",
                "wait 3", "tap NotificationCenterPage_BackButton", "wait 2", "tap NavigationBar_SearchButton", "wait 2" }).ToArray()), screen: screen);

            // One piece per side-menu opening, each cut at the next tap, which is the tap that
            // closes the menu.
            var menus = shown.Split("> tap NavigationBar_OpenSideMenuButton").Skip(1).Select(after => Before(after, "> tap")).ToArray();
            Assert.Equal(3, menus.Length);
            // Zip pairs each menu with the tab it was opened from, in order.
            foreach (var (menu, page) in menus.Zip(new[] { "(ToDosPage)", "(CalendarPage)", "(TimesheetPage)" }))
            {
                Assert.Contains(page, menu);
                Assert.Contains("[WKRightSideMenu_Logout]", menu);
            }
            Assert.Contains("(NotificationCenterPage) ==", After(shown, "> tap NavigationBar_NotificationsButton"));
            Assert.Contains("(GlobalSearchPage) ==", After(shown, "> tap NavigationBar_SearchButton"));
        }

        [Fact]
        public async Task AGroupPickedInTheOfficeMemberSelectorBecomesTheTasksOwner()
        {
            // Opens the owner selector, clears its search, switches to groups and picks one.
            var shown = await RunPhoneAsync(server.Urls.First(), "wait 4\ntap BottomShell_ToDos\nwait 3\ntap ToDosPage_AddButton_OpenNewMenu\ntap ActionMenu_Task_Add\nwait 4\n" +
                "tap TaskForm_Owner\nwait 3\ntap SearchNavigationBar_DeleteIcon\nwait 3\ntap General.Filter.Cateogry.Groups\nwait 3\ntap Team contenzioso\nwait 3\nquit");

            // With the search cleared, office members are listed.
            Assert.Contains("Label \"Luca Ferri\"", Before(After(shown, "> tap SearchNavigationBar_DeleteIcon"), "> tap"));
            // Back on the task form, the group is the owner.
            Assert.Contains("Label \"Team contenzioso\"", After(After(shown, "> tap Team contenzioso"), "(TaskFormPage)"));
        }

        public async Task DisposeAsync()
        {
            // Clears any kept shared file, so later tests start without one.
            new ShareService().ClearShareTargetFilePath();
            // Resets the preferences the tests change, so the next test starts with biometrics
            // off, no stored authority and the default case filter.
            Preferences.Set("IsBiometricEnabled", false);
            Preferences.Set("LoggedAuthority", default(string));
            Preferences.Set("CaseFilterIndex", default(string));
            CrossFingerprint.Current = fingerprint;
            // Every app started in this process stays subscribed to the push service; an earlier app's handler of an opened
            // notification sets this flag and may never finish on its stopped phone, which would keep the calendar from loading.
            TelroVo.Core.Mobile.Abstractions.Services.Notifications.NotificationService.WaitWhenReceivePushCalendarAndroidBug = false;
            // Signs the app out for the next test by dropping its stored token.
            Preferences.Set("AccessToken", default(string));
            // Clears the activities recorded by earlier starts.
            Context.StartedActivities.Clear();
            // Hands back the system services captured when this instance was built.
            await AppFixture.RestoreAsync(systemServices);
            // The server goes last, after the app state that talks to it has been reset.
            await server.DisposeAsync();
        }
    }
}
