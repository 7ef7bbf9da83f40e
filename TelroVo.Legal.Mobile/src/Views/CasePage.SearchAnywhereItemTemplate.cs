/*
 * Builds the data template for the case page's search-anywhere rows, tying each row's visibility
 * and command to the page's view model instead of the row's data.
 */
using Microsoft.Extensions.DependencyInjection;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.Controls;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class CasePage : WKContentPageBase
    {

        private DataTemplate CreateSearchAnywhereItemTemplate()
        {
            // The factory runs once per realized row, so each row gets its own control.
            return new DataTemplate(() =>
            {
                var item = new SearchAnywhereBigItem();
                // Using the page as the source lets the path reach the page's view model rather
                // than the item's own binding context.
                item.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.ShowSearchBar", source: this));
                item.SetBinding(SearchAnywhereBigItem.OpenGlobalSearchCommandProperty, new Binding("BindingContext.OpenGlobalSearchCommand", source: this));
                return item;
            });
        }
    }
}
