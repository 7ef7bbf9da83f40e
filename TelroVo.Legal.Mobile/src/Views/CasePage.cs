/*
 * Builds in code the view for one case in the page's list: a grid with a separator, an icon, a
 * column of text labels and a menu button, each bound to the case object that becomes its binding
 * context. Tap and menu commands are bound through the owning page's BindingContext rather than
 * the item's, so one view model handles every row and receives the tapped case as the parameter.
 * Styles, colors and converters come from FindResource, which checks the page's resources before
 * the application's.
 */
using System;
using Syncfusion.XForms.Buttons;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Models;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views;

public partial class CasePage : WKContentPageBase
{
    private sealed partial class CaseItemTemplate
    {
        /// <summary>
        /// Owning page, used both as the binding source for commands and as the first place
        /// resources are looked up.
        /// </summary>
        private readonly CasePage _pageRoot;

        public CaseItemTemplate(CasePage pageRoot)
        {
            _pageRoot = pageRoot;
        }

        internal object LoadDataTemplate()
        {
            var grid = new Grid
            {
                Padding = new Thickness(4, 12, 8, 12),
                ColumnSpacing = 0,
                RowSpacing = 0,
            };
            // Fixed 50-unit outer columns for the icon and the menu button, with the text taking
            // the rest; for example, a 360-wide grid minus 12 of horizontal padding leaves 248 for
            // the star column.
            grid.ColumnDefinitions = new ColumnDefinitionCollection
            {
                new ColumnDefinition { Width = new GridLength(50) },
                new ColumnDefinition { Width = GridLength.Star },
                new ColumnDefinition { Width = new GridLength(50) },
            };
            grid.RowDefinitions = new RowDefinitionCollection
            {
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto },
            };

            // The button is created early so it can be registered by name in a scope attached to
            // the grid, making it findable by that name from the grid; StyleId takes the same name
            // only if nothing set one.
            var menuButton = new SfButton();
            var nameScope = new NameScope();
            NameScope.SetNameScope(grid, nameScope);
            ((INameScope)nameScope).RegisterName("SfButton", menuButton);
            if (menuButton.StyleId == null)
            {
                menuButton.StyleId = "SfButton";
            }

            // Separator above every item but the first
            var separator = new BoxView();
            Grid.SetRow(separator, 0);
            Grid.SetColumn(separator, 0);
            Grid.SetColumnSpan(separator, 3);
            // The -12 top margin pulls the line up into the grid's 12-unit top padding, and the
            // +12 bottom margin restores the gap before the content row.
            separator.Margin = new Thickness(8, -12, 8, 12);
            // The negation converter shows the line only when IsFirstItem is false.
            separator.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("IsFirstItem", converter: (IValueConverter)FindResource("BooleanNegationConverter")));
            separator.Style = (Style)FindResource("HorizontalSeparatorStyle");
            grid.Children.Add(separator);

            var iconLabel = new Label();
            Grid.SetRow(iconLabel, 1);
            Grid.SetColumn(iconLabel, 0);
            iconLabel.FontSize = 18;
            iconLabel.HorizontalOptions = LayoutOptions.Center;
            iconLabel.Style = (Style)FindResource("WkSymbolLabelStyle");
            // Binding to "." hands the whole case to the converter, so the icon can depend on any
            // of its properties.
            iconLabel.SetBinding(Label.TextProperty,
                new Binding(".", converter: (IValueConverter)FindResource("CaseToIconConverter")));
            iconLabel.TextColor = (Color)FindResource("AccentColor");
            iconLabel.VerticalOptions = LayoutOptions.Start;
            grid.Children.Add(iconLabel);

            var content = new StackLayout();
            Grid.SetRow(content, 1);
            Grid.SetColumn(content, 1);
            content.Margin = new Thickness(0, -3, 0, 0);
            // The source is the page because the item's own context is the case, which has no such
            // command; tapping the text column passes the case to GotoOverviewCommand.
            content.SetBinding(TouchEffect.CommandProperty,
                new Binding("BindingContext.GotoOverviewCommand", source: _pageRoot));
            content.SetBinding(TouchEffect.CommandParameterProperty, new Binding("."));
            content.Spacing = 0;

            var titleRow = new StackLayout { Orientation = StackOrientation.Horizontal };

            var titleLabel = new Label();
            // Each text label hides itself when its value is null or empty, and with Spacing 0 the
            // column then closes up around it.
            titleLabel.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("Title", converter: (IValueConverter)FindResource("IsNotNullOrEmptyConverter")));
            titleLabel.Style = (Style)FindResource("WkItemCaseRegular12GrayStyle");
            titleLabel.SetBinding(Label.TextProperty, new Binding("Title"));
            titleRow.Children.Add(titleLabel);

            var courtLabel = new Label();
            courtLabel.FontSize = 16;
            // Visibility binds the boolean directly, with no converter; this label has no Text
            // binding, only a style.
            courtLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsCourtCase"));
            courtLabel.Style = (Style)FindResource("CaseCourtIconStyle");
            titleRow.Children.Add(courtLabel);

            content.Children.Add(titleRow);

            var nameLabel = new Label();
            nameLabel.Margin = new Thickness(0, 2, 0, 2);
            nameLabel.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("Name", converter: (IValueConverter)FindResource("IsNotNullOrEmptyConverter")));
            nameLabel.Style = (Style)FindResource("WkItemCaseRegular14BlackStyle");
            nameLabel.SetBinding(Label.TextProperty, new Binding("Name"));
            content.Children.Add(nameLabel);

            var descriptionLabel = new Label();
            descriptionLabel.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("Description", converter: (IValueConverter)FindResource("IsNotNullOrEmptyConverter")));
            descriptionLabel.Style = (Style)FindResource("WkItemCaseRegular12GrayStyle");
            descriptionLabel.SetBinding(Label.TextProperty, new Binding("Description"));
            content.Children.Add(descriptionLabel);

            var typeLabel = new Label();
            typeLabel.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("Type", converter: (IValueConverter)FindResource("IsNotNullOrEmptyConverter")));
            typeLabel.Style = (Style)FindResource("WkItemCaseRegular12BlackStyle");
            typeLabel.SetBinding(Label.TextProperty, new Binding("Type"));
            content.Children.Add(typeLabel);

            grid.Children.Add(content);

            // Sits in the same row as the icon and text, in the right-hand fixed column.
            Grid.SetRow(menuButton, 1);
            Grid.SetColumn(menuButton, 2);
            menuButton.AutomationId = "CasePage_CaseItem_3DotsButton";
            // Same pattern as the tap command: the page's OpenMenuCommand receives the case as its
            // parameter.
            menuButton.SetBinding(SfButton.CommandProperty,
                new Binding("BindingContext.OpenMenuCommand", source: _pageRoot));
            menuButton.SetBinding(SfButton.CommandParameterProperty, new Binding("."));
            menuButton.Style = (Style)FindResource("SfButtonCaseStyle");
            menuButton.Text = "\uE415";
            menuButton.TextColor = (Color)FindResource("AccentColor");
            grid.Children.Add(menuButton);

            return grid;
        }

        /// <summary>
        /// Returns null when neither dictionary holds the key; the Style and converter casts then
        /// yield null, while the (Color) cast on AccentColor throws.
        /// </summary>
        private object FindResource(string key)
        {
            // Page resources are checked first, so a key defined on the page overrides one of the
            // same name in the application.
            if (_pageRoot?.Resources != null && _pageRoot.Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value;
            }

            return null;
        }
    }
}
