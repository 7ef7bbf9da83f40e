/*
 * Wraps Xamarin.Forms Shell navigation. Page keys registered with Configure map to view-model
 * types, and before each route the call's parameter is handed to the matching type through
 * SetNavigationParameters. The public IsNavigation flag drops any request that arrives while
 * another is in progress; such requests are not queued. Going back either removes the top page or
 * navigates up one level, and going to the root replaces MainPage with a fresh instance.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace TelroVo.Core.Mobile.Abstractions.Navigation
{
    public class NavigationService
    {
        protected ILogger Logger => logger;
        public bool IsNavigation = false;

        private readonly Dictionary<string, Type> bindingContexts = new Dictionary<string, Type>();
        private ILogger logger;

        public NavigationService()
        {
            // The logger factory comes from ServiceHost.SystemServices when the service is
            // created, so that container must already be built.
            logger = ServiceHost.SystemServices.GetService<ILoggerFactory>().CreateLogger(GetType());
        }

        public void Configure(string key, Type bindingContext)
        {
            if (bindingContext != null)
            {
                // A later registration for the same key replaces the earlier one; null types are
                // ignored.
                bindingContexts[key] = bindingContext;
            }
        }

        #region Navigation Methods

        public async Task NavigateToAsync(string route)
        {
            // The page key is the route without leading slashes, for example "/home" gives "home".
            await NavigateToAsync(route: route, pageKey: route?.TrimStart('/'), parameter: null);
        }

        public async Task NavigateToAsync(string route, object parameter)
        {
            await NavigateToAsync(route: route, pageKey: route?.TrimStart('/'), parameter: parameter);
        }

        public async Task NavigateToAsync(string route, string pageKey, object parameter = null)
        {
            if (IsNavigation)
                return;

            IsNavigation = true;
            try
            {
                // Keeps only the last segment, for example "//main/details" gives "details"; a
                // null key throws here, and the finally block still clears the flag.
                pageKey = pageKey.Substring(pageKey.LastIndexOf('/') + 1);
                if (!string.IsNullOrWhiteSpace(pageKey) && bindingContexts.TryGetValue(pageKey, out var viewModelType))
                {
                    // The parameter, null included, is handed over before Shell navigates, so it
                    // is already in place when the route's page is built.
                    viewModelType.SetNavigationParameters(parameter);
                }

                await Shell.Current.GoToAsync(route, true);
            }
            finally
            {
                IsNavigation = false;
            }
        }

        public Task GoBackAsync()
        {
            try
            {
                // With more than one page on the stack, the top page is removed directly;
                // otherwise ".." is started without being awaited, so its failures are not caught
                // here and the method returns right away.
                if (Shell.Current.Navigation.NavigationStack.Count > 1)
                    Shell.Current.Navigation.RemovePage(Shell.Current.Navigation.NavigationStack[Shell.Current.Navigation.NavigationStack.Count - 1]);
                else
                    Shell.Current.GoToAsync("..", true);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Starts the app's main page over: a new instance of its type from the container, shown
        /// at its first item.
        /// </summary>
        public Task NavigateToRootAsync()
        {
            var application = Application.Current;
            // Resolves a new instance of the current main page's runtime type from
            // ServiceHost.Services, so that type must be resolvable there.
            application.MainPage = (Page)ServiceHost.Services.Resolve(application.MainPage.GetType());
            return Task.CompletedTask;
        }
        #endregion
    }
}
