/*
 * Builds the generic host at startup and stores its services in ServiceHost.SystemServices.
 * Configuration comes from an embedded JSON resource, plus a ContentRoot value set to the app data
 * directory. During service configuration, the optional platform callback runs first on
 * TinyIoCContainer.Current. The shared registrations then run on that container: options sections,
 * two named HTTP clients with retry, view models, Shell routes, navigation and app services.
 */
using System;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using Kleos.Mobile.Authorization;
using Kleos.Mobile.Models;
using TelroVo.Core.Mobile.Abstractions.Navigation;
using Kleos.Mobile.Navigation;
using Kleos.Mobile.Services;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Legal.Mobile.Services;
using Kleos.Mobile.Storage;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using TelroVo.Core.Mobile.Abstractions.Services.Biometrics;
using TelroVo.Core.Mobile.Abstractions.Services.Remote;
using TelroVo.Core.Mobile.Abstractions;
using Kleos.Mobile.Settings;
using Polly;
using TinyIoC;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Kleos.Mobile;

public static class Host
{
    /// <summary>
    /// The optional callback lets platform code add registrations to the same container before the
    /// shared ones.
    /// </summary>
    public static void Init(Action<HostBuilderContext, TinyIoCContainer> nativeConfigureServices = default)
    {
        const string appSettings = "Kleos.Mobile.appsettings.json";
        var assembly = Assembly.GetExecutingAssembly();
        // The stream stays open until Init returns, which is after Build has read the
        // configuration from it.
        using var stream = assembly.GetManifestResourceStream(appSettings);
        ServiceHost.SystemServices = new HostBuilder()
                      .ConfigureHostConfiguration(configuration =>
                      {
                          // The command-line provider is used only to inject a single ContentRoot
                          // key/value.
                          configuration.AddCommandLine(new[] { $"ContentRoot={FileSystem.AppDataDirectory}" });
                          configuration.AddJsonStream(stream);
                      })
                      .ConfigureServices((context, services) =>
                      {
                          var container = TinyIoCContainer.Current;
                          nativeConfigureServices?.Invoke(context, container);
                          ConfigureServices(context, services, container);
                      })
                      .ConfigureLogging(static (_, logging) => Kleos.Mobile.Logging.LoggingBuilderExtensions.ConfigureLogging(logging))
                      .Build().Services;
    }

    static void ConfigureServices(HostBuilderContext context, IServiceCollection services, TinyIoCContainer container)
    {
        Config<IdentitySettings>("IdentitySettings");
        Config<AppSettings>("AppSettings");

        // Binds the section through services.Configure, so IOptions<T> of that type resolves from
        // it.
        T Config<T>(string sectionName) where T : class
        {
            var section = context.Configuration.GetSection(sectionName);
            var options = section.Get<T>();

            services.Configure<T>(section);

            return options;
        }

        //Kleos API
        services.AddHttpClient(name: "kleos", (serviceProvider, client) =>
        {
            var settingsService = ServiceHost.Services.Resolve<ISettingsService>();
            client.BaseAddress = new(settingsService.ServiceUri);

        }).ConfigurePrimaryHttpMessageHandler(serviceProvider =>
        {
            // Both delegates resolve their services on each call, so the token handler always sees
            // the current token and identity service.
            return new RefreshTokenHandler(_ => Task.FromResult(ServiceHost.Services.Resolve<ISettingsService>().AccessToken),
                            _ => ServiceHost.Services.Resolve<IIdentityService>().TryRefreshTokenAsync(),
                            new HttpClientHandler());
        })
        .AddTransientHttpErrorPolicy(builder => builder.WaitAndRetryAsync(new[]
        {
            TimeSpan.FromSeconds(1),
            TimeSpan.FromSeconds(1),
            TimeSpan.FromSeconds(1)
        }));

        // Kleos IdentityServer
        services.AddHttpClient(name: "kleos-identity", (serviceProvider, client) =>
        {
            // Uses the authority of the logged-in account, read when the client is created.
            var loggedAuthority = ServiceHost.Services.Resolve<ISettingsService>().LoggedAuthority;
            client.BaseAddress = new(loggedAuthority);
        })
        .AddTransientHttpErrorPolicy(builder => builder.WaitAndRetryAsync(new[]
        {
            TimeSpan.FromSeconds(1),
            TimeSpan.FromSeconds(1),
            TimeSpan.FromSeconds(1)
        }));

        foreach (var pair in RoutingTables.ViewModels.Values)
        {
            // Each view model type becomes a singleton, so returning to a page reuses the same
            // instance.
            container.Register(pair).AsSingleton();
        }

        foreach (var pair in RoutingTables.Routes)
        {
            // Registers each Shell route globally with its target type.
            Routing.RegisterRoute(pair.Key, pair.Value);
        }

        // The factory runs on first resolve; as a singleton, every route-to-view-model mapping is
        // configured only once.
        container.Register((_, _) =>
        {
            var service = new NavigationService();

            foreach (var pair in RoutingTables.ViewModels)
            {
                service.Configure(pair.Key, pair.Value);
            }

            return service;
        }).AsSingleton();

        container.Register<IIdentityService, Services.IdentityService>().AsSingleton();
        container.Register<ILocalizationService, LocalizationService>().AsSingleton();
        container.Register<ITranslationService, TranslationService>().AsSingleton();
        container.Register<ISettingsService, SettingsService>().AsSingleton();
        container.Register<IAuthorizationService, AuthorizationService>().AsSingleton();
        container.Register<BiometricService>().AsSingleton();
        // A single context instance, created here, is handed to every consumer.
        container.Register(new KleosDbContext());
        container.Register<ShareService>().AsSingleton();
        // Multi-instance: each resolve creates a new shell with its own messenger registrations.
        container.Register<AppShell>().AsMultiInstance();
    }
}
