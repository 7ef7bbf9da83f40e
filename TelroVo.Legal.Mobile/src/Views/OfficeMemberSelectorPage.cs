/*
 * Gives this search page a no-results view, registered through the generic template loader for its
 * selector view model: a centred stack of a large symbol glyph, a translated heading and a
 * translated hint to adjust the search.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using TelroVo.Legal.Mobile.ViewModels;
using TelroVo.Legal.Mobile.Views.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class OfficeMemberSelectorPage : BaseSearchPage
    {
        public OfficeMemberSelectorPage()
        {
            // The view model passed to the factory does not change the layout; every value comes
            // from fixed numbers, application resources or translation keys.
            this.LoadDataTemplate<OfficeMemberSelectorViewModel>(viewModel =>
            {
                // Thickness(16, 16) puts 16 units on left and right and 16 on top and bottom;
                // Center keeps the stack no wider than its widest label.
                return new StackLayout
                {
                    Margin = new Thickness(16, 16),
                    HorizontalOptions = LayoutOptions.Center,
                    Children =
                    {
                        new Label
                        {
                            // The code point renders through the font set by WkSymbolLabelStyle;
                            // each resource key must exist with the cast type, or building the
                            // view throws.
                            FontSize = 70,
                            HorizontalTextAlignment = TextAlignment.Center,
                            Style = (Style)Application.Current.Resources["WkSymbolLabelStyle"],
                            Text = "\uEB88",
                            TextColor = (Color)Application.Current.Resources["WkGray4"],
                        },
                        new Label
                        {
                            FontFamily = "FI-Medium",
                            FontSize = 20,
                            HorizontalTextAlignment = TextAlignment.Center,
                            Text = (string)new TranslateExtension { Text = "General.Search.NoResultsFound" }.ProvideValue(null),
                            TextColor = (Color)Application.Current.Resources["WkDarkGray"],
                        },
                        new Label
                        {
                            FontFamily = "FI-Regular",
                            FontSize = 14,
                            HorizontalTextAlignment = TextAlignment.Center,
                            Text = (string)new TranslateExtension { Text = "General.Search.TryAdjustingSearch" }.ProvideValue(null),
                            TextColor = (Color)Application.Current.Resources["WkBlack"],
                        }
                    },
                };
            });
        }
    }
}
