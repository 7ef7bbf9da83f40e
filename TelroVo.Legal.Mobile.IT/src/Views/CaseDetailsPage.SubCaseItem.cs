/*
 * Builds, in code, the view tree for one sub-case row on the case details page: a grid with a
 * separator strip on top, an icon, a stack of case text labels and a menu button. Each view's
 * style, converter and colour comes from FindStaticResource, which looks in the page's resources
 * before the application's. The text labels bind to the row's own binding context. The two
 * commands bind through named page elements and receive that same row context as their parameter.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;

namespace TelroVo.Legal.Mobile.IT.Views
{
    public partial class CaseDetailsPage : TelroVo.Legal.Mobile.Views.CaseDetailsPage
    {
        /// <summary>
        /// Every call creates a fresh grid and fresh child views, so each row gets its own
        /// instances. Row 0 holds only the separator; row 1 holds the icon (column 0), the details
        /// (column 1) and the menu button (column 2).
        /// </summary>
        internal object LoadDataTemplate()
        {
            // The columns are a fixed 50 on each side with the star column taking the rest, so the
            // details width shrinks or grows with the row while the icon and button stay the same
            // size.
            var grid = new Xamarin.Forms.Grid
            {
                ColumnDefinitions = (Xamarin.Forms.ColumnDefinitionCollection)new Xamarin.Forms.ColumnDefinitionCollectionTypeConverter().ConvertFromInvariantString("50,*, 50"),
                RowDefinitions = (Xamarin.Forms.RowDefinitionCollection)new Xamarin.Forms.RowDefinitionCollectionTypeConverter().ConvertFromInvariantString("Auto,Auto"),
                RowSpacing = 0,
                ColumnSpacing = 0,
                Padding = new Xamarin.Forms.Thickness(4, 12, 8, 12)
            };

            //New Strip before caseItem
            var separator = new Xamarin.Forms.BoxView
            {
                Margin = new Xamarin.Forms.Thickness(8, -12, 8, 12),
                Style = (Xamarin.Forms.Style)FindStaticResource("HorizontalSeparatorStyle")
            };
            Xamarin.Forms.Grid.SetRow(separator, 0);
            Xamarin.Forms.Grid.SetColumn(separator, 0);
            Xamarin.Forms.Grid.SetColumnSpan(separator, 3);
            // The negation converter makes the strip appear on every row except the one whose
            // IsFirstItem is true, so no line sits above the first sub-case.
            separator.SetBinding(Xamarin.Forms.VisualElement.IsVisibleProperty, new Xamarin.Forms.Binding(path: "IsFirstItem",
                converter: (Xamarin.Forms.IValueConverter)FindStaticResource("BooleanNegationConverter")));
            grid.Children.Add(separator);

            //Left Icon
            var icon = new Xamarin.Forms.Label
            {
                FontSize = 18,
                HorizontalOptions = Xamarin.Forms.LayoutOptions.Center,
                Style = (Xamarin.Forms.Style)FindStaticResource("WkSymbolLabelStyle"),
                Text = "\uEBBC",
                TextColor = (Xamarin.Forms.Color)FindStaticResource("AccentColor"),
                VerticalOptions = Xamarin.Forms.LayoutOptions.Start
            };
            Xamarin.Forms.Grid.SetRow(icon, 1);
            Xamarin.Forms.Grid.SetColumn(icon, 0);
            grid.Children.Add(icon);

            // The -3 top margin lifts the text block three units above the top of row 1, where the
            // icon is also aligned with Start.
            var details = new Xamarin.Forms.StackLayout
            {
                Margin = new Xamarin.Forms.Thickness(0, -3, 0, 0),
                Spacing = 0
            };
            Xamarin.Forms.Grid.SetRow(details, 1);
            Xamarin.Forms.Grid.SetColumn(details, 1);
            // The command comes from the BindingContext of the element named "this", not from the
            // row. The parameter "." hands the tapped row's own context to that command.
            details.SetBinding(Xamarin.CommunityToolkit.Effects.TouchEffect.CommandProperty,
                new Xamarin.Forms.Binding("BindingContext.GotoOverviewCommand", source: FindByName("this")));
            details.SetBinding(Xamarin.CommunityToolkit.Effects.TouchEffect.CommandParameterProperty, new Xamarin.Forms.Binding("."));

            //Title
            var titleLabel = new Xamarin.Forms.Label
            {
                Style = (Xamarin.Forms.Style)FindStaticResource("WkItemCaseRegular12GrayStyle")
            };
            // IsNotNullOrEmptyConverter hides the label when Title is null or empty. With stack
            // Spacing 0, an absent field leaves no visible gap. The other three labels follow the
            // same pattern.
            titleLabel.SetBinding(Xamarin.Forms.VisualElement.IsVisibleProperty, new Xamarin.Forms.Binding(path: nameof(Models.Case.Title),
                converter: (Xamarin.Forms.IValueConverter)FindStaticResource("IsNotNullOrEmptyConverter")));
            titleLabel.SetBinding(Xamarin.Forms.Label.TextProperty, new Xamarin.Forms.Binding(path: nameof(Models.Case.Title)));
            details.Children.Add(titleLabel);

            //n. Registro generale e anno
            var nameLabel = new Xamarin.Forms.Label
            {
                Margin = new Xamarin.Forms.Thickness(0, 2, 0, 2),
                Style = (Xamarin.Forms.Style)FindStaticResource("WkItemCaseRegular14BlackStyle")
            };
            nameLabel.SetBinding(Xamarin.Forms.VisualElement.IsVisibleProperty, new Xamarin.Forms.Binding(path: nameof(Models.Case.Name),
                converter: (Xamarin.Forms.IValueConverter)FindStaticResource("IsNotNullOrEmptyConverter")));
            nameLabel.SetBinding(Xamarin.Forms.Label.TextProperty, new Xamarin.Forms.Binding(path: nameof(Models.Case.Name)));
            details.Children.Add(nameLabel);

            //Ufficio giudiziario
            var courtLabel = new Xamarin.Forms.Label
            {
                Style = (Xamarin.Forms.Style)FindStaticResource("WkItemCaseRegular12GrayStyle")
            };
            courtLabel.SetBinding(Xamarin.Forms.VisualElement.IsVisibleProperty, new Xamarin.Forms.Binding(path: nameof(Models.Case.CourtName),
                converter: (Xamarin.Forms.IValueConverter)FindStaticResource("IsNotNullOrEmptyConverter")));
            courtLabel.SetBinding(Xamarin.Forms.Label.TextProperty, new Xamarin.Forms.Binding(path: nameof(Models.Case.CourtName)));
            details.Children.Add(courtLabel);

            //Giudice
            var judgeLabel = new Xamarin.Forms.Label
            {
                Style = (Xamarin.Forms.Style)FindStaticResource("WkItemCaseRegular12GrayStyle")
            };
            judgeLabel.SetBinding(Xamarin.Forms.VisualElement.IsVisibleProperty, new Xamarin.Forms.Binding(path: nameof(Models.Case.Judge),
                converter: (Xamarin.Forms.IValueConverter)FindStaticResource("IsNotNullOrEmptyConverter")));
            judgeLabel.SetBinding(Xamarin.Forms.Label.TextProperty, new Xamarin.Forms.Binding(path: nameof(Models.Case.Judge)));
            details.Children.Add(judgeLabel);

            grid.Children.Add(details);

            var menuButton = new Syncfusion.XForms.Buttons.SfButton
            {
                AutomationId = "CaseDetailsPage_SubCaseItem_3DotsButton",
                StyleId = "SfButton",
                Style = (Xamarin.Forms.Style)FindStaticResource("SfButtonCaseStyle"),
                Text = "\uE415",
                TextColor = (Xamarin.Forms.Color)FindStaticResource("AccentColor")
            };
            Xamarin.Forms.Grid.SetRow(menuButton, 1);
            Xamarin.Forms.Grid.SetColumn(menuButton, 2);
            // OpenMenuCommand is resolved through the element named PageRoot, and like the details
            // tap it receives the row's context as its parameter.
            menuButton.SetBinding(Syncfusion.XForms.Buttons.SfButton.CommandProperty,
                new Xamarin.Forms.Binding("BindingContext.OpenMenuCommand", source: FindByName("PageRoot")));
            menuButton.SetBinding(Syncfusion.XForms.Buttons.SfButton.CommandParameterProperty, new Xamarin.Forms.Binding("."));
            grid.Children.Add(menuButton);

            return grid;
        }

        /// <summary>
        /// The page's dictionary wins when both hold the same key. Otherwise the lookup falls
        /// through to Application.Current.Resources. A key found in neither goes to that indexer
        /// without a TryGetValue guard.
        /// </summary>
        private object FindStaticResource(string key)
        {
            // The null check lets a page that has no resource dictionary skip straight to the
            // application-level lookup.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Xamarin.Forms.Application.Current.Resources[key];
        }
    }
}
