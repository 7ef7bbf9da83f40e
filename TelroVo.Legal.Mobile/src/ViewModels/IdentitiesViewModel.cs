/*
 * Drives a searchable list of identities whose collections, grouping data and total live in the
 * shared IdentityService, so this view model only starts searches and copies back what they
 * report. Entering the page runs a replacing load after a short delay, and the load-more command
 * fetches further pages through the same LoadIdentitiesAsync path. After each search it copies the
 * grouping flag, the remaining-items threshold and the total count from the service. Choosing a
 * contact opens the identity detail page, and global search carries over the current search text.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Toolkit.Mvvm.Input;
using TelroVo.Core.Mobile.Abstractions.Models.Common;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Models.NavigationParameters;
using TelroVo.Legal.Mobile.Services;


namespace TelroVo.Legal.Mobile.ViewModels
{
    public class IdentitiesViewModel : WKViewModelMenuSearchBase
    {
        /// <summary>
        /// Holds the collections the page binds to; the three collection properties below only
        /// forward to it, so this class never replaces them.
        /// </summary>
        private readonly IdentityService identityService;

        private bool visibleIdentities;
        private int identitiesTotalCount;

        public bool VisibleIdentities
        {
            get { return this.visibleIdentities; }
            set { SetProperty(ref this.visibleIdentities, value); }
        }

        public ObservableCollection<Identity> Identities => this.identityService.Identities;

        public ObservableCollection<ItemGroupBase<Identity>> GroupIdentities => this.identityService.GroupIdentities;

        public ObservableCollection<ItemAcceleratorBase> IdentitiesAccelerator => this.identityService.IdentitiesAccelerator;

        public IAsyncRelayCommand LoadMoreIdentitiesCommand
        {
            get;
        }

        public int IdentitiesTotalCount
        {
            get { return this.identitiesTotalCount; }
            set { SetProperty(ref this.identitiesTotalCount, value); }
        }

        /// <summary>
        /// Starts at -1, so no further page is requested before the first search;
        /// LoadIdentitiesAsync sets it to 5 while more ungrouped results are pending and back to -1
        /// otherwise.
        /// </summary>
        private int isLoadMoreIdentities = -1;
        public int IsLoadMoreIdentities { get { return isLoadMoreIdentities; } set { SetProperty(ref isLoadMoreIdentities, value); } }

        public IAsyncRelayCommand GoToNewIdentityCommand { get; }

        public IAsyncRelayCommand OpenContactCommand { get; }

        public IdentitiesViewModel(IdentityService identityService, CaseService caseService, IAuthorizationService authorizationService, NotificationService notificationService, IPlatformService platformService)
            : base(authorizationService, caseService, notificationService, platformService)
        {
            SetIsDisableAndroidDeviceBackButtonPressed(false);
            this.identityService = identityService;

            // Calls the loader with clear false, so each run keeps the current results instead of
            // replacing them.
            this.LoadMoreIdentitiesCommand = new AsyncRelayCommand(async () => await this.ExecuteAsync(async () => await this.LoadIdentitiesAsync(false), false));

            this.OpenContactCommand = new AsyncRelayCommand<User>(this.OpenContactAsync);
            GoToNewIdentityCommand = new AsyncRelayCommand(GoToNewIdentityAsync);
        }
        async Task GoToNewIdentityAsync()
        {
            // The empty string becomes the form's navigation parameter, which
            // IdentityFormViewModel.OnEntered treats as id 0 and so opens in new-identity mode.
            await Task.Delay(100);
            await NavigationService.NavigateToAsync(nameof(Features.IdentityForm), string.Empty);
        }

        /// <summary>
        /// Load the identities into the <see cref="Identities"/> collection
        /// </summary>
        /// <param name="clear">Whether the current results are replaced</param>
        private async Task LoadIdentitiesAsync(bool clear = false)
        {
            try
            {
                // The spinner is shown only for a follow-up page: results must already exist, the
                // search bar must be hidden and clear must be false, so a first or replacing load
                // never turns it on.
                if (this.IdentitiesTotalCount > 0 && !this.ShowSearchBar && !clear)
                {
                    this.IsSpinnerVisible = true;
                }

                (bool isGrouped, bool hasMoreIdentities) = await identityService.SearchIdentitiesAsync(this.SearchText, ShowSearchBar, clear);
                this.IsGrouped = isGrouped;

                // Grouped results turn incremental loading off even when the service reports more:
                // grouped true with more true gives -1, and only ungrouped with more pending gives
                // 5.
                if (isGrouped || hasMoreIdentities == false)
                {
                    IsLoadMoreIdentities = -1;
                }
                else
                {
                    IsLoadMoreIdentities = 5;
                }

                // Read after the search, so the total matches the page just loaded.
                this.IdentitiesTotalCount = this.identityService.TotalIdentities;
            }
            catch (Exception ex)
            {
                // Errors are shown instead of rethrown, so the command and OnEntered keep running.
                await this.ShowErrorAsync(ex);
            }
        }

        public override async void OnEntered(object parameter)
        {
            try
            {
                base.OnEntered(parameter);

                // With the search bar hidden, the loaded flag is cleared so the list is always
                // reloaded with clear set; only with the search bar shown does an earlier load
                // survive re-entry.
                if (!this.ShowSearchBar && isLoaded)
                {
                    isLoaded = false;
                }
                if (isLoaded) return;

                await Task.Delay(100);

                await this.ExecuteAsync(async () => await this.LoadIdentitiesAsync(true));
            }
            catch (Exception ex)
            {
                await this.ShowErrorAsync(ex);
            }
            finally
            {
                // Sits in finally, so the shell is re-enabled after every entry, including the
                // early return and a failed load.
                this.IsEnableShell = true;
            }
        }

        /// <summary>
        /// Tapping an item does nothing here; contacts open through OpenContactCommand.
        /// </summary>
        protected override Task OnSelectedItemAsync(object obj)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Routes the base class's load hook into the same loader, passing clear through.
        /// </summary>
        protected override async Task OnLoadItemsAsync(bool clear = false, CancellationToken cancellationToken = default)
        {
            await this.LoadIdentitiesAsync(clear);
        }

        private async Task OpenContactAsync(User identity)
        {
            // Sends only the user's Id, which IdentityViewModel.OnEntered reads back from
            // ShowIdentityParameter.
            await NavigationService.NavigateToAsync(nameof(Identity), new ShowIdentityParameter(identity.Id));
        }

        protected override async Task OnOpenGlobalSearchAsync()
        {
            await NavigationService.NavigateToAsync(nameof(Features.GlobalSearch), new GlobalSearchNavigationParameters(this.SearchText));
        }
    }
}
