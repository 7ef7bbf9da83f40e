/*
 * Builds, in code, the view for one folder-or-document row of the selector list, for use as a list
 * item whose binding context is that item. The resources it needs are looked up through
 * FindResource. The row is a two-row grid: a thin separator line, then an icon column beside the
 * name and document count. The icon, the colours and the count's visibility come from bindings and
 * converters. A tap passes the bound item to the page's SelectedItemCommand.
 */
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;

namespace TelroVo.Legal.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FolderAndDocumentSelectorPage : WKContentPageBase
    {

        /// <summary>
        /// Checks the page's own resources first, so a page-level entry overrides one with the same
        /// key in the application resources. Returns null when neither has the key. Callers cast
        /// the result, so a missing entry leaves a null converter or style, while an entry of the
        /// wrong type throws InvalidCastException.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }

        private Grid CreateFolderAndDocumentItem()
        {
            var separator = new BoxView();
            Grid.SetRow(separator, 0);
            // The separator is hidden for the first item by negating IsFirstItem, so no line
            // appears above the top row.
            separator.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("IsFirstItem", converter: (IValueConverter)FindResource("BooleanNegationConverter")));
            separator.Style = (Style)FindResource("HorizontalSeparatorStyle");

            var iconLabel = new Label
            {
                Padding = new Thickness(4, 0, 0, 0),
                FontSize = 16,
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            Grid.SetColumn(iconLabel, 0);
            // The "." bindings hand each converter the whole item rather than one property, so one
            // object decides the icon font, glyph and colour.
            iconLabel.SetBinding(Label.FontFamilyProperty,
                new Binding(".", converter: (IValueConverter)FindResource("FolderAndDocumentToIconFontFamily")));
            iconLabel.SetBinding(Label.TextProperty,
                new Binding(".", converter: (IValueConverter)FindResource("FolderAndDocumentToIcon")));
            iconLabel.SetBinding(Label.TextColorProperty,
                new Binding(".", converter: (IValueConverter)FindResource("FolderAndDocumentToIconColor")));

            var nameLabel = new Label
            {
                Style = (Style)FindResource("WkBaseLabelRegular14BlackStyle")
            };
            nameLabel.SetBinding(Label.TextProperty, new Binding("Name"));
            nameLabel.SetBinding(Label.TextColorProperty,
                new Binding(".", converter: (IValueConverter)FindResource("FolderAndDocumentToTitleColor")));

            var countLabel = new Label();
            // This is bound against pathSelectorPage's BindingContext rather than the item, so the
            // count is hidden whenever that context's OnlyFolders is true.
            countLabel.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("BindingContext.OnlyFolders",
                    converter: (IValueConverter)FindResource("BooleanNegationConverter"),
                    source: pathSelectorPage));
            countLabel.Style = (Style)FindResource("WkBaseLabelRegular14BlackStyle");
            // The format puts a leading space before the parentheses, so a value of 3 renders as "
            // (3)" directly after the name.
            countLabel.SetBinding(Label.TextProperty, new Binding("NrOfDocuments", stringFormat: " ({0})"));
            countLabel.SetBinding(Label.TextColorProperty,
                new Binding(".", converter: (IValueConverter)FindResource("FolderAndDocumentToCountingColor")));

            var titleStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0
            };
            Grid.SetColumn(titleStack, 1);
            titleStack.Children.Add(nameLabel);
            titleStack.Children.Add(countLabel);

            // The "Auto,*" columns size the icon column to its content and give the rest of the
            // width to the name and count.
            var contentGrid = new Grid
            {
                Padding = new Thickness(0, 24, 0, 24),
                ColumnDefinitions = (ColumnDefinitionCollection)new ColumnDefinitionCollectionTypeConverter().ConvertFromInvariantString("Auto,*"),
                ColumnSpacing = 12
            };
            Grid.SetRow(contentGrid, 1);
            contentGrid.Children.Add(iconLabel);
            contentGrid.Children.Add(titleStack);

            // The "1, Auto" rows make the first row one unit tall for the separator and size the
            // second row to the content grid.
            var itemGrid = new Grid
            {
                Padding = new Thickness(0),
                ColumnSpacing = 0,
                RowDefinitions = (RowDefinitionCollection)new RowDefinitionCollectionTypeConverter().ConvertFromInvariantString("1, Auto"),
                RowSpacing = 0
            };
            // The command comes from pathSelectorPage's BindingContext, while the parameter is the
            // row's own item, so one command serves every row.
            itemGrid.SetBinding(TouchEffect.CommandProperty,
                new Binding("BindingContext.SelectedItemCommand", source: pathSelectorPage));
            itemGrid.SetBinding(TouchEffect.CommandParameterProperty, new Binding("."));
            itemGrid.Children.Add(separator);
            itemGrid.Children.Add(contentGrid);

            return itemGrid;
        }
    }
}
