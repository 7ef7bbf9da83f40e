/*
 * Builds two list item templates in code for the to-do page: a search-anywhere entry and an 8-unit
 * spacer. The entry's bindings take the element named "PageRoot" as their source, so they read the
 * page's view model rather than the item's own context. Converters are found by key, in page
 * resources first and then in application resources.
 */
using Syncfusion.ListView.XForms;
using System.Runtime.CompilerServices;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.Behaviors;
using TelroVo.Legal.Mobile.Controls;
using TelroVo.Legal.Mobile.Extensions;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class ToDosPage : WKContentPageBase
    {
        private DataTemplate CreateSearchAnywhereTemplate()
        {
            return new DataTemplate(() =>
            {
                var pageRoot = this.FindByName<object>("PageRoot");

                var grid = new Grid();
                // The grid is shown only while TasksDeadlinesFiltered is false.
                grid.SetBinding(VisualElement.IsVisibleProperty, new Binding(
                    "BindingContext.TasksDeadlinesFiltered",
                    converter: FindConverter("BooleanNegationConverter"),
                    source: pageRoot));

                var searchAnywhereItem = new SearchAnywhereBigItem();
                // The entry shows only for non-empty SearchText, so both conditions must hold.
                searchAnywhereItem.SetBinding(VisualElement.IsVisibleProperty, new Binding(
                    "BindingContext.SearchText",
                    converter: FindConverter("IsNotNullOrEmptyConverter"),
                    source: pageRoot));
                searchAnywhereItem.SetBinding(SearchAnywhereBigItem.OpenGlobalSearchCommandProperty, new Binding(
                    "BindingContext.OpenGlobalSearchCommand",
                    source: pageRoot));

                grid.Children.Add(searchAnywhereItem);
                return grid;
            });
        }

        private DataTemplate CreateSpacerTemplate()
        {
            return new DataTemplate(() => new StackLayout { HeightRequest = 8d });
        }

        private IValueConverter FindConverter(string key)
        {
            // A page resource overrides an application resource with the same key; a non-converter
            // value fails the cast.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (IValueConverter)value;

            return (IValueConverter)Application.Current.Resources[key];
        }
    }
}
