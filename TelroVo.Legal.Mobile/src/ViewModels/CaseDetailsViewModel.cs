/*
 * Drives a case details screen made of tabs, a side drawer and navigation commands. OnActivating
 * reads the case and starting tab from CaseNavigationParameters. It then rebuilds the tab
 * collection (a Details tab, plus a SubCases tab only when the case contains sub-cases) and sets
 * the header layout. OnEntered then loads case details and sub-case data through CaseService, but
 * skips the load while isLoaded is true. TabSelectedIndex keeps each tab's Selected flag in step
 * with the chosen index, and each command that navigates first checks view authorization on a
 * case.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using DevExpress.XamarinForms.Navigation;
using Microsoft.Toolkit.Mvvm.Input;
using TinyHelpers.Extensions;
using TelroVo.Core.Mobile.Abstractions.Helpers;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Models.NavigationParameters;
using TelroVo.Legal.Mobile.Models.TabViewModel;
using TelroVo.Legal.Mobile.Services;
using Xamarin.Forms;
using Color = Xamarin.Forms.Color;

namespace TelroVo.Legal.Mobile.ViewModels
{
    public class CaseDetailsViewModel : WKViewModels.WKViewModelLegalBase
    {
        protected readonly CaseService caseService;
        protected readonly IAuthorizationService authorizationService;

        private bool isBusyDetails;
        private bool isBusySubcases;
        private bool showTitleGeneral;
        private bool showCourtInfo;
        private bool isSelectedItemIndicatorVisible;
        private double headerPanelIndent;
        private ContentAlignment headerPanelContentAlignment;
        private Thickness itemHeaderPadding;
        private Color selectedItemHeaderTextColor;
        private Case selectedCase;
        private CaseDetailsItemTabView selectedCaseDetailsItemTabView;
        private bool isDrawerOpened;
        private int tabSelectedIndex;

        /// <summary>
        /// Backing field for CasesDetailsItemTabView. OnActivating clears and refills this same
        /// instance rather than replacing it, so bindings to the collection see the new tabs.
        /// </summary>
        public ObservableCollection<CaseDetailsItemTabView> casesDetailsItemTabView = new ObservableCollection<CaseDetailsItemTabView>();
        /// <summary>
        /// Starts as an empty instance, and OnActivating resets it to one, so the view binds to a
        /// non-null object before details load and keeps the empty one if loading fails.
        /// </summary>
        private CaseDetails caseDetails = new CaseDetails();
        private bool showToolBarCustom = true;

        public bool IsBusyDetails
        {
            get => isBusyDetails;
            set => SetProperty(ref isBusyDetails, value);
        }

        public bool IsBusySubcases
        {
            get => isBusySubcases;
            set => SetProperty(ref isBusySubcases, value);
        }

        public ObservableCollection<CaseDetailsItemTabView> CasesDetailsItemTabView
        {
            get => casesDetailsItemTabView;
            set => SetProperty(ref casesDetailsItemTabView, value);
        }

        public CaseDetails CaseDetails
        {
            get => caseDetails;
            set => SetProperty(ref caseDetails, value);
        }

        public bool ShowToolBarCustom
        {
            get => showToolBarCustom;
            set => SetProperty(ref showToolBarCustom, value);
        }

        public bool ShowTitleGeneral
        {
            get => showTitleGeneral;
            set => SetProperty(ref showTitleGeneral, value);
        }

        public bool ShowCourtInfo
        {
            get => showCourtInfo;
            set => SetProperty(ref showCourtInfo, value);
        }

        public bool IsSelectedItemIndicatorVisible
        {
            get => isSelectedItemIndicatorVisible;
            set => SetProperty(ref isSelectedItemIndicatorVisible, value);
        }

        public double HeaderPanelIndent
        {
            get => headerPanelIndent;
            set => SetProperty(ref headerPanelIndent, value);
        }

        public ContentAlignment HeaderPanelContentAlignment
        {
            get => headerPanelContentAlignment;
            set => SetProperty(ref headerPanelContentAlignment, value);
        }

        public Thickness ItemHeaderPadding
        {
            get => itemHeaderPadding;
            set => SetProperty(ref itemHeaderPadding, value);
        }

        public Color SelectedItemHeaderTextColor
        {
            get => selectedItemHeaderTextColor;
            set => SetProperty(ref selectedItemHeaderTextColor, value);
        }

        /// <summary>
        /// Reads straight through to the service's collection. LoadSubCaseDetailsAsync ignores the
        /// service call's return value, so this property is how the view reaches sub-case data
        /// here.
        /// </summary>
        public ObservableCollection<Case> SubCases => caseService.SubCases;

        public Case SelectedCase
        {
            get => selectedCase;
            set => SetProperty(ref selectedCase, value);
        }

        public CaseDetailsItemTabView SelectedCaseDetailsItemTabView
        {
            get => selectedCaseDetailsItemTabView;
            set => SetProperty(ref selectedCaseDetailsItemTabView, value);
        }

        public bool IsDrawerOpened
        {
            get => isDrawerOpened;
            set => SetProperty(ref isDrawerOpened, value);
        }

        public int TabSelectedIndex
        {
            get => tabSelectedIndex;
            set
            {
                // Selected flags change only when the index really changed and points at an
                // existing tab. Example: with only the Details tab (Count 1), setting 1 stores the
                // index but skips the update, so no tab's flag changes.
                if (SetProperty(ref tabSelectedIndex, value) && casesDetailsItemTabView != null && CasesDetailsItemTabView.Count > tabSelectedIndex)
                {
                    ChangeAppareanceTabsCustom(CasesDetailsItemTabView[value].Id);
                }
            }
        }

        public IAsyncRelayCommand<CaseDetailsItemTabView> ChangeSelectedTabCommand { get; }

        public IAsyncRelayCommand GotoCaseCommand { get; }

        public IAsyncRelayCommand<Case> GotoOverviewCommand { get; }

        public IAsyncRelayCommand GotoDetailsCommand { get; }

        public IAsyncRelayCommand HideMenuCommand { get; }

        public IAsyncRelayCommand GotoSubCasesCommand { get; }

        public IAsyncRelayCommand GotoEditCommand { get; }

        public IAsyncRelayCommand<Case> OpenMenuCommand { get; }

        public CaseDetailsViewModel(CaseService caseService, IAuthorizationService authorizationService)
        {
            this.caseService = caseService;
            this.authorizationService = authorizationService;

            ChangeSelectedTabCommand = new AsyncRelayCommand<CaseDetailsItemTabView>(ChangeSelectedTabAsync);
            GotoDetailsCommand = new AsyncRelayCommand(GotoDetailsAsync);
            HideMenuCommand = new AsyncRelayCommand(HideMenuAsync);
            GotoSubCasesCommand = new AsyncRelayCommand(GotoSubCasesAsync);
            GotoCaseCommand = new AsyncRelayCommand(GotoCaseAsync);
            GotoOverviewCommand = new AsyncRelayCommand<Case>(GotoOverviewAsync);
            GotoEditCommand = new AsyncRelayCommand(GotoEditAsync);
            OpenMenuCommand = new AsyncRelayCommand<Case>(OpenMenuAsync);

            // SetDataView runs while the tab collection is still empty, and tabSelectedIndex
            // already defaults to 0, so setting it to 0 there raises no change; tabs appear only
            // in OnActivating.
            SetView();
            SetDataView();
        }

        private void SetView()
        {
        }

        private void SetDataView()
        {
            // Gives later code a non-null case when no CaseNavigationParameters have arrived yet.
            if (SelectedCase == null)
            {
                SelectedCase = new Case();
            }

            IsDrawerOpened = false;
            TabSelectedIndex = 0;
        }

        protected virtual async Task LoadCaseDetailsAsync(long caseId)
        {
            try
            {
                // If this throws, CaseDetails keeps its previous value, and the error goes to
                // ShowErrorAsync instead of propagating, so OnEntered still goes on to load
                // sub-cases.
                CaseDetails = await caseService.GetCaseDetailsAsync(caseId);
                var showCourtInfoVisibility = SetShowCourtInfoVisibility(CaseDetails);
                // Both flags always get the same value, so the general title shows only when there
                // is court information to show.
                ShowCourtInfo = showCourtInfoVisibility;
                ShowTitleGeneral = showCourtInfoVisibility;
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex, null, false);
            }
        }

        /// <summary>
        /// Returns true when CourtCase exists and at least one court field carries data: a
        /// non-empty string or a CourtInstance with a value. Example: CourtName empty but
        /// CourtCaseNumber filled gives true; all strings null or empty with no CourtInstance gives
        /// false, as does a null caseDetails or CourtCase.
        /// </summary>
        protected virtual bool SetShowCourtInfoVisibility(CaseDetails caseDetails)
        {
            if (caseDetails?.CourtCase != null)
            {
                if (!string.IsNullOrEmpty(caseDetails.CourtCase.CourtName)
                    || !string.IsNullOrEmpty(caseDetails.CourtCase.CourtCaseNumber)
                    || !string.IsNullOrEmpty(caseDetails.CourtCase.InstructorJudge)
                    || !string.IsNullOrEmpty(caseDetails.CourtCase.CourtSection)
                    || !string.IsNullOrEmpty(caseDetails.CourtCase.CaseConstitution)
                    || caseDetails.CourtCase.CourtInstance.HasValue
                    || !string.IsNullOrEmpty(caseDetails.CourtCase.OriginatingProcess)
                    || !string.IsNullOrEmpty(caseDetails.CourtCase.TrialStatus))
                {
                    return true;
                }
            }

            return false;
        }

        private async Task LoadSubCaseDetailsAsync(long caseId, Guid groupId)
        {
            try
            {
                // Errors are handled the same way as in LoadCaseDetailsAsync, so a failure here
                // only shows a message.
                await caseService.GetSubCaseDetailsAsync(caseId, groupId);
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex, null, false);
            }
        }

        private Task ChangeSelectedTabAsync(CaseDetailsItemTabView caseDetailsItemTabView)
        {
            // The tab's Id is cast to an int and used as a position in CasesDetailsItemTabView. It
            // selects the right tab only while each Id's numeric value matches the order
            // OnActivating adds tabs: Details first, SubCases second.
            TabSelectedIndex = (int)caseDetailsItemTabView.Id;
            return Task.CompletedTask;
        }

        private Task ChangeAppareanceTabsCustom(CaseDetailsItemTabView.CaseDetailsItemType caseDetailsItemTabViewId)
        {
            // Every tab's flag is rewritten: true where the Id matches, false for the rest.
            CasesDetailsItemTabView.ForEach(t => t.Selected = t.Id == caseDetailsItemTabViewId);
            return Task.CompletedTask;
        }

        private Task OpenMenuAsync(Case selectedCase)
        {
            // The drawer's commands act on SelectedCase, so the case is stored before the drawer
            // opens.
            SelectedCase = selectedCase;
            OpenShowMenu(true);
            return Task.CompletedTask;
        }

        public override void OnActivating(object parameter)
        {
            if (parameter is CaseNavigationParameters navigationParameters)
            {
                SelectedCase = navigationParameters.Case;
                CaseDetails = new CaseDetails();

                // Clearing first keeps repeated activations from piling up tabs. The Details tab
                // starts selected only when the requested TabIndex is 0.
                CasesDetailsItemTabView.Clear();
                CasesDetailsItemTabView.Add(new CaseDetailsItemTabView(CaseDetailsItemTabView.CaseDetailsItemType.Details, TranslationService.GetString("CaseDetail.CaseDetailsMobile", null), navigationParameters.TabIndex == 0, SelectedCase.ContainsSubCases));

                // With a SubCases tab, headers align to the end with no padding and a visible
                // selection indicator. With only Details, they align to the start with 56 left
                // padding and no indicator, and the selected text color comes from a different
                // style key.
                if (SelectedCase.ContainsSubCases)
                {
                    SelectedItemHeaderTextColor = Utilities.GetColorFromStyleKey("TabViewSelectedItemHeaderTextColor");
                    HeaderPanelIndent = 56;
                    HeaderPanelContentAlignment = ContentAlignment.End;
                    ItemHeaderPadding = new Thickness(0, 0, 0, 0);
                    IsSelectedItemIndicatorVisible = true;
                    CasesDetailsItemTabView.Add(new CaseDetailsItemTabView(CaseDetailsItemTabView.CaseDetailsItemType.SubCases, TranslationService.GetString("CaseDetail.SubCasesMobile", null), navigationParameters.TabIndex == 1, true));
                }
                else
                {
                    SelectedItemHeaderTextColor = Utilities.GetColorFromStyleKey("TabViewItemHeaderTextColor");
                    HeaderPanelIndent = 56;
                    HeaderPanelContentAlignment = ContentAlignment.Start;
                    ItemHeaderPadding = new Thickness(56, 0, 0, 0);
                    IsSelectedItemIndicatorVisible = false;
                }

                // This is set after the tabs exist so the setter's Count check can pass. If
                // TabIndex equals the current index, no change is raised and the flags keep what
                // the tab constructors set, which already match TabIndex.
                TabSelectedIndex = navigationParameters.TabIndex;
            }

            base.OnActivating(parameter);
        }

        public override async void OnEntered(object parameter)
        {
            // When isLoaded is true, nothing reloads and base.OnEntered is not called either.
            if (isLoaded)
            {
                return;
            }

            await ExecuteAsync(async () =>
            {
                if (SelectedCase != null)
                {
                    // Details load before sub-cases, one after the other, using the case from
                    // OnActivating or the placeholder set in the constructor.
                    await LoadCaseDetailsAsync(SelectedCase.Id);
                    await LoadSubCaseDetailsAsync(SelectedCase.Id, SelectedCase.GroupId);
                }
            }, true, false);

            base.OnEntered(parameter);
        }

        private void OpenShowMenu(bool isVisible)
        {
            IsDrawerOpened = isVisible;
        }

        private Task HideMenuAsync()
        {
            OpenShowMenu(false);
            return Task.CompletedTask;
        }

        private async Task GotoDetailsAsync()
        {
            await ExecuteAsync(async () =>
            {
                // The result goes into IsOpenedNotAuthorized; when true, the method stops here, so
                // nothing navigates and the drawer stays open.
                IsOpenedNotAuthorized = await authorizationService.CheckAuthorizationAsync(SelectedCase.Id, "Case", "View");
                if (IsOpenedNotAuthorized)
                {
                    return;
                }

                // Reopens the CaseDetails screen for the same case on tab 0. The drawer closes
                // only after navigation completes.
                await NavigationService.NavigateToAsync("CaseDetails", new CaseNavigationParameters(SelectedCase, 0, false, null));
                OpenShowMenu(false);
            }, false, true);
        }

        private async Task GotoSubCasesAsync()
        {
            await ExecuteAsync(async () =>
            {
                IsOpenedNotAuthorized = await authorizationService.CheckAuthorizationAsync(SelectedCase.Id, "Case", "View");
                if (IsOpenedNotAuthorized)
                {
                    return;
                }

                // Same as GotoDetailsAsync but opens the screen on tab 1, the SubCases position.
                await NavigationService.NavigateToAsync("CaseDetails", new CaseNavigationParameters(SelectedCase, 1, false, null));
                OpenShowMenu(false);
            }, false, true);
        }

        private async Task GotoOverviewAsync(Case selectedCase)
        {
            await ExecuteAsync(async () =>
            {
                // The check and the navigation both use the selectedCase parameter.
                IsOpenedNotAuthorized = await authorizationService.CheckAuthorizationAsync(selectedCase.Id, "Case", "View");
                if (IsOpenedNotAuthorized)
                {
                    return;
                }

                // The overview receives only the case Id, not the Case object, with tab index 0.
                await ExecuteWithLoadingAsync(async () =>
                {
                    await NavigationService.NavigateToAsync("CaseOverview", new CaseNavigationParameters(selectedCase.Id, 0, true, null));
                });
            }, false, false);
        }

        private async Task GotoCaseAsync()
        {
            await ExecuteAsync(async () =>
            {
                // Unlike GotoOverviewAsync, this uses SelectedCase, the case set by OpenMenuAsync
                // or OnActivating.
                IsOpenedNotAuthorized = await authorizationService.CheckAuthorizationAsync(SelectedCase.Id, "Case", "View");
                if (IsOpenedNotAuthorized)
                {
                    return;
                }

                await ExecuteWithLoadingAsync(async () =>
                {
                    await NavigationService.NavigateToAsync("CaseOverview", new CaseNavigationParameters(SelectedCase.Id, 0, true, null));
                });
            }, false, false);
        }

        private Task GotoEditAsync()
        {
            return Task.CompletedTask;
        }
    }
}
