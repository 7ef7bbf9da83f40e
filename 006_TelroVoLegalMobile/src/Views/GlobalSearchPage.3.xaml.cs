using System.Threading;
using System.Threading.Tasks;
using DevExpress.XamarinForms.Editors;
using Syncfusion.XForms.Buttons;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class GlobalSearchPage : WKContentPageBase
    {
        private bool _disposedValue;
        private CancellationTokenSource _searchTimerCancellationSource;


        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // The editor is looked up by name on PageRoot; if it is missing, quick-help items are
            // not attached.
            var autoCompleteEdit = SimplePropertyAccess(PageRoot, "AutoComplete");
            if (autoCompleteEdit == null) return;

            if (BindingContext is GlobalSearchViewModel bindingContext)
            {
                // Quick-help suggestions are bound only when the binding context is a
                // GlobalSearchViewModel; other contexts leave the items source as it was.
                SimplePropertySet(autoCompleteEdit, "ItemsSource", bindingContext.QuickHelpItems);
            }
        }

        public void AutoCompleteEdit_TextChanged(object sender, AutoCompleteTextChangedEventArgs args)
        {
            // Cancelling first means any still-pending delayed search stops, so only the most
            // recent text can trigger a search.
            _searchTimerCancellationSource?.Cancel();
            ViewModel<GlobalSearchViewModel>().Query = args.NewValue;

            // Only two or more characters start a search; shorter or null text just updates the
            // query.
            if (args.NewValue?.Length > 1)
            {
                var cancellationSource = new CancellationTokenSource();
                // The task is not awaited so the text-changed handler returns at once; its source
                // is stored so the next keystroke can cancel it.
                _ = ExecuteSearch(cancellationSource.Token);
                _searchTimerCancellationSource = cancellationSource;
            }
        }

        private async Task ExecuteSearch(CancellationToken cancellationToken)
        {
            // Debounce: typing within 600 ms cancels this delay, which throws
            // TaskCanceledException instead of returning; the search below runs only after a 600
            // ms pause.
            await Task.Delay(600, cancellationToken);
            // The token is checked again because cancellation can arrive after the delay completes
            // but before this continuation runs; the query is also re-read from the view model,
            // not captured.
            if (BindingContext is GlobalSearchViewModel viewModel
                && !cancellationToken.IsCancellationRequested
                && !string.IsNullOrWhiteSpace(viewModel.Query)
                && viewModel.SearchCommand.CanExecute(null))
            {
                await viewModel.SearchCommand.ExecuteAsync(null);

                // Focus is given back to the autocomplete editor after the search so the user can
                // keep typing.
                SimpleMethodCall(SimplePropertyAccess(PageRoot, "AutoComplete"), "Focus", PageRoot, null);
            }
        }

        private void AutoCompleteEdit_QueryItemTemplate(object sender, QueryItemEventArgs args)
        {
            args.ItemTemplate = (DataTemplate)WKAppBase.Current.Resources["_qihAutoCompleteItemTemplate"];
        }

        private void AutoCompleteEdit_SelectionChanged(object sender, AutoCompleteSelectionChangedEventArgs args)
        {
        }

        /// <summary>
        /// Page resources take precedence; keys not found there fall back to application resources.
        /// </summary>
        private object FindResource(string key)
        {
            return Resources != null && Resources.TryGetValue(key, out var value)
                ? value
                : WKAppBase.Current.Resources[key];
        }

        /// <summary>
        /// Builds one case row: icon, text block and menu button across three columns, with a
        /// separator above every row except the first.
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

            // The negative top margin pulls the separator into the grid's 12-unit top padding so
            // it sits at the row edge.
            var separator = new BoxView
            {
                Margin = new Thickness(8, -12, 8, 12),
                Style = (Style)FindResource("HorizontalSeparatorStyle")
            };
            Grid.SetRow(separator, 0);
            Grid.SetColumn(separator, 0);
            Grid.SetColumnSpan(separator, 3);
            // IsFirstItem is negated, so the separator is hidden only on the first item.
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
            iconLabel.SetBinding(Label.TextProperty,
                new Binding(".", converter: (IValueConverter)FindResource("CaseToIconConverter")));
            grid.Children.Add(iconLabel);

            // Each text label hides itself when its bound value is null or empty, so missing
            // fields take no space.
            Label CreateTextLabel(string path, string styleKey)
            {
                var label = new Label { Style = (Style)FindResource(styleKey) };
                label.SetBinding(VisualElement.IsVisibleProperty,
                    new Binding(path, converter: (IValueConverter)FindResource("IsNotNullOrEmptyConverter")));
                label.SetBinding(Label.TextProperty, new Binding(path));
                return label;
            }

            // The small negative top margin lines the first text line up with the icon.
            var content = new StackLayout
            {
                Margin = new Thickness(0, -3, 0, 0),
                Spacing = 0
            };
            Grid.SetRow(content, 1);
            Grid.SetColumn(content, 1);
            // Commands bind through PageRoot's BindingContext because the row's own context is the
            // case item, which is passed as the parameter.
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
            courtLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsCourtCase"));
            header.Children.Add(courtLabel);
            content.Children.Add(header);

            var nameLabel = CreateTextLabel("Name", "WkItemCaseRegular14BlackStyle");
            nameLabel.Margin = new Thickness(0, 2, 0, 2);
            content.Children.Add(nameLabel);
            content.Children.Add(CreateTextLabel("Description", "WkItemCaseRegular12GrayStyle"));
            content.Children.Add(CreateTextLabel("Type", "WkItemCaseRegular12BlackStyle"));
            grid.Children.Add(content);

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

        /// <summary>
        /// Disposal runs once; child splitters and combo box handlers are released only when
        /// disposing managed state.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                if (disposing)
                {
                    foreach (var splitter in GetControlsWithBindingContext<GlobalSearchResultsSplitter>(PageRoot))
                    {
                        splitter.Dispose();
                    }

                    foreach (var comboBoxEdit in GetControlsWithBindingContext<ComboBoxEdit>(PageRoot))
                    {
                        comboBoxEdit.SelectionChanged -= ComboBoxEdit_SelectionChanged;
                    }
                }

                // Disposed even when not disposing managed state, which releases the pending
                // search's token source.
                _searchTimerCancellationSource?.Dispose();
                _disposedValue = true;
            }

            base.Dispose(disposing);
        }
    }
}
