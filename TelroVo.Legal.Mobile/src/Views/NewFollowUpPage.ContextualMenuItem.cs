/*
 * Loads the page's XAML at runtime and builds a template for contextual menu items, binding each
 * item's title and selection to its own data and its select command to the page's binding context.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.Controls;
using TelroVo.Legal.Mobile.ViewModels;

namespace TelroVo.Legal.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewFollowUpPage : WKContentPageBase
    {
        private void __InitComponentRuntime()
        {
            this.LoadFromXaml(typeof(NewFollowUpPage));
            // The template's command binding reads PageRoot, so this lookup must run before any
            // item is created.
            PageRoot = this.FindByName<WKContentPageBase>("PageRoot");
        }

        private DataTemplate CreateContextualMenuItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var menuItem = new ContextualMenuItem();
                menuItem.SetBinding(ContextualMenuItem.TitleProperty, new Binding("Description"));
                menuItem.SetBinding(ContextualMenuItem.IsSelectedProperty, new Binding("Selected"));
                // An item's binding context is its data item, so the command is taken from
                // PageRoot's BindingContext instead.
                menuItem.SetBinding(ContextualMenuItem.SelectCommandProperty, new Binding("BindingContext.MenuItemSelectCommand", source: PageRoot));
                return menuItem;
            });
        }
    }
}
