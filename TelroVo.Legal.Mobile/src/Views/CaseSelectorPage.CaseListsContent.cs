/*
 * Builds the case list area of the page as a one-row grid holding two list views that share a
 * cell. Both bind to the page's view model. Which list shows depends on SearchText, through
 * converters keyed IsNullOrEmptyConverter and IsNotNullOrEmptyConverter. GetStaticResource looks
 * up those converters at build time.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Legal.Mobile.Controls;
using TelroVo.Legal.Mobile.ViewModels;
using TelroVo.Legal.Mobile.Views.Base;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class CaseSelectorPage : BaseSearchPage
    {
        private View CreateCaseListsContent()
        {
            var grid = new Grid();
            // Binding to the page's own BindingContext makes the relative paths below resolve
            // against the page's view model, and follows it when it changes.
            grid.SetBinding(BindableObject.BindingContextProperty, new Binding(nameof(BindingContext), source: this));
            // Neither list sets a row, so both sit in this single row and overlap; only their
            // visibility keeps one from covering the other.
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var recentCasesList = new WKSfListView
            {
                Padding = new Thickness(16, 0, 16, 0),
            };
            recentCasesList.SetDynamicResource(WKSfListView.CustomStyleProperty, "CaseSelectorItemStyle");
            // Both lists share IsSkeletonVisible, so they show their busy state together.
            recentCasesList.SetBinding(WKSfListView.IsBusyProperty, new Binding("IsSkeletonVisible"));
            recentCasesList.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("SearchText", converter: (IValueConverter)GetStaticResource("IsNullOrEmptyConverter")));
            recentCasesList.SetBinding(WKSfListView.ItemsSourceProperty, new Binding("RecentCases"));
            recentCasesList.SetValue(WKSfListView.HeaderTemplateProperty, CreateSpacerTemplate());
            recentCasesList.SetValue(WKSfListView.FooterTemplateProperty, CreateSpacerTemplate());
            grid.Children.Add(recentCasesList);

            var casesList = new WKSfListView
            {
                Padding = new Thickness(16, 0, 16, 0),
            };
            casesList.SetDynamicResource(WKSfListView.CustomStyleProperty, "CaseSelectorItemStyle");
            casesList.SetBinding(WKSfListView.IsBusyProperty, new Binding("IsSkeletonVisible"));
            casesList.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("SearchText", converter: (IValueConverter)GetStaticResource("IsNotNullOrEmptyConverter")));
            casesList.SetBinding(WKSfListView.ItemsSourceProperty, new Binding("Cases"));
            // Incremental loading is wired only on the search list: when the remaining items fall
            // to the bound threshold, LoadMoreCasesCommand runs.
            casesList.SetBinding(WKSfListView.RemainingItemsThresholdProperty, new Binding("RemainingItemsCasesThreshold"));
            casesList.SetBinding(WKSfListView.RemainingItemsThresholdReachedCommandProperty, new Binding("LoadMoreCasesCommand"));
            casesList.SetValue(WKSfListView.HeaderTemplateProperty, CreateSpacerTemplate());
            // Only the search list gets a no-results view; an empty recent list shows just its
            // spacers.
            casesList.SetValue(WKSfListView.EmptyViewTemplateProperty, CreateNoResultsTemplate());
            casesList.SetValue(WKSfListView.FooterTemplateProperty, CreateSpacerTemplate());
            grid.Children.Add(casesList);

            return grid;
        }

        /// <summary>
        /// Checks the page's resources first, then falls back to the application's, whose indexer
        /// throws if the key exists in neither.
        /// </summary>
        private object GetStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            return Application.Current.Resources[key];
        }
    }
}
