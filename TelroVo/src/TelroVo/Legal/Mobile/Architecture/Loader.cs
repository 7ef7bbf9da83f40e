using TinyIoC;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using Xamarin.Forms;
using System;
using System.Linq;
using System.Reflection;
using TelroVo.Core.Mobile.Abstractions.Models;
using TelroVo.Core.Mobile.Abstractions.Navigation;
using TelroVo.Core.Mobile.Abstractions.Services;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Core.Mobile.Abstractions.ViewModels;
using TelroVo.Core.Mobile.Architecture.Extensions;
using TelroVo.Legal.Mobile;

namespace TelroVo.Legal.Mobile.Architecture
{
    /// <summary>
    /// Loads a component into the main TinyIoC container's injection graph.
    /// </summary>
    public static class Loader
	{
		/// <summary>
		/// Loads common features such as services, etc. into the main container instance. Similar to <see cref="Bootstrapper.Initialize(System.Reflection.Assembly)"/>
		/// you should only need to call this method once during the startup of your application.
		/// </summary>
		public static void LoadCommonFeatures() => LoadAssembly(typeof(Bootstrapper).Assembly);

		/// <summary>
		/// Loads country-specific customizations into the main container instance. You should call this method 
		/// if you have a country-specific codebase and would like to use the correct country-specific modules.
		/// </summary>
		/// <param name="country">Two character country code</param>
		public static void LoadCustomizations(string country) => LoadAssembly(GetAssembly(country));

		/// <summary>
		/// Unregister all customizations from the main injection graph based on the country.
		/// </summary>
		/// <param name="country">Two character country code</param>
		public static void UnloadCustomizations(string country) => UnloadAssembly(GetAssembly(country));

        /// <summary>
        /// Upper-cases first, so "fr" and "Fr" both match; null or an unlisted code yields null,
        /// which load and unload treat as a no-op.
        /// </summary>
        static Assembly GetAssembly(string country) => country?.ToUpper() switch
        {
            "FR" => typeof(Legal.Mobile.FR.Bootstrapper).Assembly,
            "BE" => typeof(Legal.Mobile.BE.Bootstrapper).Assembly,
            "ES" => typeof(Legal.Mobile.ES.Bootstrapper).Assembly,
            "IT" => typeof(Legal.Mobile.IT.Bootstrapper).Assembly,
            "NL" => typeof(Legal.Mobile.NL.Bootstrapper).Assembly,
            "SE" => typeof(Legal.Mobile.SE.Bootstrapper).Assembly,
            _ => null
        };

        static void LoadAssembly(Assembly assembly)
		{
			// Unknown country codes resolve to no assembly, so loading silently does nothing.
			if (assembly is null)
				return;

			var container = TinyIoCContainer.Current;
			// Resolved before scanning because every page with a view attribute is configured on
			// it.
			var navigation = container.Resolve<NavigationService>();
            var types = assembly.GetTypes();

            // find all WKContentPages in assembly
            foreach (var pageType in types.GetTypesFor<WKContentPageBase>())
            {
                WKViewAttribute attr = pageType.GetCustomAttribute<WKViewAttribute>();
                if (attr != null)
                {
                    // Unregister before register so reloading, or a country page reusing a common
                    // key, replaces the earlier factory instead of failing or duplicating.
                    container.Unregister<WKContentPageBase>(attr.Key);
                    // A new page instance is built on every resolve via its parameterless
                    // constructor; a page without one fails at resolve time, not here.
                    container.Register((_, __) => Activator.CreateInstance(pageType) as WKContentPageBase, attr.Key);
					// Shell routing throws on duplicate routes, so the old route is removed first.
					Routing.UnRegisterRoute(attr.Key);
					Routing.RegisterRoute(attr.Key, pageType);

					if (attr.ViewModelType != null)
                    {
                        RegisterViewModel(container, attr.ViewModelType, attr.Key);
                    }
                    // Called even when the view model type is null, so the key is still known to
                    // navigation.
                    navigation.Configure(attr.Key, attr.ViewModelType);
                }
            }

            // find all view models
            foreach (var viewModelType in types.GetTypesFor<WKViewModelBase>())
            {
                WKViewModelAttribute attr = viewModelType.GetCustomAttribute<WKViewModelAttribute>();
                if (attr != null)
                {
                    // A view model with both a page reference and its own attribute is registered
                    // twice; the later key-based registration wins per key.
                    RegisterViewModel(container, viewModelType, attr.Key);
                }
            }

            // find models
            foreach (var modelType in types.GetTypesFor<WKModelBase>())
            {
                WKModelAttribute attr = modelType.GetCustomAttribute<WKModelAttribute>();
                if (attr != null)
                {
                    RegisterModel(container, modelType, attr.Key);
                }
            }

            // find services
            foreach (Type serviceType in types.GetTypesFor<WKServiceBase>())
            {
                var attr = serviceType.GetCustomAttribute<WKServiceAttribute>();
                // A missing service attribute falls through to singleton, so only an explicit
                // Transient lifetime gives a new instance per resolve.
                if (attr?.Lifetime == ServiceLifetime.Transient)
                    container.Register(serviceType).AsMultiInstance();
                else
                    container.Register(serviceType).AsSingleton();

            }

            // Concrete type is multi-instance, and the keyed base registration forwards to it, so
            // each keyed resolve yields a fresh view model.
            static void RegisterViewModel(TinyIoCContainer container, Type viewModelType, string key)
            {
                // view model base can be registered more than once with different keys 
                container.Unregister<WKViewModelBase>(key);
                container.Register(viewModelType).AsMultiInstance();
                container.Register<WKViewModelBase>((l, _) => l.Resolve(viewModelType) as WKViewModelBase, key);
            }

            // Same forwarding as view models, but the concrete model is a singleton, so all keys
            // mapping to one type share an instance.
            static void RegisterModel(TinyIoCContainer container, Type modelType, string key)
            {
                container.Unregister<WKModelBase>(key);
                container.Register(modelType).AsSingleton();
                container.Register<WKModelBase>((l, _) => l.Resolve(modelType) as WKModelBase, key);
            }
        }

		/// <summary>
		/// Removes only concrete type registrations; keyed base registrations and routes from
		/// loading stay in place.
		/// </summary>
		static void UnloadAssembly(Assembly assembly)
		{
			if (assembly is null)
				return;

			var container = TinyIoCContainer.Current;
			var types = assembly.GetTypes();

			foreach (var pageType in types.GetTypesFor<WKContentPageBase>())
			{
				var attr = pageType.GetCustomAttribute<WKViewAttribute>();
				if (attr?.ViewModelType != null)
					container.Unregister(attr.ViewModelType);
			}

			foreach (var viewModelType in types.GetTypesFor<WKViewModelBase>())
			{
				container.Unregister(viewModelType);
			}

			foreach (var modelType in types.GetTypesFor<WKModelBase>())
			{
				container.Unregister(modelType);
			}

			foreach (var serviceType in types.GetTypesFor<WKServiceBase>())
			{
				container.Unregister(serviceType);
			}
		}
	}
}
