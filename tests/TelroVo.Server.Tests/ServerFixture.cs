/*
 * Starts the server from StandIn.Build on a port the system picks, signs in against it with the
 * app's OpenID code flow, and points the app's service container at it so tests in the collection
 * call its real endpoints. InitializeAsync keeps a fixed order: start the server, sign in for an
 * access token, fetch the ServiceUri with that token, build the named HTTP client whose
 * BearerHandler adds the token, register the container's services, then copy the session's claims
 * into the authorization service. AccessToken is static, so every client built from the factory
 * reads its current value on each request. DisposeAsync stops the server.
 */
using System.Net.Http.Headers;
using System.Net.Http.Json;
using IdentityModel.OidcClient;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using TelroVo.Core.Mobile.Abstractions;
using TelroVo.Core.Mobile.Abstractions.Models.Remote;
using TelroVo.Core.Mobile.Abstractions.Navigation;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Core.Mobile.Abstractions.Services.Remote;
using TelroVo.Server;
using TelroVo.Tests;
using Xamarin.Forms;
using Xunit;

namespace TelroVo.Server.Tests
{
    /// <summary>
    /// Starts the server stand-in with its shipped data file on a free loopback port, signs in as
    /// the app does (OidcClient, then api/EnvConfiguration for the ServiceUri) and joins the app's
    /// "kleos" client to it, with the access token as Bearer.
    /// </summary>
    public sealed class ServerFixture : IAsyncLifetime
    {
        /// <summary>
        /// These three values go into the OidcClientOptions in SignInAsync, and RedirectUri is also
        /// the prefix that SignInAsync asserts the authorize answer redirects to.
        /// </summary>
        public const string ClientId = "kleos.mobile";
        public const string RedirectUri = "kleosmobile:/authenticated";
        public const string Scope = "openid profile offline_access kleos.api";

        WebApplication server;

        /// <summary>The sign-in server's address, as the app's LoggedAuthority ("http://127.0.0.1:port/").</summary>
        public string Authority { get; private set; }

        /// <summary>The token the "kleos" client sends; null sends none.</summary>
        public static string AccessToken { get; set; }

        public async Task InitializeAsync()
        {
            // Port 0 leaves the choice of a free port to the system, so server.Urls reports the
            // real bound address only once StartAsync has finished.
            server = StandIn.Build(["--urls", "http://127.0.0.1:0", "--data", Path.Combine(AppContext.BaseDirectory, "data.json")]);
            await server.StartAsync();
            // The reported address has no trailing slash; adding one makes relative paths such as
            // "api/EnvConfiguration" resolve under the root rather than replace its last segment.
            Authority = server.Urls.First() + "/";

            var login = await SignInAsync(Authority);
            // Passing login.Error as the message means a failed sign-in fails the whole collection
            // with the server's error text rather than with a null token later on.
            Assert.False(login.IsError, login.Error);
            AccessToken = login.AccessToken;

            // As IdentityService.SaveEnvironmentSettingsAsync: the ServiceUri comes from the sign-in server.
            using var identity = new HttpClient { BaseAddress = new Uri(Authority) };
            // The configuration call is under /api, so Program.cs's middleware answers it with 401
            // unless this Bearer header carries the token obtained above.
            identity.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", AccessToken);
            var environment = await identity.GetFromJsonAsync<Dictionary<string, string>>("api/EnvConfiguration?layerName=ClientMobile&envID=local");

            Forms.Init();
            var services = new ServiceCollection().AddSingleton<ILoggerFactory>(NullLoggerFactory.Instance);
            // The indexer throws KeyNotFoundException if the answer has no ServiceUri entry.
            services.AddHttpClient("kleos", client => client.BaseAddress = new Uri(environment["ServiceUri"]))
                .ConfigurePrimaryHttpMessageHandler(() => new BearerHandler());
            ServiceHost.SystemServices = services.BuildServiceProvider();

            var container = ServiceHost.Services;
            container.Register<ITranslationService, KeyTranslationService>().AsSingleton();
            container.Register<ILocalizationService, InvariantLocalizationService>().AsSingleton();
            container.Register<IIdentityService>(new TestIdentityService(null));
            container.Register<NavigationService>().AsSingleton();
            container.Register<IAuthorizationService, Legal.Mobile.Services.AuthorizationService>().AsSingleton();

            // As IdentityService.DoLoginAsync: the session's claims decide what the services load.
            var kleos = ServiceHost.SystemServices.GetRequiredService<IHttpClientFactory>().CreateClient("kleos");
            // The answer is the app's envelope; if it carries no result, session.Result is null
            // and the next line throws, failing the fixture.
            var session = await kleos.GetFromJsonAsync<ApiResponse<UserInformation>>("UserInfo/GetSession");
            container.Resolve<IAuthorizationService>().Claims = session.Result.Claims;
        }

        /// <summary>
        /// AccessToken is static and is not cleared here, so it keeps the last token after the
        /// server is gone.
        /// </summary>
        public async Task DisposeAsync() => await server.DisposeAsync();

        /// <summary>
        /// The app's login (LoginPage): PrepareLoginAsync, the web view following the authorize
        /// address to the app's redirect URI, then ProcessResponseAsync with that URI.
        /// </summary>
        public static async Task<LoginResult> SignInAsync(string authority)
        {
            var oidcClient = new OidcClient(new OidcClientOptions { Authority = authority, ClientId = ClientId, Scope = Scope, RedirectUri = RedirectUri });
            // PrepareLoginAsync returns the authorize address in StartUrl together with the state
            // that ProcessResponseAsync later checks the redirect against.
            var state = await oidcClient.PrepareLoginAsync();
            // Automatic redirects are off so the answer's Location header can be read, since the
            // redirect URI's custom scheme cannot be fetched over HTTP.
            using var browser = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
            using var answer = await browser.GetAsync(state.StartUrl);
            // A missing Location header becomes an empty string, so the next assert fails with a
            // message instead of a NullReferenceException.
            var redirect = answer.Headers.Location?.OriginalString ?? "";
            Assert.StartsWith(RedirectUri, redirect);
            // ProcessResponseAsync reads the code from the redirect URI and exchanges it for
            // tokens at the server's token endpoint.
            return await oidcClient.ProcessResponseAsync(redirect, state);
        }

        sealed class BearerHandler : DelegatingHandler
        {
            public BearerHandler() : base(new HttpClientHandler())
            {
            }

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                // The token is read at send time rather than when the handler is built, so a test
                // can change or clear AccessToken after the client exists; with null, no
                // Authorization header is set and the middleware answers 401 on /api paths.
                if (AccessToken != null)
                {
                    request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", AccessToken);
                }
                return base.SendAsync(request, cancellationToken);
            }
        }
    }

    /// <summary>
    /// Test classes marked with this collection name share one ServerFixture, and with it one
    /// server and one sign-in.
    /// </summary>
    [CollectionDefinition(Name)]
    public sealed class ServerCollection : ICollectionFixture<ServerFixture>
    {
        public const string Name = "Server stand-in";
    }

    internal sealed class KeyTranslationService : ITranslationService
    {
        public Task LoadTranslationsAsync(string country, string culture) => Task.CompletedTask;

        public string GetString(string key, string defaultValue = null) => defaultValue ?? key;
    }
}
