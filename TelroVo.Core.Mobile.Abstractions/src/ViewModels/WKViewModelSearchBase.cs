/*
 * Drives a list page that can be filtered by a search bar. Text changes, confirmations and back
 * presses all end in the subclass's OnLoadItemsAsync with clear set, wrapped in ExecuteAsync. The
 * commands wrap private handlers that forward to virtual or abstract hooks. A text-change search
 * first cancels the previous search's token, then waits on an async lock and runs on the main
 * thread, so these reloads do not overlap. A back press closes an open search bar before it
 * navigates away.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Toolkit.Mvvm.Input;
using Microsoft.Toolkit.Mvvm.Messaging;
using TinyHelpers.Threading;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace TelroVo.Core.Mobile.Abstractions.ViewModels
{
    /// <summary>
    /// Classe base per le pagine di lista con modalità di ricerca
    /// </summary>
    public abstract class WKViewModelSearchBase : WKViewModelBase
    {
        #region Fields

        private string searchText;
        private string placeholderSearchText;
        private bool showSearchBar;
        /// <summary>
        /// Serializes text-change searches, because SearchTextChangedAsync holds it for the whole
        /// reload.
        /// </summary>
        private readonly AsyncLock loadGlobalSearchLock = new AsyncLock();
        private bool isFocusedSearchBar;
        private bool visibleConfirmSearchButton;
        /// <summary>
        /// Replaced for each text-change search; cancelling the old one lets a running load stop
        /// while the next search waits for the lock.
        /// </summary>
        private CancellationTokenSource searchCancellationTokenSource;

        #endregion Fields

        #region Constructors

        public WKViewModelSearchBase()
        {
            ClearSearchTextCommand = new AsyncRelayCommand(ClearSearchTextAsync);
            ConfirmSearchTextCommand = new AsyncRelayCommand(ConfirmSearchTextAsync);
            SearchTextChangedCommad = new AsyncRelayCommand(SearchTextChangedAsync);
            SearchTextFocusedCommand = new AsyncRelayCommand(SearchTextFocusedAsync);
            SearchTextUnfocusedCommand = new AsyncRelayCommand(SearchTextUnfocusedAsync);
            BackButtonCommand = new AsyncRelayCommand(SearchBackButtonPressedAsync);
            OpenSearchCommand = new AsyncRelayCommand(OpenSearchAsync);
            OpenGlobalSearchCommand = new AsyncRelayCommand(OpenGlobalSearchAsync);
            SelectedItemCommand = new AsyncRelayCommand<object>(SelectedItemAsync);
            RemoveFilterCommand = new AsyncRelayCommand<object>(RemoveFilterAsync);
            ConfirmSelectionCommand = new AsyncRelayCommand(ConfirmSelectionAsync);
        }

        #endregion Constructors

        #region Properties 

        /// <summary>
        /// When true, entering the page focuses the search bar even if ShowSearchBar is false.
        /// </summary>
        public bool IsOnlySearch = false;
        /// <summary>
        /// When false, clearing the text does not start a reload from the SearchText setter.
        /// </summary>
        protected bool SearchOnNullOrEmptyText { get; set; } = true;

        public string SearchText
        {
            get { return searchText; }
            set
            {
                // A reload starts here only when the value actually changed to null or empty;
                // other values do not reload from the setter.
                if (SetProperty(ref searchText, value) && SearchOnNullOrEmptyText && string.IsNullOrEmpty(searchText))
                {
                    // The task is not awaited, so the setter returns before the reload ends.
                    SearchTextChangedAsync();
                }
            }
        }

        public string PlaceholderSearchText
        {
            get { return placeholderSearchText; }
            set { SetProperty(ref placeholderSearchText, value); }
        }

        public bool ShowSearchBar
        {
            get { return showSearchBar; }
            set { SetProperty(ref showSearchBar, value); }
        }

        public bool IsFocusedSearchBar
        {
            get { return isFocusedSearchBar; }
            set { SetProperty(ref isFocusedSearchBar, value); }
        }

        public IAsyncRelayCommand<object> SelectedItemCommand { get; }

        public IAsyncRelayCommand<object> RemoveFilterCommand { get; }

        public IAsyncRelayCommand ConfirmSelectionCommand { get; }

        public IAsyncRelayCommand ClearSearchTextCommand { get; }

        public IAsyncRelayCommand ConfirmSearchTextCommand { get; }

        public IAsyncRelayCommand SearchTextChangedCommad { get; }

        public IAsyncRelayCommand SearchTextFocusedCommand { get; }

        public IAsyncRelayCommand SearchTextUnfocusedCommand { get; }

        public IAsyncRelayCommand OpenSearchCommand { get; }

        public IAsyncRelayCommand OpenGlobalSearchCommand { get; }

        public bool VisibleConfirmSearchButton
        {
            get { return visibleConfirmSearchButton; }
            set { SetProperty(ref visibleConfirmSearchButton, value); }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Focus is requested only when searching is active and the text is blank. The base entry
        /// logic runs afterwards.
        /// </summary>
        public override async void OnEntered(object parameter)
        {
            if (IsOnlySearch || ShowSearchBar)
            {
                if (string.IsNullOrWhiteSpace(SearchText))
                {
                    IsFocusedSearchBar = true;
                }
            }
            base.OnEntered(parameter);
        }

        protected async Task OpenGlobalSearchAsync()
        {
            await OnOpenGlobalSearchAsync();
        }

        protected virtual Task OnOpenNotificationAsync()
        {
            return Task.CompletedTask;
        }

        protected virtual Task OnSearchTextFocusedAsync()
        {
            return Task.CompletedTask;
        }


        protected virtual Task OnSearchTextUnfocusedAsync()
        {
            return Task.CompletedTask;
        }

        async Task OpenSearchAsync()
        {
            ShowSearchBar = true;

            //Workaround to show search icon
            SearchText = " ";
            // Going from " " to empty always changes the value, so when SearchOnNullOrEmptyText is
            // true this assignment also starts a reload through the setter.
            SearchText = string.Empty;

            await OnShowSearchBar(true);

            // This is checked after the hook, so text set by an override of OnShowSearchBar
            // prevents focusing.
            if (string.IsNullOrWhiteSpace(SearchText))
            {
                IsFocusedSearchBar = true;
            }
        }

        protected virtual Task OnShowSearchBar(bool show)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Closes the search. If the bar was already hidden, it also leaves the page through
        /// OnBackButtonPressedAsync. The list is then restored: blank text reloads directly, and
        /// other text is cleared, which reloads through the setter when SearchOnNullOrEmptyText is
        /// true.
        /// </summary>
        protected virtual async Task SearchBackButtonPressedAsync()
        {
            var previuslyShowSearchBar = ShowSearchBar;
            // The bar is hidden before the hook and before OnBackButtonPressedAsync. That call
            // therefore takes its navigate-back branch instead of calling back into this method.
            ShowSearchBar = false;

            await OnShowSearchBar(false);

            if (!previuslyShowSearchBar)
                await OnBackButtonPressedAsync();

            if (string.IsNullOrWhiteSpace(SearchText))
            {
                await ExecuteAsync(async () => await OnLoadItemsAsync(clear: true));
            }
            else
            {
                SearchText = string.Empty;
            }
        }

        /// <summary>
        /// With the bar open, a back press only closes the search. Otherwise the messenger
        /// registrations for this instance are dropped before navigating back.
        /// </summary>
        public override async Task OnBackButtonPressedAsync()
        {
            if (ShowSearchBar)
            {
                await SearchBackButtonPressedAsync();
            }
            else
            {
                WeakReferenceMessenger.Default.UnregisterAll(this);
                await NavigationService.GoBackAsync();
            }
        }

        public override bool IsDisableAndroidDeviceBackButtonPressed()
        {
            // The device back button counts as disabled while the bar is shown or when the
            // inherited flag is set.
            return ShowSearchBar || isDisableAndroidDeviceBackButtonPressed;
        }

        private Task SelectedItemAsync(object item)
        {
            // The hook's task is discarded, so the command completes without waiting for the hook.
            OnSelectedItemAsync(item);
            return Task.CompletedTask;
        }

        private Task ConfirmSelectionAsync()
        {
            // The command completes without waiting for the hook's task.
            OnConfirmSelectionAsync();
            return Task.CompletedTask;
        }

        protected virtual Task OnConfirmSelectionAsync()
        {
            return Task.CompletedTask;
        }

        private Task RemoveFilterAsync(object item)
        {
            // The command completes without waiting for the hook's task.
            OnRemoveFilterAsync(item);
            return Task.CompletedTask;
        }

        protected virtual Task OnRemoveFilterAsync(object item)
        {
            return Task.CompletedTask;
        }

        protected abstract Task OnSelectedItemAsync(object item);

        /// <summary>
        /// Every reload path here passes clear: true. Only the text-change and confirm paths pass a
        /// cancellation token.
        /// </summary>
        protected abstract Task OnLoadItemsAsync(bool clear = false, CancellationToken cancellationToken = default);

        async Task SearchTextChangedAsync()
        {
            // Cancelled outside the lock, so a search that holds the lock sees the cancellation
            // while this call waits.
            searchCancellationTokenSource?.Cancel();

            using (var _ = await loadGlobalSearchLock.LockAsync())
            {
                // Created inside the lock, so each search gets its own source. The lambda below
                // reads the field while this call still holds the lock.
                searchCancellationTokenSource = new CancellationTokenSource();

                // OnLoadItemsAsync runs on the main thread in both branches; dispatching is
                // skipped when the call is already there.
                if (MainThread.IsMainThread)
                {
                    await DoSearchTextChangedAsync(searchCancellationTokenSource.Token);
                }
                else
                {
                    await MainThread.InvokeOnMainThreadAsync(async () =>
                    {
                        await DoSearchTextChangedAsync(searchCancellationTokenSource.Token);
                    });
                }
            }
        }

        public async Task SearchTextUnfocusedAsync()
        {
            await OnSearchTextUnfocusedAsync();
        }

        public async Task SearchTextFocusedAsync()
        {
            await OnSearchTextFocusedAsync();

        }

        async Task DoSearchTextChangedAsync(CancellationToken cancellationToken = default)
        {
            await ExecuteAsync(async () => await OnLoadItemsAsync(clear: true, cancellationToken: cancellationToken));
        }

        Task ClearSearchTextAsync()
        {
            // When SearchOnNullOrEmptyText is true, clearing the text also reloads the list
            // through the setter.
            SearchText = string.Empty;
            VisibleConfirmSearchButton = false;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Because the CancellationToken parameter is optional, this method group binds to
        /// AsyncRelayCommand's Func&lt;CancellationToken, Task&gt; overload, so the token comes
        /// from the command.
        /// </summary>
        async Task ConfirmSearchTextAsync(CancellationToken cancellationToken = default)
        {
            // Needs at least three characters, e.g. "ab" does nothing and "abc" reloads. Only the
            // whole string is tested for blankness, so " ab" also passes with a length of 3.
            if (!string.IsNullOrWhiteSpace(SearchText) && SearchText.Length >= 3)
            {
                await ExecuteAsync(async () => await OnLoadItemsAsync(clear: true, cancellationToken: cancellationToken));
            }
        }

        #endregion Methods
    }
}
