/*
 * Builds four shared templates for the search page. Two build a padded label whose text comes from
 * a translation key and whose style comes from a resource key. The other two build empty spacers
 * 18 units high.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class GlobalSearchPage : WKContentPageBase
    {
        /// <summary>
        /// This is a resource key, not a style object, and both empty-state labels use it.
        /// </summary>
        private const string EmptyStateLabelStyleKey = "WkItemCaseOverviewRegular14Gray2Style";


        private static readonly DataTemplate DocumentsEmptyStateTemplate = new DataTemplate(() =>
        {
            // The text is translated each time the factory builds a new view.
            var label = new Label
            {
                Text = (string)((IMarkupExtension)new TranslateExtension { Text = "GlobalSearch.DocumentsEmptyState" }).ProvideValue(null)
            };
            // The style is bound dynamically by key, so the label follows later changes to that
            // resource.
            label.SetDynamicResource(VisualElement.StyleProperty, EmptyStateLabelStyleKey);

            // Padding is 16 on the left, top and right and 0 at the bottom.
            var layout = new StackLayout { Padding = new Thickness(16d, 16d, 16d, 0d) };
            layout.Children.Add(label);
            return layout;
        });

        private static readonly DataTemplate DocumentsSpacerTemplate = new DataTemplate(() =>
            new StackLayout { HeightRequest = 18d });

        /// <summary>
        /// This has the same layout as the documents template; only the translation key differs.
        /// </summary>
        private static readonly DataTemplate CalendarlinesEmptyStateTemplate = new DataTemplate(() =>
        {
            var label = new Label
            {
                Text = (string)((IMarkupExtension)new TranslateExtension { Text = "GlobalSearch.CalendarlinesEmptyState" }).ProvideValue(null)
            };
            label.SetDynamicResource(VisualElement.StyleProperty, EmptyStateLabelStyleKey);

            var layout = new StackLayout { Padding = new Thickness(16d, 16d, 16d, 0d) };
            layout.Children.Add(label);
            return layout;
        });

        private static readonly DataTemplate CalendarlinesSpacerTemplate = new DataTemplate(() =>
            new StackLayout { HeightRequest = 18d });
    }
}
