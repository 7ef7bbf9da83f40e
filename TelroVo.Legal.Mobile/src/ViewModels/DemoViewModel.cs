/*
 * View model for a demo form with four bound text fields, a status drop-down menu, and identity,
 * case and participant pickers. Each field has its own validation command, and ConfirmAsync runs
 * all four validators in field order. It sets the Error* texts and records in SelectedScrollKey
 * the layout key of the first field that fails, or shows a sample server message when none fail.
 * Identity, case and participant choices arrive as messenger messages, and the handlers registered
 * in the constructor copy them into the combo-box properties. The menu keeps exactly one MenuItems
 * entry Selected and mirrors it in ComboBoxSelectedItem.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Toolkit.Mvvm.Input;
using TelroVo.Legal.Mobile.Messaging;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Models.NavigationParameters;
using TelroVo.Legal.Mobile.Models.Participant;
using TelroVo.Legal.Mobile.ViewModels.WKViewModels;
using TinyHelpers.Extensions;
using System.Collections.ObjectModel;
using Microsoft.Toolkit.Mvvm.Messaging;
using Xamarin.Forms;
using Microsoft.Toolkit.Mvvm.ComponentModel;
using Xamarin.Essentials;
using MenuItem = TelroVo.Legal.Mobile.Models.MenuItem;


namespace TelroVo.Legal.Mobile.ViewModels
{
    public class DemoViewModel : WKViewModelLegalBase
    {
        /// <summary>
        /// Like the other page-open flags, this changes only through its property, whose
        /// SetProperty call raises a change notification only when the value differs.
        /// </summary>
        bool isIdentitySearchPageOpen;
        public bool IsIdentitySearchPageOpen
        {
            get => isIdentitySearchPageOpen;
            set => SetProperty(ref isIdentitySearchPageOpen, value);
        }

        bool isCaseSearchPageOpen;
        public bool IsCaseSearchPageOpen
        {
            get => isCaseSearchPageOpen;
            set => SetProperty(ref isCaseSearchPageOpen, value);
        }

        bool isPartecipant1SearchPageOpen;
        public bool IsPartecipant1SearchPageOpen
        {
            get => isPartecipant1SearchPageOpen;
            set => SetProperty(ref isPartecipant1SearchPageOpen, value);
        }

        bool isPartecipant2SearchPageOpen;
        public bool IsPartecipant2SearchPageOpen
        {
            get => isPartecipant2SearchPageOpen;
            set => SetProperty(ref isPartecipant2SearchPageOpen, value);
        }

        /// <summary>
        /// Starts non-null so the identity and case message handlers can assign Selected without a
        /// null check. Assigning Selected changes the inner object, while assigning the property
        /// replaces the whole holder.
        /// </summary>
        GenericComboBoxSelection<Identity> selectedIdentityComboBox = new GenericComboBoxSelection<Identity>();

        bool openedAccordion;
        public bool OpenedAccordion
        {
            get => openedAccordion;
            set => SetProperty(ref openedAccordion, value);
        }

        public GenericComboBoxSelection<Identity> SelectedIdentityComboBox
        {
            get => selectedIdentityComboBox;
            set => SetProperty(ref selectedIdentityComboBox, value);
        }

        /// <summary>
        /// The participant message handler replaces this wholesale with the collection carried by
        /// the message, and the same applies to the second list below.
        /// </summary>
        ObservableCollection<GeneralParticipant> selectedPartecipant1ComboBox = new ObservableCollection<GeneralParticipant>();

        public ObservableCollection<GeneralParticipant> SelectedPartecipant1ComboBox
        {
            get => selectedPartecipant1ComboBox;
            set => SetProperty(ref selectedPartecipant1ComboBox, value);
        }

        ObservableCollection<GeneralParticipant> selectedPartecipant2ComboBox = new ObservableCollection<GeneralParticipant>();
        public ObservableCollection<GeneralParticipant> SelectedPartecipant2ComboBox
        {
            get => selectedPartecipant2ComboBox;
            set => SetProperty(ref selectedPartecipant2ComboBox, value);
        }

        /// <summary>
        /// True only while OpenedCaseSelectorAsync is between its start and the end of navigation.
        /// </summary>
        bool openedCaseSelector;

        public bool OpenedCaseSelector
        {
            get => openedCaseSelector;
            set => SetProperty(ref openedCaseSelector, value);
        }

        public IAsyncRelayCommand OpenCaseSelectorCommand { get; }
        public IAsyncRelayCommand UnselectedCaseSelectorCommand { get; }

        GenericComboBoxSelection<Case> selectedCaseComboBox = new GenericComboBoxSelection<Case>();
        public GenericComboBoxSelection<Case> SelectedCaseComboBox
        {
            get => selectedCaseComboBox;
            set => SetProperty(ref selectedCaseComboBox, value);
        }

        ///Menu
        bool visibleMenu;
        public bool VisibleMenu
        {
            get => visibleMenu;
            set => SetProperty(ref visibleMenu, value);
        }

        /// <summary>
        /// Mirrors the single MenuItems entry whose Selected is true. The constructor and
        /// SelectMenuItemAsync set both together so they stay in step.
        /// </summary>
        MenuItem<string> comboBoxSelectedItem;
        public MenuItem<string> ComboBoxSelectedItem
        {
            get => comboBoxSelectedItem;
            set => SetProperty(ref comboBoxSelectedItem, value);
        }

        IList<MenuItem<string>> menuItems;
        public IList<MenuItem<string>> MenuItems
        {
            get => menuItems;
            set => SetProperty(ref menuItems, value);
        }

        public IAsyncRelayCommand<MenuItem> MenuItemSelectCommand { get; }
        public IAsyncRelayCommand ShowMenuCommand { get; }
        public IAsyncRelayCommand HideMenuCommand { get; }

        /// <summary>
        /// Text0 to Text3 are the bound inputs, and each is checked by the ValidationTextNAsync
        /// method with the same number.
        /// </summary>
        string text0;
        public string Text0
        {
            get => text0;
            set => SetProperty(ref text0, value);
        }

        string text1;
        public string Text1
        {
            get => text1;
            set => SetProperty(ref text1, value);
        }

        string text2;
        public string Text2
        {
            get => text2;
            set => SetProperty(ref text2, value);
        }

        string text3;
        public string Text3
        {
            get => text3;
            set => SetProperty(ref text3, value);
        }

        /// <summary>
        /// Empty means no field failed. ConfirmAsync sets it to the layout key of the first failing
        /// field, for example "StackLayoutEmail" when only the email is invalid.
        /// </summary>
        string selectedScrollKey;
        public string SelectedScrollKey
        {
            get => selectedScrollKey;
            set => SetProperty(ref selectedScrollKey, value);
        }

        /// <summary>
        /// An empty string means no error for that field. Each validation method sets or clears its
        /// field's text.
        /// </summary>
        string errorText0;
        public string ErrorText0
        {
            get => errorText0;
            set => SetProperty(ref errorText0, value);
        }

        string errorText1;
        public string ErrorText1
        {
            get => errorText1;
            set => SetProperty(ref errorText1, value);
        }

        string errorText2;
        public string ErrorText2
        {
            get => errorText2;
            set => SetProperty(ref errorText2, value);
        }

        string errorText3;
        public string ErrorText3
        {
            get => errorText3;
            set => SetProperty(ref errorText3, value);
        }

        /// <summary>
        /// Set together with ErrorText3 so the accordion holding Text3 can show its error state.
        /// </summary>
        bool errorAccordion;
        public bool ErrorAccordion
        {
            get => errorAccordion;
            set => SetProperty(ref errorAccordion, value);
        }

        /// <summary>
        /// HideServerMessageAsync resets this to 0 along with an empty message, and ConfirmAsync
        /// sets it to 1 when every field passes.
        /// </summary>
        int serverMessageType;
        public int ServerMessageType
        {
            get => serverMessageType;
            set => SetProperty(ref serverMessageType, value);
        }

        string serverMessage;
        public string ServerMessage
        {
            get => serverMessage;
            set => SetProperty(ref serverMessage, value);
        }



        public IAsyncRelayCommand HideServerMessageCommand { get; }
        public IAsyncRelayCommand ValidationText0Command { get; }
        public IAsyncRelayCommand ValidationText1Command { get; }
        public IAsyncRelayCommand ValidationText2Command { get; }
        public IAsyncRelayCommand ValidationText3Command { get; }
        public IAsyncRelayCommand ConfirmCommand { get; }

        /// <summary>
        /// Creates every command and registers three message handlers with this instance as the
        /// recipient, so the handlers can update this view model's selections.
        /// </summary>
        public DemoViewModel()
        {
            ShowMenuCommand = new AsyncRelayCommand(async () => await SetVisibleMenuAsync(true));
            HideMenuCommand = new AsyncRelayCommand(async () => await SetVisibleMenuAsync(false));
            MenuItemSelectCommand = new AsyncRelayCommand<MenuItem>(SelectMenuItemAsync);

            ConfirmCommand = new AsyncRelayCommand(ConfirmAsync);
            HideServerMessageCommand = new AsyncRelayCommand(HideServerMessageAsync);
            ValidationText0Command = new AsyncRelayCommand(ValidationText0Async);
            ValidationText1Command = new AsyncRelayCommand(ValidationText1Async);
            ValidationText2Command = new AsyncRelayCommand(ValidationText2Async);
            ValidationText3Command = new AsyncRelayCommand(ValidationText3Async);

            OpenCaseSelectorCommand = new AsyncRelayCommand(OpenedCaseSelectorAsync);

            // Three fixed status options, with "Started" preselected.
            MenuItems = new List<MenuItem<string>>
            {
                new MenuItem<string>
                {
                    Selected = false,
                    Value = "To do",
                    Description = "To do",
                },
                new MenuItem<string>
                {
                    Selected = true,
                    Value = "Started",
                    Description = "Started",
                },
                new MenuItem<string>
                {
                    Selected = false,
                    Value = "Completed",
                    Description = "Completed",
                }
            };
            // First throws if no entry is Selected, so at least one item in the list above must
            // start selected.
            ComboBoxSelectedItem = MenuItems.Where(i => i.Selected).First();

            // Resets the selection to null first, so a message whose Value is not an Identity
            // clears the previous choice instead of leaving it in place.
            Messenger.Register<IdentitySelectorMessage>(this, (_, message) =>
            {
                if (message is not null)
                {
                    SelectedIdentityComboBox.Selected = null;
                    if (message.Value is Identity identity)
                    {
                        SelectedIdentityComboBox.Selected = identity;
                    }
                }
            }
             );

            Messenger.Register<CaseSelectorMessage>(this, (_, message) =>
            {
                // A null payload is ignored and keeps the previously selected case.
                var caseSelector = message.Value;

                if (caseSelector != null)
                {
                    SelectedCaseComboBox.Selected = caseSelector.SelectedItem;
                }
            });

            Messenger.Register<PartecipantSelectorMessage>(this, (_, message) =>
            {
                if (message is not null)
                {
                    var partecipantSelector = message.Value;

                    if (partecipantSelector != null)
                    {
                        // IdSelector decides which of the two participant lists the message fills.
                        // Messages with any other id change nothing.
                        if (partecipantSelector.IdSelector == "Timesheets_PartecipantsNoCase")
                        {
                            // Clearing empties the old collection object before the property is
                            // pointed at the incoming one.
                            SelectedPartecipant1ComboBox.Clear();
                            SelectedPartecipant1ComboBox = partecipantSelector.GeneralParticipants;
                        }

                        if (partecipantSelector.IdSelector == "Timesheets_PartecipantsCaseId")
                        {
                            SelectedPartecipant2ComboBox.Clear();
                            SelectedPartecipant2ComboBox = partecipantSelector.GeneralParticipants;
                        }
                    }
                }


            });
        }

        /// <summary>
        /// Marks the view busy and flags the selector as opening, then waits 200 ms before
        /// navigating to the CaseSelector route. Both flags are lowered once NavigateToAsync
        /// completes. A chosen case is applied by the CaseSelectorMessage handler in the
        /// constructor, not by this method.
        /// </summary>
        private async Task OpenedCaseSelectorAsync()
        {
            IsBusy = true;
            OpenedCaseSelector = true;
            await Task.Delay(200);

            await NavigationService.NavigateToAsync(nameof(Features.CaseSelector), true);
            OpenedCaseSelector = false;
            IsBusy = false;
        }

        /// <summary>
        /// Always returns true, so in ConfirmAsync the "StackLayoutSubject" key is never chosen.
        /// </summary>
        private Task<bool> ValidationText0Async()
        {
            ErrorText1 = string.Empty;

            return Task.FromResult(true);
        }

        /// <summary>
        /// Whitespace-only input such as "   " counts as empty and fails as mandatory.
        /// </summary>
        private Task<bool> ValidationText1Async()
        {
            if (string.IsNullOrWhiteSpace(Text1))
            {
                ErrorText1 = "This field is mandatory.";
                return Task.FromResult(false);
            }

            ErrorText1 = string.Empty;
            return Task.FromResult(true);
        }

        /// <summary>
        /// The mandatory check runs before the format check, so an empty field reports "mandatory"
        /// rather than a format error. Text such as "abc", which has no '@', fails the
        /// EmailAddressAttribute check.
        /// </summary>
        private Task<bool> ValidationText2Async()
        {
            if (string.IsNullOrWhiteSpace(Text2))
            {
                ErrorText2 = "This field is mandatory.";
                return Task.FromResult(false);
            }

            var emailCheck = new EmailAddressAttribute();
            // The whitespace test always holds here, because the branch above has already returned
            // for empty input.
            if (!string.IsNullOrWhiteSpace(Text2) && !emailCheck.IsValid(Text2))
            {
                ErrorText2 = "This field is not in the right format.";
                return Task.FromResult(false);
            }

            ErrorText2 = string.Empty;
            return Task.FromResult(true);
        }

        /// <summary>
        /// On failure it also opens the accordion so the error under it is visible. On success it
        /// clears only the error flag and leaves the accordion as the user set it.
        /// </summary>
        private Task<bool> ValidationText3Async()
        {
            if (string.IsNullOrWhiteSpace(Text3))
            {
                ErrorText3 = "This field is mandatory.";
                OpenedAccordion = true;
                ErrorAccordion = true;
                return Task.FromResult(false);
            }

            ErrorText3 = string.Empty;
            ErrorAccordion = false;
            return Task.FromResult(true);
        }

        private Task HideServerMessageAsync()
        {
            ServerMessage = "";
            ServerMessageType = 0;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Every validator runs on each call, even after an earlier one has failed, so all fields
        /// show their errors at once. The IsNullOrWhiteSpace guard keeps only the first failure's
        /// key. For example, with Text1 empty and Text2 "abc", both error texts are set and the key
        /// becomes "StackLayoutSubjectMandatary". In each condition the validator is called before
        /// the guard is checked, so reordering the operands would skip later validators.
        /// </summary>
        private async Task ConfirmAsync()
        {
            // Resetting first means that setting the same key again on a later press is still a
            // change, so SetProperty notifies and the view can scroll again.
            SelectedScrollKey = "";
            if (!await ValidationText0Async())
            {
                SelectedScrollKey = "StackLayoutSubject";
            }

            if (!await ValidationText1Async() && string.IsNullOrWhiteSpace(SelectedScrollKey))
            {
                SelectedScrollKey = "StackLayoutSubjectMandatary";
            }

            if (!await ValidationText2Async() && string.IsNullOrWhiteSpace(SelectedScrollKey))
            {
                SelectedScrollKey = "StackLayoutEmail";
            }

            if (!await ValidationText3Async() && string.IsNullOrWhiteSpace(SelectedScrollKey))
            {
                SelectedScrollKey = "Accordion";
            }

            // Reached with an empty key only when all four validators passed, and then a sample
            // server-side message is shown with type 1.
            if (string.IsNullOrWhiteSpace(SelectedScrollKey))
            {
                ServerMessage = "Here is a clear explanation of server side error.";
                ServerMessageType = 1;
            }
        }

        /// <summary>
        /// A null argument, or one that is not a MenuItem&lt;string&gt;, does nothing. Matching
        /// uses reference equality, so the argument must be one of the MenuItems instances,
        /// otherwise no entry is left selected and First throws. The menu is hidden before the
        /// selection is moved.
        /// </summary>
        private Task SelectMenuItemAsync(MenuItem value)
        {
            if (value is MenuItem<string> selectedMenuItem)
            {
                SetVisibleMenuAsync(false);
                MenuItems.ForEach(i => i.Selected = (i == selectedMenuItem)).ToList();
                ComboBoxSelectedItem = MenuItems.Where(i => i.Selected).First();
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Runs synchronously and returns an already completed task, so callers that do not await
        /// it still see VisibleMenu updated immediately.
        /// </summary>
        private Task SetVisibleMenuAsync(bool visible)
        {
            VisibleMenu = visible;
            return Task.CompletedTask;
        }
    }
}
