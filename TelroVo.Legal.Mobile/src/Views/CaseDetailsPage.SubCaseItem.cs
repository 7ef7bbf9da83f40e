/*
 * Builds, in code, the visual template for one sub-case row on the case details page, and looks up
 * its styles, colours and converters by key. LoadDataTemplate lays out a separator, a symbol icon,
 * a column of text labels and a menu button, and binds each one to the row's item. Tapping the
 * text or the button runs a command on the page's view model, with the item passed as the
 * parameter. FindResource checks the page's own resources first and then the application's
 * resources.
 */
using Syncfusion.XForms.Buttons;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class CaseDetailsPage : WKContentPageBase
    {
        /// <summary>
        /// The grid has three columns: 50-wide edges around a star-sized middle. The separator
        /// fills row 0, and the icon, text stack and menu button sit in row 1.
        /// </summary>
        private Grid LoadDataTemplate() 
        {
            var container = new Grid
            {
                Padding = new Thickness(8, 12, 8, 12),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(50) },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = new GridLength(50) },
                },
                ColumnSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                },
                RowSpacing = 0,
            };
            
            var button = new SfButton();
            
            // The top margin of -12 cancels the container's top padding of 12, so the line sits at
            // the row's top edge. It is shown only when IsFirstItem is false, through the negation
            // converter.
            var separator = new BoxView
            {
                Margin = new Thickness(8, -12, 8, 12),
                Style = this.FindResource<Style>("HorizontalSeparatorStyle") as Style,
            };
            separator.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsFirstItem", mode: BindingMode.OneWay, converter: this.FindResource<IValueConverter>("BooleanNegationConverter")));
            // This Add overload takes left, right, top and bottom, so the separator spans columns
            // 0 to 3 in row 0.
            container.Children.Add(separator, 0, 3, 0, 1);
            
            // The icon goes in column 0, row 1, pinned to the top so it lines up with the first
            // line of text.
            container.Children.Add(
                new Label
                {
                    FontSize = 18,
                    Style = this.FindResource<Style>("WkSymbolLabelStyle") as Style,
                    Text = "\uebbc",
                    HorizontalOptions = LayoutOptions.Center,
                    TextColor = this.FindResource<Color>("AccentColor"),
                    VerticalOptions = LayoutOptions.Start,
                },
                0, 1
            );
            
            // Each of the four labels is hidden when its bound string is null or empty, so the
            // stack collapses around missing fields instead of leaving gaps.
            var titleLabel = new Label
            {
                Style = this.FindResource<Style>("WkItemCaseRegular12GrayStyle") as Style,
            };
            titleLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Title", mode: BindingMode.OneWay, converter: this.FindResource<Xamarin.CommunityToolkit.Converters.IsNotNullOrEmptyConverter>("IsNotNullOrEmptyConverter")));
            titleLabel.SetBinding(Label.TextProperty, new Binding("Title", mode: BindingMode.OneWay));
            
            var nameLabel = new Label
            {
                Margin = new Thickness(0, 2, 0, 2),
                Style = this.FindResource<Style>("WkItemCaseRegular14BlackStyle") as Style,
            };
            nameLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Name", mode: BindingMode.OneWay, converter: this.FindResource<Xamarin.CommunityToolkit.Converters.IsNotNullOrEmptyConverter>("IsNotNullOrEmptyConverter")));
            nameLabel.SetBinding(Label.TextProperty, new Binding("Name", mode: BindingMode.OneWay));
            
            var descriptionLabel = new Label
            {
                Style = this.FindResource<Style>("WkItemCaseRegular12GrayStyle") as Style,
            };
            descriptionLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Description", mode: BindingMode.OneWay, converter: this.FindResource<Xamarin.CommunityToolkit.Converters.IsNotNullOrEmptyConverter>("IsNotNullOrEmptyConverter")));
            descriptionLabel.SetBinding(Label.TextProperty, new Binding("Description", mode: BindingMode.OneWay));
            
            var typeLabel = new Label
            {
                Style = this.FindResource<Style>("WkItemCaseRegular12BlackStyle") as Style,
            };
            typeLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Type", mode: BindingMode.OneWay, converter: this.FindResource<Xamarin.CommunityToolkit.Converters.IsNotNullOrEmptyConverter>("IsNotNullOrEmptyConverter")));
            typeLabel.SetBinding(Label.TextProperty, new Binding("Type", mode: BindingMode.OneWay));
            
            // The -3 top margin pulls the text up slightly against the icon's top alignment.
            var containerTextGrid = new StackLayout
            {
                Margin = new Thickness(0, -3, 0, 0),
                Spacing = 0,
                Children = 
                {
                    titleLabel,
                    nameLabel,
                    descriptionLabel,
                    typeLabel,
                }
            };
            // The command binding uses the element named PageRoot as its source, so it resolves
            // GotoOverviewCommand on the page's view model instead of on the row item. The "."
            // parameter binding passes the row item itself to that command.
            containerTextGrid.SetBinding(TouchEffect.CommandProperty, new Binding("BindingContext.GotoOverviewCommand", mode: BindingMode.OneWay) { Source = this.FindByName("PageRoot") });
            containerTextGrid.SetBinding(TouchEffect.CommandParameterProperty, new Binding(".", mode: BindingMode.OneWay));
            container.Children.Add(containerTextGrid, 1, 1);
            
            // The button's tap runs OpenMenuCommand the same way as the text: the command comes
            // from PageRoot's binding context and the row item is the parameter.
            button.StyleId = "SfButton";
            button.AutomationId = "CaseDetailsPage_SubCaseItem_3DotsButton";
            button.SetBinding(SfButton.CommandProperty, new Binding("BindingContext.OpenMenuCommand", mode: BindingMode.OneWay) { Source = this.FindByName("PageRoot") });
            button.SetBinding(SfButton.CommandParameterProperty, new Binding(".", mode: BindingMode.OneWay));
            button.Style = this.FindResource<Style>("SfButtonCaseStyle") as Style;
            button.Text = "\ue415";
            button.TextColor = this.FindResource<Color>("AccentColor");
            container.Children.Add(button, 2, 1);
            
            return container;
        }

        /// <summary>
        /// A key found in the page's Resources overrides the application-level entry. The cast
        /// throws if the stored value is not a T, and for value types such as Color the boxed value
        /// must be exactly that type.
        /// </summary>
        private T FindResource<T>(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (T)value;
            // The ResourceDictionary indexer throws KeyNotFoundException when the key is in
            // neither dictionary.
            return (T)Application.Current.Resources[key];
        }
    }
}
