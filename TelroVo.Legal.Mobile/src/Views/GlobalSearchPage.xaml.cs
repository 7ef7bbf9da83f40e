/*
 * Builds the global search page's result lists in code rather than in XAML. The constructor sets
 * up the tab strip, then for each of the five lists registers a row template under a resource key
 * and passes that key with the list's style to ReplaceStyle, always adding the resource first, and
 * then sets the list's empty-view and footer templates. Case rows come from CreateCaseItemView,
 * which resolves styles, colors and converters through FindResource. Row commands bind through
 * PageRoot, so taps reach the page's binding context while the item itself travels as the command
 * parameter.
 */
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.Buttons;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [WKView("GlobalSearch", typeof(GlobalSearchViewModel))]
    public partial class GlobalSearchPage : WKContentPageBase
    {
        public GlobalSearchPage()
        {
            // Must run first: the named elements used below, such as SearchTabs and CasesList, are
            // only assigned by InitializeComponent and would be null before it.
            InitializeComponent();

            // The tabs, rows, empty states and spacers of the five result lists are built in code.
            var tabTemplate = new DataTemplate();
            GenerateViewForSearch(tabTemplate);
            BindableLayout.SetItemTemplate(SearchTabs, tabTemplate);
            // The Func overload of DataTemplate calls CreateCaseItemView once per row it creates,
            // so every case row gets its own grid.
            Resources.Add("CaseItemTemplate", new DataTemplate(CreateCaseItemView));
            ReplaceStyle(StyleService.For("CaseItemStyle"), "CaseItemTemplate");
            CasesList.EmptyViewTemplate = CreateCasesEmptyStateTemplate();
            CasesList.FooterTemplate = CreateCasesSpacerTemplate();
            // A list takes its rows from its style, which a country's page may replace.
            Resources.Add("IdentityItemTemplate", new DataTemplate(new ci { parentValues = new object[] { this } }.LoadDataTemplate));
            ReplaceStyle(StyleService.For("IdentityItemStyle"), "IdentityItemTemplate");
            IdentitiesList.EmptyViewTemplate = CreateIdentitiesEmptyStateTemplate();
            IdentitiesList.FooterTemplate = CreateIdentitiesSpacerTemplate();
            Resources.Add("DocumentItemTemplate", CreateDocumentItemTemplate());
            ReplaceStyle((typeof(SfListView), "DocumentItemStyle"), "DocumentItemTemplate");
            DocumentsList.EmptyViewTemplate = DocumentsEmptyStateTemplate;
            DocumentsList.FooterTemplate = DocumentsSpacerTemplate;
            Resources.Add("AppointmentItemTemplate", CreateAppointmentItemTemplate());
            ReplaceStyle((typeof(SfListView), "AppointmentItemStyle"), "AppointmentItemTemplate");
            AppointmentsList.EmptyViewTemplate = CalendarlinesEmptyStateTemplate;
            AppointmentsList.FooterTemplate = CalendarlinesSpacerTemplate;
            Resources.Add("TaskItemTemplate", CreateTaskItemTemplate());
            ReplaceStyle((typeof(SfListView), "TaskItemStyle"), "TaskItemTemplate");
            // Unlike the other lists, the tasks empty state is an empty template that
            // GenerateViewForEmptyState fills in, the same pattern used for the tab template.
            var tasksEmptyStateTemplate = new DataTemplate();
            GenerateViewForEmptyState(tasksEmptyStateTemplate);
            TasksDeadlinesList.EmptyViewTemplate = tasksEmptyStateTemplate;
            TasksDeadlinesList.FooterTemplate = CreateSpacerTemplate();
        }

        /// <summary>
        /// Looks in the page's own resources first and falls back to the application's. If neither
        /// holds the key, the application indexer throws. The casts at each call site throw if the
        /// resource has a different type.
        /// </summary>
        private object FindResource(string key)
        {
            return Resources != null && Resources.TryGetValue(key, out var value)
                ? value
                : Application.Current.Resources[key];
        }

        /// <summary>
        /// The grid has a fixed 50-wide icon column, a star-sized content column that takes the
        /// remaining width, and a fixed 50-wide menu column. Children are placed only in rows 0 and
        /// 1.
        /// </summary>
        private Grid CreateCaseItemView()
        {
            var grid = new Grid
            {
                Padding = new Thickness(4, 12, 8, 12),
                ColumnSpacing = 0,
                RowSpacing = 0
            };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            // The top margin of -12 cancels the grid's top padding of 12, so the line sits on the
            // row's upper edge. The negated IsFirstItem binding hides it on the first row, so
            // lines appear only between rows.
            var separator = new BoxView
            {
                Margin = new Thickness(8, -12, 8, 12),
                Style = (Style)FindResource("HorizontalSeparatorStyle")
            };
            Grid.SetRow(separator, 0);
            Grid.SetColumn(separator, 0);
            Grid.SetColumnSpan(separator, 3);
            separator.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("IsFirstItem", converter: (IValueConverter)FindResource("BooleanNegationConverter")));
            grid.Children.Add(separator);

            var iconLabel = new Label
            {
                FontSize = 18,
                HorizontalOptions = LayoutOptions.Center,
                Style = (Style)FindResource("WkSymbolLabelStyle"),
                TextColor = (Color)FindResource("AccentColor"),
                VerticalOptions = LayoutOptions.Start
            };
            Grid.SetRow(iconLabel, 1);
            Grid.SetColumn(iconLabel, 0);
            // The "." path hands the whole case item to the converter, which picks the icon text
            // from it.
            iconLabel.SetBinding(Label.TextProperty,
                new Binding(".", converter: (IValueConverter)FindResource("CaseToIconConverter")));
            grid.Children.Add(iconLabel);

            // Each text label is hidden when its bound value is null or empty, so a missing field
            // leaves no blank line in the stack.
            Label CreateTextLabel(string path, string styleKey)
            {
                var label = new Label { Style = (Style)FindResource(styleKey) };
                label.SetBinding(VisualElement.IsVisibleProperty,
                    new Binding(path, converter: (IValueConverter)FindResource("IsNotNullOrEmptyConverter")));
                label.SetBinding(Label.TextProperty, new Binding(path));
                return label;
            }

            var content = new StackLayout
            {
                Margin = new Thickness(0, -3, 0, 0),
                Spacing = 0
            };
            Grid.SetRow(content, 1);
            Grid.SetColumn(content, 1);
            // A row's binding context is the case item, so the command is looked up on PageRoot's
            // BindingContext instead. The parameter "." passes the tapped item to that command.
            content.SetBinding(TouchEffect.CommandProperty,
                new Binding("BindingContext.GotoOverviewCommand", source: PageRoot));
            content.SetBinding(TouchEffect.CommandParameterProperty, new Binding("."));

            var header = new StackLayout { Orientation = StackOrientation.Horizontal };
            header.Children.Add(CreateTextLabel("Title", "WkItemCaseRegular12GrayStyle"));

            var courtLabel = new Label
            {
                FontSize = 18,
                Style = (Style)FindResource("CaseCourtIconStyle")
            };
            // The court icon appears only for items whose IsCourtCase is true.
            courtLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsCourtCase"));
            header.Children.Add(courtLabel);
            content.Children.Add(header);

            var nameLabel = CreateTextLabel("Name", "WkItemCaseRegular14BlackStyle");
            nameLabel.Margin = new Thickness(0, 2, 0, 2);
            content.Children.Add(nameLabel);
            content.Children.Add(CreateTextLabel("Description", "WkItemCaseRegular12GrayStyle"));
            content.Children.Add(CreateTextLabel("Type", "WkItemCaseRegular12BlackStyle"));
            grid.Children.Add(content);

            // Uses the same pattern as the content area: OpenMenuCommand is resolved on the page's
            // binding context and receives the row's item as its parameter.
            var menuButton = new SfButton
            {
                StyleId = "SfButton",
                AutomationId = "GlobalSearchPage_CaseItem_3DotsButton",
                Style = (Style)FindResource("SfButtonCaseStyle"),
                Text = "\uE415",
                TextColor = (Color)FindResource("AccentColor")
            };
            Grid.SetRow(menuButton, 1);
            Grid.SetColumn(menuButton, 2);
            menuButton.SetBinding(SfButton.CommandProperty,
                new Binding("BindingContext.OpenMenuCommand", source: PageRoot));
            menuButton.SetBinding(SfButton.CommandParameterProperty, new Binding("."));
            grid.Children.Add(menuButton);

            return grid;
        }
    }
}
