/*
 * Builds, in code, the header template for the recent open cases list: a grid holding a
 * 1-unit-high spacer and a header whose visibility and count label bind to PageRoot's binding
 * context. Styles and the converter come from FindResource, which checks page resources before
 * application resources.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.Controls;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Views;
public partial class CasePage : WKContentPageBase
{
    private DataTemplate CreateRecentCasesHeaderTemplate()
    {
        // The factory runs once for each header instance, so every header gets its own grid,
        // bindings and translated label.
        return new DataTemplate(() =>
        {
            var grid = new Grid();

            var spacer = new StackLayout();
            spacer.SetValue(VisualElement.HeightRequestProperty, 1d);
            grid.Children.Add(spacer);

            var header = new CollectionViewHeader();
            header.SetValue(Xamarin.Forms.Layout.PaddingProperty, new Thickness(16d, 0d, 16d, 0d));
            // The source is PageRoot, so the path reads the page's view model rather than the
            // template's own context. The header is hidden while IsFirstStart is true.
            header.SetBinding(
                VisualElement.IsVisibleProperty,
                new Binding(
                    "BindingContext.IsFirstStart",
                    converter: (IValueConverter)FindResource("BooleanNegationConverter"),
                    source: PageRoot));
            header.SetValue(CollectionViewHeader.IsVisibleButtonFilterProperty, false);
            // The text is translated once, when the header is built, and is not bound.
            header.LabelFirst = (string)new TranslateExtension { Text = "Case.RecentOpenCases" }.ProvideValue(null);
            header.SetValue(CollectionViewHeader.LabelFirstStyleProperty, FindResource("WkItemCaseOverviewMedium16BlackStyle"));
            // A count of 12 is shown as "(12)".
            header.SetBinding(
                CollectionViewHeader.LabelSecondProperty,
                new Binding(
                    "BindingContext.CasesTotalCount",
                    stringFormat: "({0})",
                    source: PageRoot));
            header.SetValue(CollectionViewHeader.LabelSecondStyleProperty, FindResource("WkItemCaseOverviewRegular14GrayWithMarginStyle"));
            grid.Children.Add(header);

            return grid;
        });
    }

    /// <summary>
    /// Page resources win; a key found in neither dictionary makes the application indexer throw.
    /// </summary>
    private object FindResource(string key)
    {
        if (Resources != null && Resources.TryGetValue(key, out var value))
        {
            return value;
        }

        return Application.Current.Resources[key];
    }
}
