/*
 * Checks that NavigationService opens a registered page in a shell and hands the navigation
 * parameter to that page's view model. RegisterCaseNotePage sets up a WKView page the way the
 * loader does: a multi-instance view model, a keyed factory under the page's key, a shell route to
 * the page type, and the key's mapping in the navigation service. The test then makes a bare shell
 * the main page, navigates there with a parameter and goes back.
 */
using System.Threading.Tasks;
using TelroVo.Core.Mobile.Abstractions;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Navigation;
using TelroVo.Core.Mobile.Abstractions.ViewModels;
using TelroVo.Core.Mobile.Abstractions.Views;
using Xamarin.Forms;
using Xunit;

namespace TelroVo.Tests
{
    [Collection(AppCollection.Name)]
    public class NavigationTests
    {
        /// <summary>
        /// Records what the navigation service passes to each hook, so the test can see which hook
        /// receives the parameter.
        /// </summary>
        public class CaseNoteViewModel : WKViewModelBase
        {
            public object Activated { get; private set; }
            public object Entered { get; private set; }

            public override void OnActivating(object parameter) => Activated = parameter;
            public override void OnEntered(object parameter) => Entered = parameter;
        }

        [WKView("CaseNote", typeof(CaseNoteViewModel))]
        public class CaseNotePage : WKContentPageBase
        {
        }

        /// <summary>Registers the page as the loader does: a keyed view model, a route and the navigation key.</summary>
        private static NavigationService RegisterCaseNotePage()
        {
            var container = ServiceHost.Services;
            container.Register(typeof(CaseNoteViewModel)).AsMultiInstance();
            container.Register<WKViewModelBase>((c, _) => c.Resolve(typeof(CaseNoteViewModel)) as WKViewModelBase, "CaseNote");
            // Drops any earlier registration of the route, so registering it again in a later run
            // starts clean.
            Routing.UnRegisterRoute("CaseNote");
            Routing.RegisterRoute("CaseNote", typeof(CaseNotePage));

            var navigation = container.Resolve<NavigationService>();
            navigation.Configure("CaseNote", typeof(CaseNoteViewModel));
            return navigation;
        }

        [Fact]
        public async Task NavigateToHandsTheParameterToTheViewModelOfTheOpenedPage()
        {
            var navigation = RegisterCaseNotePage();
            var shell = new Shell();
            shell.Items.Add(new ShellContent { Route = "home", Content = new ContentPage() });
            new Application { MainPage = shell };

            await navigation.NavigateToAsync("CaseNote", 42L);

            var page = Assert.IsType<CaseNotePage>(shell.CurrentPage);
            var viewModel = Assert.IsType<CaseNoteViewModel>(page.BindingContext);
            // The long value 42 arrives unchanged in OnActivating. IsNavigation being false shows
            // the navigation has finished.
            Assert.Equal(42L, viewModel.Activated);
            Assert.False(navigation.IsNavigation);

            await navigation.GoBackAsync();
            // Going back must leave the opened page, returning to the shell's home content.
            Assert.IsNotType<CaseNotePage>(shell.CurrentPage);
        }
    }
}
