/*
 * Builds a translated "search in all cases" item for the case page, shown only while the bound
 * context's ShowSearchBar is false and wired to its OpenSearchCommand.
 */
using TelroVo.Core.Mobile.Abstractions.Extensions;
using TelroVo.Legal.Mobile.Controls;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Views
{
  public partial class CasePage
  {
    private SearchAnywhereItem CreateSearchAnywhereItem()
    {
      var searchAnywhereItem = new SearchAnywhereItem
      {
        Title = "General.Search.SearchInAllCases".Translate(),
        Subtitle = "General.Search.Didntyoufindthecasesyouarelookingfor".Translate()
      };

      // Binding to the page with a BindingContext path follows later context changes; if the
      // converter isn't found, the value binds without negation.
      searchAnywhereItem.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.ShowSearchBar", converter: FindConverter("BooleanNegationConverter"), source: this));
      searchAnywhereItem.SetBinding(SearchAnywhereItem.OpenGlobalSearchCommandProperty, new Binding("BindingContext.OpenSearchCommand", source: this));

      return searchAnywhereItem;
    }

    /// <summary>
    /// Page resources win over application resources; returns null when the key is absent or the
    /// value isn't a converter.
    /// </summary>
    private IValueConverter FindConverter(string key)
    {
      if (Resources != null && Resources.TryGetValue(key, out var value))
        return value as IValueConverter;

      var applicationResources = Application.Current?.Resources;
      return applicationResources != null && applicationResources.TryGetValue(key, out value) ? value as IValueConverter : null;
    }
  }
}
