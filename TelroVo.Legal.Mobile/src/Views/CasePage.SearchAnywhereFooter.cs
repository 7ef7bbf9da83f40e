/*
 * Builds in code the footer template shown under the found cases: a grid holding a 1-unit-high
 * stack layout and a two-row block with the "search anywhere" prompt above a results header. Each
 * binding uses PageRoot as its source, so the footer follows the page's view model rather than
 * whatever binding context the list gives the template. Resources are looked up on the page first,
 * then on the application, and texts come from the translate markup extension.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.Controls;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    /// <summary>
    /// Page with list of case items found.
    /// </summary>
    public partial class CasePage : WKContentPageBase
    {
        /// <summary>
        /// Template shown below the found cases: the "search anywhere" prompt and the results header.
        /// </summary>
        private DataTemplate CreateSearchAnywhereFooterTemplate()
        {
            return new DataTemplate(() =>
            {
                var root = new Grid();
                // The spacer and the content grid are both added to the root grid without a row or
                // column, so they share its first cell.
                root.Children.Add(new StackLayout { HeightRequest = 1d });

                var content = new Grid
                {
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto }
                    },
                    RowSpacing = 0d
                };
                // Visibility of the whole block follows CasesTotalCount through this converter, so
                // the prompt and the header show or hide together.
                content.SetBinding(VisualElement.IsVisibleProperty, new Binding(
                    "BindingContext.CasesTotalCount",
                    converter: (IValueConverter)FindStaticResource("GreaterThanZeroConverter"),
                    source: PageRoot));

                var searchAnywhere = new SearchAnywhereItem
                {
                    Title = Translate("General.Search.SearchAnywhere"),
                    Subtitle = Translate("General.Search.DidntFindWhatYouWereLookingFor")
                };
                Grid.SetRow(searchAnywhere, 0);
                searchAnywhere.SetBinding(SearchAnywhereItem.OpenGlobalSearchCommandProperty, new Binding(
                    "BindingContext.OpenGlobalSearchCommand",
                    source: PageRoot));
                content.Children.Add(searchAnywhere);

                var header = new CollectionViewHeader
                {
                    Padding = new Thickness(16d, 0d, 16d, 0d)
                };
                Grid.SetRow(header, 1);
                // The header has its own visibility binding on IsSearching through a negation
                // converter, but it can only appear while its parent block is also visible.
                header.SetBinding(VisualElement.IsVisibleProperty, new Binding(
                    "BindingContext.IsSearching",
                    converter: (IValueConverter)FindStaticResource("BooleanNegationConverter"),
                    source: PageRoot));
                // The header's filter button is switched off by a fixed value, not by a binding.
                header.SetValue(CollectionViewHeader.IsVisibleButtonFilterProperty, false);
                // The same count that drives the block's visibility is converted to the header's
                // first label text.
                header.SetBinding(CollectionViewHeader.LabelFirstProperty, new Binding(
                    "BindingContext.CasesTotalCount",
                    converter: (IValueConverter)FindStaticResource("CountToStringConverter"),
                    source: PageRoot));
                header.SetValue(CollectionViewHeader.LabelFirstStyleProperty, FindStaticResource("WkItemCaseOverviewRegular14GrayStyle"));
                content.Children.Add(header);

                root.Children.Add(content);
                return root;
            });
        }

        private object FindStaticResource(string key)
        {
            // A match in the page's own dictionary takes precedence, and a null page dictionary is
            // skipped.
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            // Keys not found on the page are read from the application-wide dictionary.
            return Application.Current.Resources[key];
        }

        private static string Translate(string key)
        {
            // The markup extension is called directly with a null service provider, and its result
            // is cast to string.
            return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
        }
    }
}
