/*
 * Drives a picker page with two tabs, office members and identity groups, whose lists are held by
 * CaseService and filtered by the shared SearchText. On first entry OnEntered reads the current
 * selection from the navigation parameter, prefills the search text and calls OnLoadItemsAsync,
 * which runs both loaders together. Groups are never fetched before the groups tab is shown for
 * the first time, nor while HasMoreList is false. The load-more commands call the same loaders
 * without clearing. Tapping an item sends OfficeMemberSelectorMessage unless it matches the
 * preselected id, then navigates back.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Microsoft.Toolkit.Mvvm.Input;
using Microsoft.Toolkit.Mvvm.Messaging;
using Syncfusion.XForms.Buttons;
using TinyHelpers.Extensions;
using TelroVo.Core.Mobile.Abstractions.Models.Common;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Legal.Mobile.Messaging;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Models.FollowUps;
using TelroVo.Legal.Mobile.Models.NavigationParameters;
using TelroVo.Legal.Mobile.Services;
using TelroVo.Legal.Mobile.ViewModels.WKViewModels;

namespace TelroVo.Legal.Mobile.ViewModels
{
    public class OfficeMemberSelectorViewModel : WKViewModelSearchLegalBase
    {
        private readonly CaseService caseService;
        private readonly ITranslationService translationService;

        #region Private Properties
        /// <summary>
        /// Key copied from the navigation parameter and echoed back unchanged inside the
        /// OfficeMemberSelectorMessage.
        /// </summary>
        string idSelector;
        bool hasMoreList = false;
        int selectedCategoryFilterSegmentedIndex = 0;
        bool isBusyOfficeMembers = false;
        bool isVisibleOfficeMembers = false;
        bool isBusyIdentityGroups = false;
        bool isVisibleIdentityGroups = false;
        /// <summary>
        /// Ids of the member or group already chosen when the page opened; OnSelectedItemAsync
        /// compares against them to skip sending a message when the choice did not change.
        /// </summary>
        long? selectedItemId = null;
        long? selectedItemGroupId = null;
        /// <summary>
        /// One-shot gate that stays true until the groups tab is first shown;
        /// LoadIdentityGroupsAsync returns early while it is true, so groups are not fetched before
        /// the user opens that tab.
        /// </summary>
        bool loadSecondTabWhenVisibleOnlyFirstTime = true;
        #endregion

        #region Public Properties
        public bool HasMoreList
        {
            get => hasMoreList;
            set => SetProperty(ref hasMoreList, value);
        }
        public int SelectedCategoryFilterSegmentedIndex
        {
            get => selectedCategoryFilterSegmentedIndex;
            set
            {
                // SetProperty returns true only when the index actually changes, so reselecting
                // the current tab neither toggles visibility nor reloads.
                if (SetProperty(ref selectedCategoryFilterSegmentedIndex, value) == true)
                {
                    IsVisibleOfficeMembers = selectedCategoryFilterSegmentedIndex == 0;
                    IsVisibleIdentityGroups = selectedCategoryFilterSegmentedIndex == 1;
                    // The flag is cleared before the call because LoadIdentityGroupsAsync returns
                    // at once while it is still true; the call is not awaited, and the loader
                    // catches its own exceptions.
                    if (selectedCategoryFilterSegmentedIndex == 1 && loadSecondTabWhenVisibleOnlyFirstTime == true)
                    {
                        loadSecondTabWhenVisibleOnlyFirstTime = false;
                        _ = LoadIdentityGroupsAsync(true);
                    }
                }
            }
        }
        public IAsyncRelayCommand<SelectionChangedEventArgs> CategoryFiltersSegmentedCommand { get; }

        public ObservableCollection<SfSegmentItem> CategoryFiltersSegmented { get; set; } = new ObservableCollection<SfSegmentItem>();

        public bool IsBusyOfficeMembers
        {
            get => isBusyOfficeMembers;
            set => SetProperty(ref isBusyOfficeMembers, value);
        }
        public bool IsVisibleOfficeMembers
        {
            get => isVisibleOfficeMembers;
            set => SetProperty(ref isVisibleOfficeMembers, value);
        }

        /// <summary>
        /// The list belongs to CaseService, which fills it during searches; totals are also read
        /// from the service, so the loaders raise OnPropertyChanged for them after each search.
        /// </summary>
        public ObservableCollection<Identity> OfficeMembers => caseService.OfficeMembers;

        public int OfficeMembersTotalCount => caseService.TotalOfficeMembers;

        /// <summary>
        /// Starts at -1 and is set by LoadOfficeMembersAsync to 5 or back to -1 depending on the
        /// search result.
        /// </summary>
        int remainingItemsOfficeMembersThreshold = -1;
        public int RemainingItemsOfficeMembersThreshold
        {
            get => remainingItemsOfficeMembersThreshold;
            set => SetProperty(ref remainingItemsOfficeMembersThreshold, value);
        }
        public IAsyncRelayCommand LoadMoreOfficeMembersCommand { get; }

        public bool IsBusyIdentityGroups
        {
            get => isBusyIdentityGroups;
            set => SetProperty(ref isBusyIdentityGroups, value);
        }
        public bool IsVisibleIdentityGroups
        {
            get => isVisibleIdentityGroups;
            set => SetProperty(ref isVisibleIdentityGroups, value);
        }

        public ObservableCollection<IdentityGroup> IdentityGroups => caseService.IdentityGroups;

        public int IdentityGroupsTotalCount => caseService.TotalIdentityGroups;

        int remainingItemsIdentityGroupsThreshold = -1;
        public int RemainingItemsIdentityGroupsThreshold
        {
            get => remainingItemsIdentityGroupsThreshold;
            set => SetProperty(ref remainingItemsIdentityGroupsThreshold, value);
        }
        public IAsyncRelayCommand LoadMoreIdentityGroupsCommand { get; }
        #endregion

        public OfficeMemberSelectorViewModel(CaseService caseService, ITranslationService translationService)
        {
            this.caseService = caseService;
            this.translationService = translationService;

            // Use possible only search, not entry
            IsOnlySearch = true;

            // Both load-more commands pass hasSpinner: false and call the loaders without clear,
            // so the list is not reset, and the loaders set their own IsBusy flags while they run.
            LoadMoreOfficeMembersCommand = new AsyncRelayCommand(async () => await ExecuteAsync(async () =>
            {
                await LoadOfficeMembersAsync();
            }, hasSpinner: false));

            LoadMoreIdentityGroupsCommand = new AsyncRelayCommand(async () => await ExecuteAsync(async () =>
            {
                await LoadIdentityGroupsAsync();
            }, hasSpinner: false));

            CategoryFiltersSegmentedCommand = new AsyncRelayCommand<SelectionChangedEventArgs>(CategoryFiltersSegmentedAsync);

            // Added title for window and entry
            Title = translationService.GetString("General.Search.SelectOfficeMember");

            // Added placeholder search
            PlaceholderSearchText = translationService.GetString("General.Search");

            SetDataView();
        }

        #region Command
        Task CategoryFiltersSegmentedAsync(SelectionChangedEventArgs selectedSegmented)
        {
            return Task.CompletedTask;
        }

        void SetDataView()
        {
            // Categories search segmented button 
            CategoryFiltersSegmented = new ObservableCollection<SfSegmentItem>()
            {
                new SfSegmentItem() {Text = translationService.GetString("General.Filter.Cateogry.OfficeMembers"), AutomationId = FollowUpCategoryFilter.AssignedToMe.ToString()},
                new SfSegmentItem() {Text = translationService.GetString("General.Filter.Cateogry.Groups"), AutomationId = FollowUpCategoryFilter.CreatedByMe.ToString()},
            };
            SelectedCategoryFilterSegmentedIndex = 0;
            // The field already starts at 0, so the assignment above leaves it unchanged,
            // SetProperty returns false and the setter skips its visibility update; this line sets
            // the first tab visible explicitly.
            IsVisibleOfficeMembers = true;
        }
        #endregion

        #region Overrides
        public override async void OnEntered(object parameter)
        {
            // Once isLoaded is true, re-entering skips both parameter handling and loading,
            // keeping the current lists and search text.
            if (isLoaded == true)
                return;

            if (parameter is OfficeMemberSelectorParameter officeMemberSelectorParameter)
            {
                if (officeMemberSelectorParameter?.SelectedItem != null)
                {
                    selectedItemId = officeMemberSelectorParameter.SelectedItem.Id;
                    // Joins the non-empty name parts with single spaces, e.g. first name A, empty
                    // middle name, last name B gives "A B"; the result becomes the search text, so
                    // the list opens filtered to the current member.
                    var fullName = string.Empty;
                    if (string.IsNullOrEmpty(officeMemberSelectorParameter.SelectedItem.FirstName) == false)
                        fullName += officeMemberSelectorParameter.SelectedItem.FirstName;
                    if (string.IsNullOrEmpty(officeMemberSelectorParameter.SelectedItem.MiddleName) == false)
                        fullName += $" {officeMemberSelectorParameter.SelectedItem.MiddleName}";
                    if (string.IsNullOrEmpty(officeMemberSelectorParameter.SelectedItem.LastName) == false)
                        fullName += $" {officeMemberSelectorParameter.SelectedItem.LastName}";

                    if (string.IsNullOrEmpty(fullName) == false)
                        SearchText = fullName;
                }
                else if (officeMemberSelectorParameter?.SelectedGroup != null)
                {
                    selectedItemGroupId = officeMemberSelectorParameter.SelectedGroup.Id;
                    // Moving to tab 1 here runs the setter's one-time groups load, but HasMoreList
                    // is copied from the parameter only below, so that call is checked against the
                    // earlier HasMoreList value; OnLoadItemsAsync then loads groups again with the
                    // gate flag already cleared.
                    SelectedCategoryFilterSegmentedIndex = 1;

                    SearchText = officeMemberSelectorParameter.SelectedGroup.Name;
                }
                HasMoreList = officeMemberSelectorParameter.HasMoreList;
                idSelector = officeMemberSelectorParameter.IdSelector;
            }

            await ExecuteAsync(async () =>
            {
                await OnLoadItemsAsync(true);
            });

            base.OnEntered(parameter);
        }

        async Task LoadOfficeMembersAsync(bool clear = false)
        {
            try
            {
                IsBusyOfficeMembers = true;

                // The service returns a bool: true sets the remaining-items threshold to 5, false
                // sets it to -1; the total count is re-announced because it is read from the
                // service.
                if (await caseService.SearchIdentitiesOnlyOfficeMembersAsync(fullTextFilter: SearchText, clear: clear) == true)
                    RemainingItemsOfficeMembersThreshold = 5;
                else
                    RemainingItemsOfficeMembersThreshold = -1;
                OnPropertyChanged(nameof(OfficeMembersTotalCount));
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
            finally
            {
                IsBusyOfficeMembers = false;
            }
        }

        async Task LoadIdentityGroupsAsync(bool clear = false)
        {
            try
            {
                // Groups load only when the caller enabled them through HasMoreList and the groups
                // tab has been shown at least once.
                if (HasMoreList == false || loadSecondTabWhenVisibleOnlyFirstTime == true)
                    return;

                IsBusyIdentityGroups = true;

                if (await caseService.SearchGroupsAsync(fullTextFilter: SearchText, organizational: false, clear: clear) == true)
                    RemainingItemsIdentityGroupsThreshold = 5;
                else
                    RemainingItemsIdentityGroupsThreshold = -1;
                OnPropertyChanged(nameof(IdentityGroupsTotalCount));
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
            finally
            {
                IsBusyIdentityGroups = false;
            }
        }

        protected override Task OnSelectedItemAsync(object obj)
        {
            // Starts as changed and becomes false only when the tapped Identity or IdentityGroup
            // has the same Id as the one received on entry, e.g. preselected member 42 tapped
            // again sends no message, but the page still goes back.
            bool modified = true;

            if (obj is Identity iden == true && iden is not null)
                if (iden.Id == selectedItemId)
                    modified = false;

            if (obj is IdentityGroup gro == true && gro is not null)
                if (gro.Id == selectedItemGroupId)
                    modified = false;

            if (modified == true)
                Messenger.Send(new OfficeMemberSelectorMessage(new OfficeMemberSelectorParameter(idSelector, obj)));

            return NavigationService.GoBackAsync();
        }

        protected async override Task OnLoadItemsAsync(bool clear = false, CancellationToken cancellationToken = default)
        {
            // Runs both loaders concurrently and always clears, whatever value of clear is passed;
            // the groups loader returns at once unless its gate conditions hold.
            await Task.WhenAll(LoadOfficeMembersAsync(true), LoadIdentityGroupsAsync(true));
        }

        #endregion
    }
}
