using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using TelroVo.Core.Mobile.Abstractions;
using TelroVo.Core.Mobile.Abstractions.Navigation;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using Xamarin.Forms;
using Xunit;

namespace TelroVo.Tests
{
    /// <summary>
    /// Sets up what the app's host sets up before any view model or rule is built: headless Forms,
    /// the service provider with its logger factory, and the container's services.
    /// </summary>
    public sealed class AppFixture
    {
        public AppFixture()
        {
            Forms.Init();
            var services = new ServiceCollection().AddSingleton<ILoggerFactory>(NullLoggerFactory.Instance);
            services.AddHttpClient("kleos", client => client.BaseAddress = new Uri("http://server.test/api/"))
                .ConfigurePrimaryHttpMessageHandler(() => Server);
            ServiceHost.SystemServices = services.BuildServiceProvider();

            var container = ServiceHost.Services;
            container.Register<ITranslationService, KeyTranslationService>().AsSingleton();
            container.Register<ILocalizationService, InvariantLocalizationService>().AsSingleton();
            container.Register<IIdentityService>(new TestIdentityService(null));
            container.Register<NavigationService>().AsSingleton();
            container.Register<IAuthorizationService, Legal.Mobile.Services.AuthorizationService>().AsSingleton();
        }

        /// <summary>
        /// Puts back what starting the app changed: the messenger, the service provider, the container's services, the
        /// common pages, view models and models in place of a country's, and the services the loader made
        /// singletons, which the other tests build afresh.
        /// </summary>
        public static Task RestoreAsync(IServiceProvider systemServices)
        {
            // The started apps' shells and view models hear no later test's messages.
            CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger.Default.Reset();
            TelroVo.Legal.Mobile.Architecture.Loader.LoadCommonFeatures();
            foreach (var service in typeof(Legal.Mobile.Bootstrapper).Assembly.GetTypes().Where(typeof(TelroVo.Core.Mobile.Abstractions.Services.WKServiceBase).IsAssignableFrom))
                ServiceHost.Services.Unregister(service);
            ServiceHost.SystemServices = systemServices;
            return Task.Run(() => new AppFixture());
        }

        /// <summary>The server the app's "kleos" client talks to; each test sets its answers.</summary>
        public static FakeServer Server { get; } = new FakeServer();
    }

    [CollectionDefinition(Name)]
    public sealed class AppCollection : ICollectionFixture<AppFixture>
    {
        public const string Name = "App";
    }

    /// <summary>
    /// Answers each request from the route table ("GET CaseModule/..." without the query), and
    /// keeps the requests it was sent.
    /// </summary>
    public sealed class FakeServer : HttpMessageHandler
    {
        private readonly Dictionary<string, (HttpStatusCode Status, string Json)> routes = new Dictionary<string, (HttpStatusCode, string)>();

        public List<(HttpRequestMessage Request, string Body)> Requests { get; } = new List<(HttpRequestMessage, string)>();

        public void Reset()
        {
            routes.Clear();
            Requests.Clear();
        }

        public void Answer(string route, string json, HttpStatusCode status = HttpStatusCode.OK) => routes[route] = (status, json);

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            Requests.Add((request, request.Content == null ? null : await request.Content.ReadAsStringAsync(cancellationToken)));
            var route = $"{request.Method} {request.RequestUri.AbsolutePath.Substring("/api/".Length)}";
            var (status, json) = routes.TryGetValue(route, out var answer) ? answer : (HttpStatusCode.NotFound, "{}");
            return new HttpResponseMessage(status) { Content = new StringContent(json, Encoding.UTF8, "application/json") };
        }
    }

    /// <summary>Answers each key with the key and a slot for a parameter, so messages can be compared.</summary>
    internal sealed class KeyTranslationService : ITranslationService
    {
        public Task LoadTranslationsAsync(string country, string culture) => Task.CompletedTask;

        public string GetString(string key, string defaultValue = null) => key == null ? defaultValue : key + " {0}";
    }
}
