/*
 * Builds the row template for the sub-case list on this platform's case details page. Each row is
 * a three-column grid with a separator, an accent-coloured symbol, a stack of text lines and a
 * button. Styles, colours and converters are all looked up by key in the application resources.
 * The body and the button bind their commands through the element named "PageRoot", so those
 * commands live on the page's view model, and each passes its own row item as the parameter.
 */
using Syncfusion.XForms.Buttons;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.ES.Views
{
    public partial class CaseDetailsPage : TelroVo.Legal.Mobile.Views.CaseDetailsPage
    {
        /// <summary>
        /// The factory lambda runs once for each row the list creates, so every row gets its own
        /// controls and bindings rather than sharing one set.
        /// </summary>
        private DataTemplate LoadSubCaseItemTemplate()
        {
            return new DataTemplate(() =>
            {
                // Columns are 50, star and 50 wide. Only rows 0 and 1 receive children, so the
                // empty auto-sized row 2 adds no height because row spacing is 0.
                Grid rowGrid = new Grid()
                {
                    Padding = new Thickness(4, 12, 8, 12),
                    ColumnDefinitions = new ColumnDefinitionCollection { new ColumnDefinition { Width = 50 }, new ColumnDefinition { Width = GridLength.Star }, new ColumnDefinition { Width = 50 } },
                    ColumnSpacing = 0,
                    RowDefinitions = new RowDefinitionCollection {  new RowDefinition { Height = GridLength.Auto }, new RowDefinition { Height = GridLength.Auto },new RowDefinition { Height = GridLength.Auto } },
                    RowSpacing = 0
                };

                // The top margin of -12 cancels the grid's 12 of top padding so the line sits on
                // the row's upper edge, and the bottom margin of 12 restores the gap before the
                // content.
                BoxView separator = new BoxView
                {
                    Style = (Style)Application.Current.Resources["HorizontalSeparatorStyle"],
                    Margin = new Thickness(8, -12, 8, 12)
                };
                Grid.SetRow(separator, 0);
                Grid.SetColumn(separator, 0);
                Grid.SetColumnSpan(separator, 3);
                // IsFirstItem is negated, so the first row shows no separator and every later row
                // shows one above itself, leaving lines only between rows.
                separator.SetBinding(VisualElement.IsVisibleProperty, new Binding(
                    "IsFirstItem",
                    converter: (IValueConverter)Application.Current.Resources["BooleanNegationConverter"]));
                rowGrid.Children.Add(separator);

                Label symbolLabel = new Label
                {
                    FontSize = 18,
                    HorizontalOptions = LayoutOptions.Center,
                    Style = Application.Current.Resources["WkSymbolLabelStyle"] as Style,
                    Text = "\uEBBC",
                    TextColor = (Color)Application.Current.Resources["AccentColor"],
                    VerticalOptions = LayoutOptions.Start
                };
                Grid.SetRow(symbolLabel, 1);
                Grid.SetColumn(symbolLabel, 0);
                rowGrid.Children.Add(symbolLabel);

                #region body
                // The -3 top margin lifts the text slightly, aligning its first line with the
                // top-aligned symbol beside it.
                StackLayout bodyLayout = new StackLayout
                {
                    Margin = new Thickness(0, -3, 0, 0),
                    Spacing = 0
                };
                Grid.SetRow(bodyLayout, 1);
                Grid.SetColumn(bodyLayout, 1);
                // Inside the template the binding context is the row item, not the page. The
                // command is therefore reached through PageRoot's BindingContext, and the "."
                // binding passes the item itself.
                bodyLayout.SetBinding(TouchEffect.CommandProperty, new Binding("BindingContext.GotoOverviewCommand", source: FindByName("PageRoot")));
                bodyLayout.SetBinding(TouchEffect.CommandParameterProperty, new Binding("."));

                Label titleLabel = new Label()
                {
                    Style = Application.Current.Resources["WkItemCaseRegular12GrayStyle"] as Style
                };
                // Each label is hidden when its value is null or empty, and the stack uses zero
                // spacing. A missing title, name or court name therefore collapses its line
                // completely.
                titleLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding(
                    "Title",
                    converter: (IValueConverter)Application.Current.Resources["IsNotNullOrEmptyConverter"]));
                titleLabel.SetBinding(Label.TextProperty, new Binding("Title"));
                bodyLayout.Children.Add(titleLabel);

                Label nameLabel = new Label()
                {
                    Margin = new Thickness(0, 2, 0, 2),
                    Style = Application.Current.Resources["WkItemCaseRegular14BlackStyle"] as Style
                };
                nameLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding(
                    "Name",
                    converter: (IValueConverter)Application.Current.Resources["IsNotNullOrEmptyConverter"]));
                nameLabel.SetBinding(Label.TextProperty, new Binding("Name"));
                bodyLayout.Children.Add(nameLabel);

                Label courtNameLabel = new Label()
                {
                    Style = Application.Current.Resources["WkItemCaseRegular12GrayStyle"] as Style
                };
                courtNameLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding(
                    "CourtName",
                    converter: (IValueConverter)Application.Current.Resources["IsNotNullOrEmptyConverter"]));
                courtNameLabel.SetBinding(Label.TextProperty, new Binding("CourtName"));
                bodyLayout.Children.Add(courtNameLabel);

                rowGrid.Children.Add(bodyLayout);

                #endregion body

                #region 3dots
                // This button follows the same pattern as the body: it gets OpenMenuCommand from
                // the page and receives the row item. Its AutomationId gives UI automation a fixed
                // handle for the button.
                SfButton menuButton = new SfButton
                {
                    StyleId = "SfButton",
                    AutomationId = "CaseDetailsPage_SubCaseItem_3DotsButton",
                    Style = Application.Current.Resources["SfButtonCaseStyle"] as Style,
                    Text = "\uE415",
                    TextColor = (Color)Application.Current.Resources["AccentColor"]
                };
                Grid.SetRow(menuButton, 1);
                Grid.SetColumn(menuButton, 2);
                menuButton.SetBinding(SfButton.CommandProperty, new Binding("BindingContext.OpenMenuCommand", source: FindByName("PageRoot")));
                menuButton.SetBinding(SfButton.CommandParameterProperty, new Binding("."));
                rowGrid.Children.Add(menuButton);

                #endregion 3dots

                // The grid returned here becomes the visual content of a single row.
                return rowGrid;

            });
        }
    }
}
