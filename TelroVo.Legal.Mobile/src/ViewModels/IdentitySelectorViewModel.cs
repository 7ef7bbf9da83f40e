/*
 * Lets the user pick an identity from a search-only list served by CaseService and hands the
 * choice back to the calling page through the messenger. On first entry it prefills the search
 * text from the identity passed in IdentitySelectorParameter and then runs a replacing load, and
 * further pages come from LoadMoreIdentitiesCommand through the same loader. The list and total
 * live in the service, so after each search it only sets the remaining-items threshold and raises
 * a change notice for the total. Picking an item publishes an IdentitySelectorMessage and
 * navigates back.
 */
using Microsoft.Toolkit.Mvvm.Input;
using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using TelroVo.Core.Mobile.Abstractions.Models;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Legal.Mobile.Messaging;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Models.NavigationParameters;
using TelroVo.Legal.Mobile.Services;
using TelroVo.Legal.Mobile.ViewModels.WKViewModels;

namespace TelroVo.Legal.Mobile.ViewModels
{
    public class IdentitySelectorViewModel : WKViewModelSearchLegalBase
    {
        readonly ITranslationService translationService;
        readonly CaseService caseService;
        public IdentitySelectorViewModel(CaseService caseService, ITranslationService translationService)
        {
            this.caseService = caseService;
            this.translationService = translationService;
            IsOnlySearch = true;

            // Leaves clear at its default of false, so each run keeps the current results instead
            // of replacing them.
            LoadMoreIdentitiesCommand = new AsyncRelayCommand(async () => await base.ExecuteAsync(async () => await LoadIdentitiesAsync(), false));
            // Title and placeholder come from translation keys once, at construction.
            Title = this.translationService.GetString("IdentitySelector.Title");
            PlaceholderSearchText = this.translationService.GetString("General.Search");
            SetDataView();
        }
        private void SetDataView()
        {

        }
        bool isVisibleIdentities;
        public bool IsVisibleIdentities
        {
            get { return isVisibleIdentities; }
            set { SetProperty(ref isVisibleIdentities, value); }
        }

        public ObservableCollection<Identity> Identities => caseService.Identities;

        /// <summary>
        /// Computed from the service, so bindings only see new values through the explicit notice
        /// raised after each search.
        /// </summary>
        public int IdentitiesTotalCount => this.caseService.TotalIdentities;


        int remainingItemsIdentitiesThreshold = -1;
        public int RemainingItemsIdentitiesThreshold
        {
            get { return remainingItemsIdentitiesThreshold; }
            set { SetProperty(ref remainingItemsIdentitiesThreshold, value); }
        }

        public IAsyncRelayCommand LoadMoreIdentitiesCommand { get; }

        public override async void OnEntered(object parameter)
        {
            // Once isLoaded is set, entering again does nothing, keeping the previous search text
            // and results.
            if (isLoaded) return;
            if (parameter is IdentitySelectorParameter navigationParameters)
            {
                if (navigationParameters?.SelectedIdentity != null)
                {
                    // Joins the non-blank name parts, each followed by a space: first "A", no
                    // middle, last "B" gives "A B " with a trailing space.
                    string searchText = string.Empty;
                    if (!string.IsNullOrWhiteSpace(navigationParameters.SelectedIdentity.FirstName))
                    {
                        searchText += navigationParameters.SelectedIdentity.FirstName + " ";
                    }
                    if (!string.IsNullOrWhiteSpace(navigationParameters.SelectedIdentity.MiddleName))
                    {
                        searchText += navigationParameters.SelectedIdentity.MiddleName + " ";
                    }
                    if (!string.IsNullOrWhiteSpace(navigationParameters.SelectedIdentity.LastName))
                    {
                        searchText += navigationParameters.SelectedIdentity.LastName + " ";
                    }

                    SearchText = searchText;
                }
            }
            // Runs a replacing load before the base entry logic, so the prefilled text drives a
            // fresh result set.
            await base.ExecuteAsync(async () => await OnLoadItemsAsync(true));
            base.OnEntered(parameter);
        }

        private async Task LoadIdentitiesAsync(bool clear = false)
        {
            try
            {
                bool hasMoreIdentities = await this.caseService.SearchIdentitiesAsync(SearchText, false, clear);

                // 5 while the service reports more results, so the next page is requested as the
                // list nears its end; -1 once nothing is left.
                if (hasMoreIdentities)
                {
                    RemainingItemsIdentitiesThreshold = 5;
                }
                else
                {
                    RemainingItemsIdentitiesThreshold = -1;
                }

                this.OnPropertyChanged(nameof(this.IdentitiesTotalCount));
            }
            catch (Exception ex)
            {
                await this.ShowErrorAsync(ex);
            }
        }

        protected override Task OnSelectedItemAsync(object obj)
        {

            // Sends the selected object untyped, so the receiver must cast it; navigation back
            // happens only after the send.
            Messenger.Send(new IdentitySelectorMessage(obj));
            return NavigationService.GoBackAsync();
        }

        protected override async Task OnLoadItemsAsync(bool clear = false, CancellationToken cancellationToken = default)
        {
            await this.LoadIdentitiesAsync(clear);
        }
    }
}
