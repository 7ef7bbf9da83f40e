/*
 * Drives the page that creates, edits or previews a follow-up action on a document. OnEntered
 * reads a FollowUpNavigationParameter once, picks the title from the edit and preview flags, and
 * calls GetFollowUpActionsAsync. That method loads the actions for the document's typology into
 * MenuItems, then either prefills the form from an existing follow-up or defaults to the first
 * action and IdentityService.User. Three commands open, close and pick from the action menu,
 * sharing IsMenuOpen, MenuItems and SelectedAction, and the assignee arrives by
 * OfficeMemberSelectorMessage. SaveFollowUpCommand copies the form into NewFollowUp, saves it
 * through DocumentService, broadcasts CaseFollowupDocumentCreatedMessage and navigates back.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Toolkit.Mvvm.Input;
using Microsoft.Toolkit.Mvvm.Messaging;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using TelroVo.Legal.Mobile.Messaging;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Models.FollowUps;
using TelroVo.Legal.Mobile.Models.NavigationParameters;
using TelroVo.Legal.Mobile.Services;
using TelroVo.Legal.Mobile.ViewModels.WKViewModels;
using TinyHelpers.Extensions;

namespace TelroVo.Legal.Mobile.ViewModels
{
    public class NewFollowUpViewModel : WKViewModelLegalBase
    {
        private readonly DocumentService documentService;
        private bool isSearchPageOpen;
        private bool onlyPreview;
        private Document document;
        private Case @case;
        private bool isMenuOpen;
        private GenericComboBoxSelection<SingleAction> selectedAction;
        private string textComboBoxIdentity;
        private string errorAssignedMessage;
        /// <summary>
        /// Starts true. GetFollowUpActionsAsync sets it to false when an existing follow-up is
        /// loaded and to true otherwise.
        /// </summary>
        private bool isOfficeMemberEditedMode = true;
        private bool urgent;
        private string comment;
        /// <summary>
        /// In edit mode this is replaced by the loaded follow-up, so the save writes the form
        /// values onto that object instead of a fresh one.
        /// </summary>
        private FollowUpAction newFollowUp = new FollowUpAction();
        public bool IsSearchPageOpen
        {
            get => isSearchPageOpen;
            set => SetProperty(ref isSearchPageOpen, value);
        }

        public bool OnlyPreview
        {
            get => onlyPreview;
            set => SetProperty(ref onlyPreview, value);
        }

        public bool IsOfficeMemberEditedMode
        {
            get => isOfficeMemberEditedMode;
            set => SetProperty(ref isOfficeMemberEditedMode,value);
        }  
        public Document Document
        {
            get => document;
            set => SetProperty(ref document, value);
        }

        public Case Case
        {
            get => @case;
            set => SetProperty(ref @case, value);
        }

        public FollowUpAction NewFollowUp
        {
            get => newFollowUp;
            set => SetProperty(ref newFollowUp, value);
        }

        public bool IsMenuOpen
        {
            get => isMenuOpen;
            set => SetProperty(ref isMenuOpen, value);
        }

        public GenericComboBoxSelection<SingleAction> SelectedAction
        {
            get => selectedAction;
            set => SetProperty(ref selectedAction, value);
        }

        public ObservableCollection<MenuItem<SingleAction>> MenuItems
        {
            get => menuItems;
            set => SetProperty(ref menuItems, value);
        }

        public IAsyncRelayCommand<MenuItem> MenuItemSelectCommand { get; }

        public IAsyncRelayCommand ShowMenuCommand { get; }
        public IAsyncRelayCommand HideMenuCommand { get; }

        public string TextComboBoxIdentity
        {
            get => textComboBoxIdentity;
            set => SetProperty(ref textComboBoxIdentity, value);
        }

        public string ErrorAssignedMessage
        {
            get => errorAssignedMessage;
            set => SetProperty(ref errorAssignedMessage, value);
        }

        public OfficeMemberComboBoxSelection OfficeMemberComboBoxSelection
        {
            get => officeMemberComboBoxSelection;
            set => SetProperty(ref officeMemberComboBoxSelection, value);
        }

        public bool Urgent
        {
            get => urgent;
            set => SetProperty(ref urgent, value);
        }

        public string Comment
        {
            get => comment;
            set => SetProperty(ref comment, value);
        }

        public IAsyncRelayCommand SaveFollowUpCommand { get; }

        public FollowUpActionList FollowUpActions { get; set; }
        private ObservableCollection<MenuItem<SingleAction>> menuItems = new ObservableCollection<MenuItem<SingleAction>>();

        private OfficeMemberComboBoxSelection officeMemberComboBoxSelection = new OfficeMemberComboBoxSelection();
        public NewFollowUpViewModel(DocumentService documentService)
        {
            this.documentService = documentService;

            // The save command reports that it cannot execute while IsBusy is true.
            SaveFollowUpCommand =
                new AsyncRelayCommand(SaveFollowUpAsync, () => !IsBusy);

            ShowMenuCommand = new AsyncRelayCommand(async () => await SetVisibleMenuAsync(true));
            HideMenuCommand = new AsyncRelayCommand(async () => await SetVisibleMenuAsync(false));

            MenuItemSelectCommand =
                new AsyncRelayCommand<MenuItem>(SelectMenuItemAsync);

            // Only results tagged "NewFollowUp_OfficeMember" are handled. Member and group are
            // both cleared before the member is set, so a group chosen earlier does not stay
            // selected next to the new member.
            Messenger.Register<OfficeMemberSelectorMessage>(this, (_, message) =>
            {
                if (message.Value is OfficeMemberSelectorParameter navigationParameter &&
                    navigationParameter.IdSelector == "NewFollowUp_OfficeMember")
                {
                    OfficeMemberComboBoxSelection.OfficeMember = null;
                    OfficeMemberComboBoxSelection.OfficeMemberGroup = null;

                    OfficeMemberComboBoxSelection.OfficeMember = navigationParameter.SelectedItem;
                }
            });
        }

        private async Task GetFollowUpActionsAsync(long? followUpId = null)
        {
            try
            {
                // The actions offered depend on Document.Typology. The FollowUp on the result,
                // checked below, decides between prefilling an existing follow-up and applying the
                // defaults for a new one.
                FollowUpActions = await documentService.GetFollowUpActionsAsync(Document.Typology, followUpId);

                // Items are appended without clearing MenuItems. Key holds the action Id as text,
                // which SelectMenuItemAsync matches to find the action again; for example, an
                // action with Id 7 gets Key "7".
                FollowUpActions.Actions.ForEach(it =>
                {
                    MenuItems.Add(new MenuItem<SingleAction>()
                    {
                        Selected = false,
                        Value = it,
                        Description = it.Name.FirstCharToUpper(),
                        Key = it.Id.ToString()
                    });
                });

                if (FollowUpActions.FollowUp != null)
                {
                    IsOfficeMemberEditedMode = false;
                    // The field is set directly, so no change notification is raised for
                    // NewFollowUp itself. Comment and Urgent are copied into their own bound
                    // properties instead.
                    newFollowUp = FollowUpActions.FollowUp;
                    Comment = NewFollowUp.Comment;
                    Urgent = NewFollowUp.Urgent;

                    // The selection is rebuilt from the follow-up's ActionId and
                    // ActionDescription, and the matching menu item is flagged below so the menu
                    // and the combo box agree.
                    var singleAction = new SingleAction(FollowUpActions.FollowUp.ActionId,
                        FollowUpActions.FollowUp.ActionDescription);

                    SelectedAction = new GenericComboBoxSelection<SingleAction>(singleAction, singleAction.Name);

                    MenuItems.ForEach(i =>
                    {
                        i.Selected = i.Value.Id == FollowUpActions.FollowUp.ActionId;
                    });

                    OfficeMemberComboBoxSelection.OfficeMember = new Identity(FollowUpActions.FollowUp.Performer);
                }
                else
                {
                    // For a new follow-up the first action is preselected. If there are no
                    // actions, First throws and the catch below shows the error.
                    IsOfficeMemberEditedMode = true;

                    var singleAction = FollowUpActions.Actions.First();

                    SelectedAction = new GenericComboBoxSelection<SingleAction>(singleAction, singleAction.Name);

                    MenuItems.First().Selected = true;

                    OfficeMemberComboBoxSelection.OfficeMember = new Identity(IdentityService.User);
                }
            }
            catch (Exception e)
            {
                await ShowErrorAsync(e);
            }
        }

        /// <summary>
        /// Items are compared by reference, so only the tapped item ends up flagged. The action is
        /// found by matching Key to the Id text, and a Key with no matching action makes First
        /// throw. The menu closes after the pick.
        /// </summary>
        private Task SelectMenuItemAsync(MenuItem itemMenu)
        {
            MenuItems.ForEach(it => it.Selected = it == itemMenu);
            var singleAction = FollowUpActions.Actions.First(it => it.Id.ToString() == itemMenu.Key);
            SelectedAction = new GenericComboBoxSelection<SingleAction>(singleAction, singleAction.Name);
            IsMenuOpen = false;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Shared by ShowMenuCommand and HideMenuCommand, this completes synchronously.
        /// </summary>
        private Task SetVisibleMenuAsync(bool visible)
        {
            IsMenuOpen = visible;
            return Task.CompletedTask;
        }

        private async Task SaveFollowUpAsync()
        {
            // Saving needs an assignee. Without one, only ErrorAssignedMessage is set and nothing
            // is sent.
            if (OfficeMemberComboBoxSelection?.OfficeMember != null)
            {
                await ExecuteAsync(async () =>
                {
                    try
                    {
                        IsLoadingButton = true;

                        // Form values overwrite NewFollowUp just before sending, so edits made on
                        // the page reach the object only at this point.
                        NewFollowUp.ActionDescription = SelectedAction.Selected.Name;
                        NewFollowUp.ActionId = SelectedAction.Selected.Id;
                        NewFollowUp.PerformerId = OfficeMemberComboBoxSelection.OfficeMember.Id;
                        NewFollowUp.Comment = Comment;
                        NewFollowUp.DocumentId = Document.Id;
                        NewFollowUp.Urgent = Urgent;

                        var result = await documentService.SaveFollowUpAsync(NewFollowUp);

                        // A null result counts as a failure, the same as one with Success false.
                        if (result?.Success ?? false)
                        {
                            // Listeners get a message with a null payload before the page goes
                            // back.
                            Messenger.Send(new CaseFollowupDocumentCreatedMessage(null));

                            await NavigationService.GoBackAsync();
                        }
                        else
                        {
                            var title = TranslationService.GetString("Case.Follow.CreateErrorTitle");
                            var description = TranslationService.GetString("Case.Follow.CreateErrorDescription");
                            await ShowErrorAsync(description, title);
                        }
                    }
                    catch (Exception e)
                    {
                        await ShowErrorAsync(e);
                    }
                    finally
                    {
                        // IsLoadingButton is reset whether the save succeeded, failed or threw.
                        IsLoadingButton = false;
                    }
                }, false, true);
            }
            else
            {
                ErrorAssignedMessage = TranslationService.GetString("Case.Follow.EmptyAssignedErrorDescription");
            }
        }

        public override async void OnEntered(object parameter)
        {
            // Returns early once isLoaded is set, so a repeat entry does not reload the actions or
            // append duplicate menu items.
            if (isLoaded)
            {
                return;
            }

            await ExecuteAsync(async () =>
            {
                var followUpNavigationParameter = parameter as FollowUpNavigationParameter;
                var followUpId = followUpNavigationParameter.FollowUpId;
                Document = followUpNavigationParameter.Document;
                Case = followUpNavigationParameter.Case;

                // The edit title is used when the document already has a follow-up or a follow-up
                // Id was passed; for example, HasFollowUp false with FollowUpId 12 still gives the
                // edit title.
                Title = Document.HasFollowUp || followUpId != null
                    ? TranslationService.GetString("Case.Document.EditFollowUp")
                    : TranslationService.GetString("Case.Document.NewFollowUp");

                // Preview replaces either title and sets OnlyPreview, but the actions and values
                // are still loaded below.
                if (followUpNavigationParameter.OnlyPreview)
                {
                    Title = TranslationService.GetString("Case.Document.PreviewFollowUp");
                    OnlyPreview = followUpNavigationParameter.OnlyPreview;
                }

                await GetFollowUpActionsAsync(followUpId);
            }, true, true);
        }
    }
}
