/*
 * View model for a case picker. On first entry it reads navigation parameters (prefilled search
 * text, an active-only filter and a selector id), then loads items. With blank search text it
 * shows recent cases; otherwise it searches. Both lists come from CaseSelectorService properties.
 * LoadMoreCasesCommand fetches further search pages, and RemainingItemsCasesThreshold is 5 while
 * the service reports more results and -1 otherwise. Choosing an item sends a CaseSelectorMessage
 * carrying the selector id, then navigates back.
 */
using System;
using System.Collections.ObjectModel;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Toolkit.Mvvm.Input;
using Microsoft.Toolkit.Mvvm.Messaging;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Legal.Mobile.Messaging;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Models.NavigationParameters;
using TelroVo.Legal.Mobile.Services;
using TelroVo.Legal.Mobile.ViewModels.WKViewModels;

namespace TelroVo.Legal.Mobile.ViewModels
{
    public class CaseSelectorViewModel : WKViewModelSearchLegalBase
    {
        private readonly CaseSelectorService caseSelectorService;
        private readonly ITranslationService translationService;
        /// <summary>
        /// Passed back in the selection message so the receiver can tell which selector the choice
        /// belongs to; stays null if the page is entered without CaseSelectorNavigationParameters.
        /// </summary>
        private string idSelector;
        public bool onlyActive;
        public ObservableCollection<Case> Cases
        {
            get
            {
                return caseSelectorService.CasesSelector;
            }
        }

        public ObservableCollection<Case> RecentCases
        {
            get
            {
                return caseSelectorService.RecentCases;
            }
        }

        /// <summary>
        /// -1 is the value when no further page is available.
        /// </summary>
        private int remainingItemsCasesThreshold = -1;
        public int RemainingItemsCasesThreshold
        {
            get { return remainingItemsCasesThreshold; }
            set { SetProperty(ref remainingItemsCasesThreshold, value); }
        }

        public IAsyncRelayCommand LoadMoreCasesCommand { get; }
        
        public CaseSelectorViewModel(
            CaseSelectorService caseSelectorService,
            ITranslationService translationService)
        {
            this.caseSelectorService = caseSelectorService;
            this.translationService = translationService;
            IsOnlySearch = true;
            // Paging passes clear as false, unlike the first load from OnEntered, which passes
            // true.
            LoadMoreCasesCommand = new AsyncRelayCommand(async () =>
            {
                await ExecuteAsync(async () =>
                {
                    await LoadCasesAsync();
                }, false, false);
            });

            this.Title = translationService.GetString("CaseSelector.Title");
            PlaceholderSearchText = translationService.GetString("General.Search.SearchByReferenceNameDescription");
            this.SetDataView();
        }

        void SetDataView()
        {

        }

        public override async void OnEntered(object parameter)
        {
            // Returns early while isLoaded is true, so parameters are read and items loaded only
            // on the first entry.
            if (isLoaded)
                return;

            if (parameter is CaseSelectorNavigationParameters caseSelectorNavigationParameters)
            {
                // A preselected case's ReferenceName becomes the search text, so OnLoadItemsAsync
                // searches instead of listing recent cases, unless that name is blank.
                if (caseSelectorNavigationParameters?.SelectedItem != null)
                    this.SearchText = caseSelectorNavigationParameters.SelectedItem?.ReferenceName;

                onlyActive = caseSelectorNavigationParameters.OnlyActive;
                idSelector = caseSelectorNavigationParameters.IdSelector;
            }



            await this.ExecuteAsync(async () =>
            {
                await this.OnLoadItemsAsync(true);
            }, true, false);


            // The base handler runs only after the items have loaded.
            base.OnEntered(parameter);
        }

        private async Task LoadCasesAsync(bool clear = false)
        {
            try
            {
                bool hasMore = await caseSelectorService.SearchCasesSelectorAsync(SearchText, onlyActive, clear);
                // For example, a true result sets the threshold to 5 and a false result sets it to
                // -1.
                if (hasMore)
                    RemainingItemsCasesThreshold = 5;
                else
                    RemainingItemsCasesThreshold = -1;
            }
            catch (Exception ex)
            {
                // Errors are shown to the user and not rethrown, so the callers carry on.
                await ShowErrorAsync(ex);
            }
        }

        private async Task LoadRecentCasesAsync()
        {
            try
            {
                await caseSelectorService.LoadRecentCasesAsync(onlyActive);
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
        }


        protected override Task OnSelectedItemAsync(object obj)
        {
            // The message is sent before navigating back, pairing the chosen object with
            // idSelector.
            this.Messenger.Send(new CaseSelectorMessage(new CaseSelectorNavigationParameters(idSelector, obj)));
            return this.NavigationService.GoBackAsync();
        }

        protected override async Task OnLoadItemsAsync(bool clear = false, System.Threading.CancellationToken cancellationToken = default)
        {
            // Whitespace-only text counts as empty; recent cases are loaded and clear is ignored.
            if (string.IsNullOrWhiteSpace(SearchText))
                await LoadRecentCasesAsync();
            else
                await LoadCasesAsync(clear);
        }
    }
}
