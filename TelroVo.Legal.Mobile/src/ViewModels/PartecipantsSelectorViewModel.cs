/*
 * Lets the user build a list of appointment participants from a tree that AppointmentService loads
 * for an optional case id, filtered by SearchText. OnEntered seeds SelectIdentities with the
 * participants already chosen, stores the selector key and case id, then loads the tree. Tapping a
 * member adds it, tapping any other entry adds its group members, and both skip duplicates by
 * MemberIdentityId; OnRemoveFilterAsync takes entries out. Confirming sends a copy of the
 * selection in PartecipantSelectorMessage and navigates back, and IsSpinnerVisible keeps confirm
 * and back from running while another guarded action is in progress.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using TelroVo.Core.Mobile.Abstractions.Models.Common;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Legal.Mobile.Messaging;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Models.NavigationParameters;
using TelroVo.Legal.Mobile.Services;
using TelroVo.Legal.Mobile.ViewModels.WKViewModels;
using Microsoft.Extensions.Logging;
using Microsoft.Toolkit.Mvvm.Input;
using Microsoft.Toolkit.Mvvm.Messaging;
using TelroVo.Legal.Mobile.Models.Participant;

namespace TelroVo.Legal.Mobile.ViewModels
{
    public class PartecipantsSelectorViewModel : WKViewModelSearchLegalBase
    {
        private readonly AppointmentService appointmentService;
        /// <summary>
        /// idSelector and caseId come from the navigation parameter and are passed back unchanged
        /// in the confirmation message.
        /// </summary>
        string idSelector;
        long? caseId;

        bool isVisiblePartecipants = false;

        public int PartecipantsTotalCount;

        public bool IsVisiblePartecipants
        {
            get => isVisiblePartecipants;
            set => SetProperty(ref isVisiblePartecipants, value);
        }

        public IEnumerable<RootTreeViewItemBase<RootTreeViewItemBase<GeneralParticipant>>> PartecipantsSelector => appointmentService.PartecipantsSelector;

        int remainingItemsPartecipantsThreshold = -1;
        public int RemainingItemsPartecipantsThreshold
        {
            get => remainingItemsPartecipantsThreshold;
            set => SetProperty(ref remainingItemsPartecipantsThreshold, value);
        }

        /// <summary>
        /// Working selection shown to the user; confirming sends a copy of it rather than this
        /// collection.
        /// </summary>
        public ObservableCollection<GeneralParticipant> SelectIdentities { get; set; } = new ObservableCollection<GeneralParticipant>();

        public PartecipantsSelectorViewModel(AppointmentService appointmentService)
        {
            this.appointmentService = appointmentService;

            Title = TranslationService.GetString("PartecipantsSelector.Title");

            SetDataView();
        }

        #region Command
        void SetDataView()
        {
        }
        #endregion

        #region Overrides
        public override async void OnEntered(object parameter)
        {
            // Once isLoaded is true, re-entry returns here, so the parameter's participants are
            // not added to SelectIdentities a second time.
            if (isLoaded == true)
                return;

            if (parameter is PartecipantsSelectorParameter partecipantsSelectorParameter)
            {
                foreach (var item in partecipantsSelectorParameter.GeneralParticipants)
                    SelectIdentities.Add(item);
                this.idSelector = partecipantsSelectorParameter.IdSelector;
                this.caseId = partecipantsSelectorParameter.CaseId;
            }

            await ExecuteAsync(async () =>
            {
                await OnLoadItemsAsync(true);
            });

            base.OnEntered(parameter);
        }

        async Task LoadPartecipantsAsync(bool clear = false)
        {
            try
            {
                // With no case, blank search text and on first start, the service data is cleared
                // instead of queried and the threshold keeps its value; otherwise a true result
                // sets the threshold to 5 and false sets it to -1.
                if (caseId == null && string.IsNullOrWhiteSpace(SearchText) == true && IsFirstStart == true)
                {
                    appointmentService.ClearParticipants();
                }
                else if (await appointmentService.GetPartecipantsAsync(caseId, SearchText) == true)
                    RemainingItemsPartecipantsThreshold = 5;
                else
                    RemainingItemsPartecipantsThreshold = -1;
                // PartecipantsSelector reads the service's data, so the binding is refreshed after
                // either path.
                OnPropertyChanged(nameof(PartecipantsSelector));
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
        }

        protected override async Task OnSelectedItemAsync(object obj)
        {
            try
            {
                IsSpinnerVisible = true;
                // Pauses 100 ms after raising the spinner before doing the work; confirm and back
                // use the same pause.
                await Task.Delay(100);
                if (obj is GeneralParticipant generalParticipant)
                {
                    // Example: tapping a group whose members have ids 1 and 2 while id 1 is
                    // already selected adds only member 2; the group entry itself is not added.
                    if (generalParticipant.GeneralType == TypeGeneralPartecipant.Member)
                    {
                        if (SelectIdentities.Any(it => it.MemberIdentityId == generalParticipant.MemberIdentityId) == false)
                            SelectIdentities.Add(generalParticipant);
                    }
                    else
                    {
                        foreach (var item in generalParticipant.GroupMembers)
                        {
                            if (SelectIdentities.Any(it => it.MemberIdentityId == item.MemberIdentityId) == false)
                                SelectIdentities.Add(item);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
            finally
            {
                IsSpinnerVisible = false;
            }
        }

        protected async override Task OnLoadItemsAsync(bool clear = false, CancellationToken cancellationToken = default)
        {
            await LoadPartecipantsAsync(clear);
        }

        protected async override Task OnRemoveFilterAsync(object obj)
        {
            try
            {
                IsSpinnerVisible = true;
                if (obj is GeneralParticipant generalParticipant)
                {
                    // Iterates over a ToList snapshot, because removing from SelectIdentities
                    // while enumerating it directly would throw; each entry whose MemberIdentityId
                    // matches triggers removal of the passed instance.
                    foreach (var item in SelectIdentities.ToList())
                    {
                        if (item.MemberIdentityId == generalParticipant.MemberIdentityId)
                            SelectIdentities.Remove(generalParticipant);
                    }
                }
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
            finally
            {
                IsSpinnerVisible = false;
            }
        }

        protected async override Task OnConfirmSelectionAsync()
        {
            // Returns while another spinner-guarded action is running, so a repeated tap cannot
            // send a second message or navigate back twice.
            if (IsSpinnerVisible == true)
                return;
            try
            {
                IsSpinnerVisible = true;
                await Task.Delay(100);

                // Copies the selection into a new collection so the receiver does not hold this
                // view model's SelectIdentities.
                var lcResuls = new ObservableCollection<GeneralParticipant>();
                foreach (var item in SelectIdentities)
                {
                    lcResuls.Add(item);
                }
                Messenger.Send(new PartecipantSelectorMessage(new PartecipantsSelectorParameter(lcResuls, idSelector, caseId, true)));

                await NavigationService.GoBackAsync();
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
            finally
            {
                IsSpinnerVisible = false;
            }
        }

        public async override Task OnBackButtonPressedAsync()
        {
            // Uses the same spinner guard as confirmation, so back is ignored while a selection,
            // removal or confirm is running.
            if (IsSpinnerVisible == true)
                return;
            try
            {
                IsSpinnerVisible = true;
                await Task.Delay(100);
                await NavigationService.GoBackAsync();
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
            finally
            {
                IsSpinnerVisible = false;
            }
        }
        #endregion
    }
}
