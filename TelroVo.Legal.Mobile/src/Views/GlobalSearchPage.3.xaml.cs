/*
 * Runs a debounced search from the page's autocomplete editor and fills the editor's suggestions
 * from the view model. Each text change stores the query on the view model, cancels any pending
 * search and, for text of two or more characters, starts a new 600 ms timer. When a timer
 * survives, the view model's search command runs and focus returns to the autocomplete editor.
 * Dispose releases result splitters, detaches combo box handlers and disposes the latest timer
 * source.
 */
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

            // The editor is looked up by the name "AutoComplete"; if none is found, no suggestions
            // are bound.
            var autoCompleteEdit = SimplePropertyAccess(PageRoot, "AutoComplete");
            if (autoCompleteEdit == null) return;

            if (BindingContext is GlobalSearchViewModel bindingContext)
            {
                SimplePropertySet(autoCompleteEdit, "ItemsSource", bindingContext.QuickHelpItems);
            }
        }

        public void AutoCompleteEdit_TextChanged(object sender, AutoCompleteTextChangedEventArgs args)
        {
            // Cancels the previous timer, so only the latest keystroke can trigger a search.
            _searchTimerCancellationSource?.Cancel();
            ViewModel<GlobalSearchViewModel>().Query = args.NewValue;

            // A null value compares as false, so empty or one-character text updates the query
            // without searching.
            if (args.NewValue?.Length > 1)
            {
                var cancellationSource = new CancellationTokenSource();
                _ = ExecuteSearch(cancellationSource.Token);
                // Typing "ab" then "abc" within 600 ms cancels the "ab" timer, and only "abc" is
                // searched.
                _searchTimerCancellationSource = cancellationSource;
            }
        }

        private async Task ExecuteSearch(CancellationToken cancellationToken)
        {
            // A cancelled delay ends the task here, before any check runs.
            await Task.Delay(600, cancellationToken);
            // The cancellation check covers a cancel that arrives just as the delay completes.
            if (BindingContext is GlobalSearchViewModel viewModel
                && !cancellationToken.IsCancellationRequested
                && !string.IsNullOrWhiteSpace(viewModel.Query)
                && viewModel.SearchCommand.CanExecute(null))
            {
                await viewModel.SearchCommand.ExecuteAsync(null);

                // Focus is set again after the search completes.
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
                        // Detaches each combo box's selection handler so the page no longer
                        // receives its events.
                        comboBoxEdit.SelectionChanged -= ComboBoxEdit_SelectionChanged;
                    }
                }

                // This runs whether or not disposing is true; the _disposedValue flag keeps it to
                // a single pass.
                _searchTimerCancellationSource?.Dispose();
                _disposedValue = true;
            }

            base.Dispose(disposing);
        }
    }
}
