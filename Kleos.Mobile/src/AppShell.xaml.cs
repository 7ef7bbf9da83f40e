/*
 * Hosts the app's tab-based shell, whose tabs are built only once a LoginCompletedMessage arrives
 * through the weak-reference messenger. Each login clears the tab bar and adds the same five tabs.
 * Each tab gets its page from the service container by route name and its title from the
 * translation service. A LogoutCompletedMessage unregisters every handler of this instance, so a
 * later login no longer rebuilds this shell's tabs.
 */
using Kleos.Mobile.Models;
using Kleos.Mobile.Navigation;
using Kleos.Mobile.Services;
using Kleos.Mobile.Views;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Core.Mobile.Abstractions;
using TelroVo.Core.Mobile.Abstractions.Views;
using Microsoft.Toolkit.Mvvm.Messaging;
using Xamarin.Forms;

namespace Kleos.Mobile
{
    public partial class AppShell : Shell
    {
        readonly ITranslationService translationService;

        public AppShell(ITranslationService translationService)
        {
            InitializeComponent();

            // The messenger holds this shell only weakly, so the registration does not keep a
            // discarded shell alive. The handler runs for each login message, not just the first.
            WeakReferenceMessenger.Default.Register<LoginCompletedMessage>(this, (_, _) =>
            {
                LoadTabBar();
            });

            WeakReferenceMessenger.Default.Register<LogoutCompletedMessage>(this, (_, _) =>
            {
                // Removes both the login and the logout registrations of this instance, so this
                // shell ignores any later logins.
                WeakReferenceMessenger.Default.UnregisterAll(this);
            });

            // Assigned after the handlers are registered; LoadTabBar reads it only when a login
            // message arrives.
            this.translationService = translationService;
        }

        private void LoadTabBar()
        {
            // Clearing first means repeated logins replace the tabs instead of appending a second
            // set.
            tabBar.Items.Clear();
            // Each page is resolved by the same name as its Route, and titles are translated now,
            // so they keep the language active at login time.
            tabBar.Items.Add(new ShellContent()
            {
                Icon = new FontImageSource()
                {
                    FontFamily = "ICO-Wk",
                    Glyph = "\uEBBC"
                },
                Content = ServiceHost.Services.Resolve<WKContentPageBase>("Case"),
                Title = translationService.GetString("General.Cases"),
                Route = "Case"
            });
            tabBar.Items.Add(new ShellContent()
            {
                Icon = new FontImageSource()
                {
                    FontFamily = "ICO-Wk",
                    Glyph = "\uEB5A"
                },
                Content = ServiceHost.Services.Resolve<WKContentPageBase>("ToDos"),
                Title = translationService.GetString("General.ToDoS"),
                Route = "ToDos"
            });
            tabBar.Items.Add(new ShellContent()
            {
                Icon = new FontImageSource()
                {
                    FontFamily = "ICO-Wk",
                    Glyph = "\uEB91"
                },
                Content = ServiceHost.Services.Resolve<WKContentPageBase>("Calendar"),
                Title = translationService.GetString("General.Calendar"),
                Route = "Calendar"
            });
            tabBar.Items.Add(new ShellContent()
            {
                Icon = new FontImageSource()
                {
                    FontFamily = "ICO-Wk",
                    Glyph = "\uEC02"
                },
                Content = ServiceHost.Services.Resolve<WKContentPageBase>("Identities"),
                Title = translationService.GetString("General.Identities"),
                Route = "Identities",
            });
            tabBar.Items.Add(new ShellContent()
            {
                Icon = new FontImageSource()
                {
                    FontFamily = "ICO-Wk",
                    Glyph = "\uEBDE"
                },
                Content = ServiceHost.Services.Resolve<WKContentPageBase>("Timesheet"),
                Title = translationService.GetString("General.Timesheet"),
                Route = "Timesheet"
            });
        }
    }
}
