/*
 * Builds the header for the case overview's documents list. It shows either an empty-state item or
 * a header with a count label and filter controls. A DataTemplate creates a Grid holding both
 * elements, and multi-bindings decide which one is visible. Converters and styles come from
 * GetResource, which checks the page's resources before the application's.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.Controls;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class CaseOverviewPage : WKContentPageBase
    {
        /// <summary>
        /// Each time the template is used, its lambda builds a new Grid, so every header instance
        /// gets its own empty item and header.
        /// </summary>
        private DataTemplate CreateDocumentsHeaderTemplate()
        {
            return new DataTemplate(() =>
            {
                // No rows or columns are set, so both children share the single cell and overlap;
                // only their visibility bindings keep them apart.
                var grid = new Grid();

                var emptyItem = new NoDateEmptyItem
                {
                    Subtitle = (string)((IMarkupExtension)new TranslateExtension { Text = "Case.Overview.DocumentEmptyState" }).ProvideValue(null)
                };
                // With ConditionType All, every converted value must be true, so the count
                // condition and the search-text condition must both hold. These bindings set no
                // source, so they resolve against the element's own BindingContext.
                emptyItem.SetBinding(VisualElement.IsVisibleProperty, new MultiBinding
                {
                    Converter = new VariableMultiValueConverter { ConditionType = MultiBindingCondition.All },
                    Bindings =
                    {
                        new Binding("BindingContext.DocumentsTotalCount", converter: (IValueConverter)GetResource("ZeroOrNullConverter")),
                        new Binding("BindingContext.SearchTextList", converter: (IValueConverter)GetResource("IsNullOrEmptyConverter"))
                    }
                });
                grid.Children.Add(emptyItem);

                // Unlike the empty item, each single binding here uses PageRoot as its source, so
                // the paths read from the page's BindingContext.
                var header = new CollectionViewHeader();
                header.SetBinding(CollectionViewHeader.IsVisibleButtonFilterProperty,
                    new Binding("BindingContext.DocumentsTotalCount", converter: (IValueConverter)GetResource("GreaterThanZeroConverter"), source: PageRoot));
                header.SetBinding(CollectionViewHeader.IsVisibleChipsProperty,
                    new Binding("BindingContext.DocumentsFiltered", source: PageRoot));
                header.SetBinding(CollectionViewHeader.LabelFirstProperty,
                    new Binding("BindingContext.DocumentsTotalCount", converter: (IValueConverter)GetResource("CountToStringConverter"), source: PageRoot));
                // The label style is set once, not bound, so it does not follow later resource
                // changes.
                header.SetValue(CollectionViewHeader.LabelFirstStyleProperty, GetResource("WkItemCaseOverviewRegular14GrayStyle"));
                header.SetBinding(CollectionViewHeader.RemoveFilterCommandProperty,
                    new Binding("BindingContext.RemoveFilterDocumentsCommand", source: PageRoot));
                header.SetBinding(CollectionViewHeader.SelectedFiltersProperty,
                    new Binding("BindingContext.SelectedFiltersDocuments", source: PageRoot));
                header.SetBinding(CollectionViewHeader.ShowFiltersCommandProperty,
                    new Binding("BindingContext.ShowFiltersDocumentsCommand", source: PageRoot));
                // With ConditionType Any, one true converted value is enough to show the header.
                // Like the empty item's bindings, these have no PageRoot source.
                header.SetBinding(VisualElement.IsVisibleProperty, new MultiBinding
                {
                    Converter = new VariableMultiValueConverter { ConditionType = MultiBindingCondition.Any },
                    Bindings =
                    {
                        new Binding("BindingContext.DocumentsTotalCount", converter: (IValueConverter)GetResource("GreaterThanZeroConverter")),
                        new Binding("BindingContext.SearchTextList", converter: (IValueConverter)GetResource("IsNotNullOrEmptyConverter"))
                    }
                });
                grid.Children.Add(header);

                return grid;
            });
        }

        /// <summary>
        /// A page-level entry wins over an application-level one with the same key.
        /// </summary>
        private object GetResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            // The dictionary indexer throws KeyNotFoundException if neither dictionary holds the
            // key.
            return Application.Current.Resources[key];
        }
    }
}
