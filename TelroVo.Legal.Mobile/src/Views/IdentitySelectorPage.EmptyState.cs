/*
 * Builds the page's empty-search-results view as a DataTemplate. Each time the template creates
 * content, it builds a centered vertical stack of three labels: a large symbol glyph, a translated
 * "no results" heading and a translated hint. Styles and colors are read from
 * Application.Current.Resources at that moment, so those keys must already be loaded.
 */
using TelroVo.Core.Mobile.Abstractions.Extensions;
using TelroVo.Legal.Mobile.Views.Base;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class IdentitySelectorPage : BaseSearchPage
    {
        protected DataTemplate LoadDataTemplate()
        {
            // The factory lambda runs each time content is created, so each use gets its own label
            // instances rather than sharing views that can have only one parent.
            return new DataTemplate(() =>
            {
                var noDataLayout = new StackLayout
                {
                    Margin = new Thickness(16),
                    HorizontalOptions = LayoutOptions.Center
                };

                #region First element - Glyph

                // The text is a single private-use code point, so it shows as a symbol only
                // through the font set by the referenced style.
                var glyphLabel = new Label
                {
                    FontSize = 70,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Style = (Style)Application.Current.Resources["WkSymbolLabelStyle"],
                    Text = "\uEB88",
                    TextColor = (Color)Application.Current.Resources["WkGray4"]
                };

                // Children are stacked in insertion order, so the glyph sits above the heading and
                // the heading sits above the description.
                noDataLayout.Children.Add(glyphLabel);

                #endregion

                #region Second element - Text

                // Translate runs inside the factory, so the text follows the language in effect
                // when the content is created, not when LoadDataTemplate was called.
                var noResultsTextLabel = new Label
                {
                    FontFamily = "FI-Medium",
                    FontSize = 20,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Text = "General.Search.NoResultsFound".Translate(),
                    TextColor = (Color)Application.Current.Resources["WkDarkGray"]
                };

                noDataLayout.Children.Add(noResultsTextLabel);

                #endregion

                #region Third element - Description

                var additionalInfoDescriptionLabel = new Label
                {
                    FontFamily = "FI-Regular",
                    FontSize = 14,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Text = "General.Search.TryAdjustingSearch".Translate(),
                    TextColor = (Color)Application.Current.Resources["WkBlack"]
                };

                noDataLayout.Children.Add(additionalInfoDescriptionLabel);

                #endregion

                return noDataLayout;
            });
        }
    }
}
