/*
 * Builds the DataTemplates shown when the global search page has no case or identity results. Each
 * empty-state template produces a padded StackLayout holding one translated, styled label, and
 * both spacer factories reuse one shared spacer builder.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using TelroVo.Core.Mobile.Abstractions.Views;

namespace TelroVo.Legal.Mobile.Views;

public partial class GlobalSearchPage : WKContentPageBase
{
    private const string EmptyStateStyleKey = "WkItemCaseOverviewRegular14Gray2Style";

    private static DataTemplate CreateCasesEmptyStateTemplate()
    {
        return CreateEmptyStateTemplate("GlobalSearch.CasesEmptyState");
    }

    private static DataTemplate CreateCasesSpacerTemplate()
    {
        return CreateSpacerTemplate();
    }

    private static DataTemplate CreateIdentitiesEmptyStateTemplate()
    {
        return CreateEmptyStateTemplate("GlobalSearch.IdentitiesEmptyState");
    }

    private static DataTemplate CreateIdentitiesSpacerTemplate()
    {
        return CreateSpacerTemplate();
    }

    private static DataTemplate CreateEmptyStateTemplate(string translationKey)
    {
        // The lambda runs on every instantiation, so each use gets its own label and layout.
        return new DataTemplate(() =>
        {
            // Text is translated once here by calling the extension directly with a null service
            // provider.
            var label = new Label
            {
                Text = (string)((IMarkupExtension)new TranslateExtension { Text = translationKey }).ProvideValue(null)
            };
            // A dynamic resource lets the style follow later changes to that resource key.
            label.SetDynamicResource(VisualElement.StyleProperty, EmptyStateStyleKey);

            var layout = new StackLayout
            {
                Padding = new Thickness(16d, 16d, 16d, 0d)
            };
            layout.Children.Add(label);
            return layout;
        });
    }

}
