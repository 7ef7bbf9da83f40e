/*
 * Builds a data template whose items are SearchAnywhereBigItem controls bound to this page's view
 * model.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.Controls;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class IdentitiesPage : WKContentPageBase
    {
        private DataTemplate CreateSearchAnywhereTemplate()
        {
            // The factory runs for each realized item, and each run creates its own control.
            return new DataTemplate(() =>
            {
                var searchItem = new SearchAnywhereBigItem();
                // The bindings use the page as their source, so paths go through its
                // BindingContext and ignore whatever context the template item receives.
                searchItem.SetBinding(IsVisibleProperty, new Binding("BindingContext.ShowSearchBar", source: this));
                searchItem.SetBinding(SearchAnywhereBigItem.OpenGlobalSearchCommandProperty, new Binding("BindingContext.OpenGlobalSearchCommand", source: this));
                return searchItem;
            });
        }
    }
}
