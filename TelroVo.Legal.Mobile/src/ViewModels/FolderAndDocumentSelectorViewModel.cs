/*
 * Runs a page that lets the user browse a case's folders and documents, or, when OnlyFolders is
 * set, pick one folder and send it back to the page that opened it. OnEntered reads the navigation
 * parameters, seeds stackNavigation or the selected folder, and starts the first load.
 * LoadFoldersAndDocumentsAsync then asks DocumentService to fill its shared FoldersAndDocuments
 * collection, one page at a time, for the folder held in selectedFolderAndDocument. Tapping a
 * folder moves into it and reloads; the back button pops the breadcrumb or climbs to the parent
 * until it leaves the page. In browse mode, a per-document action menu offers preview, share,
 * properties and follow-up actions, each gated by permission keys and per-document authorization
 * checks.
 */
using Microsoft.Toolkit.Mvvm.Input;
using Microsoft.Toolkit.Mvvm.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;
using System.Threading.Tasks;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Core.Mobile.Abstractions.Services.Remote;
using TelroVo.Legal.Mobile.Messaging;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Models.NavigationParameters;
using TelroVo.Legal.Mobile.Services;
using TelroVo.Legal.Mobile.ViewModels.WKViewModels;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.ViewModels
{
    /// <summary>
    /// Relies on the base class for Messenger, NavigationService, IdentityService, Title, the
    /// search text and the Execute helpers. A confirmed folder leaves through a PathSelectorMessage
    /// rather than a return value.
    /// </summary>
    public class FolderAndDocumentSelectorViewModel : WKViewModelSearchLegalBase
    {
        #region PROPERTIES

        /// <summary>
        /// A value of -1 turns off incremental loading in the bound Xamarin.Forms list. Each load
        /// sets it to 5 while the service reports more pages, and back to -1 when it reports none.
        /// </summary>
        private int remainingItemsThreshold = -1;

        protected readonly IAuthorizationService authorizationService;
        private readonly DocumentService documentService;
        private readonly CaseService caseService;
        private readonly IPlatformService platformService;
        private readonly ITranslationService translationService;

        /// <summary>
        /// Breadcrumb of opened folders, used by browse-mode back navigation. The first entry is a
        /// placeholder that carries only the case name, and the last entry is the folder on screen.
        /// Folder-pick mode also appends to it, but climbs back through ParentFolderId instead.
        /// </summary>
        private ObservableCollection<FolderAndDocument> stackNavigation = [];
        /// <summary>
        /// Taken from the navigation parameters and echoed back unchanged in the
        /// PathSelectorMessage sent by ConfirmFolderAsync.
        /// </summary>
        private string idSelector;

        private Case selectedCase;
        /// <summary>
        /// Folder whose contents are listed; null means the case level. In folder-pick mode it is
        /// also the value that BottomButtonCommand sends back.
        /// </summary>
        private FolderAndDocument selectedFolderAndDocument;
        private FolderAndDocument currentSelectedFolderAndDocument;
        /// <summary>
        /// Parent folder fetched while climbing up in folder-pick mode. It is used only to build
        /// the path label.
        /// </summary>
        private FolderAndDocument PreviousSelectedFolderAndDocument;

        /// <summary>
        /// Holds labels such as "..\Contracts" for a nested folder, or the bare name when the
        /// folder is the fake root.
        /// </summary>
        private string selectedPathFolderAndDocument = string.Empty;
        public FolderAndDocument CurrentSelectedFolderAndDocument
        {
            get => currentSelectedFolderAndDocument;
            set => SetProperty(ref currentSelectedFolderAndDocument, value);
        }

        public string SelectedPathFolderAndDocument
        {
            get => selectedPathFolderAndDocument;
            set => SetProperty(ref selectedPathFolderAndDocument, value);
        }

        /// <summary>
        /// The collection is owned by DocumentService. The searches here fill it and
        /// ClearSearchFolderAndDocumentsAsync empties it, so the view shows whatever the last
        /// search produced.
        /// </summary>
        public ObservableCollection<FolderAndDocument> FoldersAndDocuments => documentService.FoldersAndDocuments;

        public int RemainingItemsThreshold
        {
            get => remainingItemsThreshold;
            set => SetProperty(ref remainingItemsThreshold, value);
        }
        /// <summary>
        /// Loads with clear set to false, so the next page is appended to what is already listed
        /// instead of replacing it.
        /// </summary>
        public IAsyncRelayCommand LoadMoreItemsCommand { get; }

        private bool onlyFolders = false;
        public bool OnlyFolders
        {
            get => onlyFolders;
            set => SetProperty(ref onlyFolders, value);
        }

        /// <summary>
        /// Set from the selected folder's IsFakeRoot only when climbing back; every forward load
        /// resets it to false. When it is true, OnBackButtonPressedAsync leaves the page instead of
        /// climbing further.
        /// </summary>
        private bool isOnFakeRoot = false;
        public bool IsOnFakeRoot
        {
            get => isOnFakeRoot;
            set => SetProperty(ref isOnFakeRoot, value);
        }

        private bool isVisibleTopButton;
        public bool IsVisibleTopButton
        {
            get => isVisibleTopButton;
            set => SetProperty(ref isVisibleTopButton, value);
        }

        private string textTopButton;
        public string TextTopButton
        {
            get => textTopButton;
            set => SetProperty(ref textTopButton, value);
        }

        /// <summary>
        /// Wired to BackCaseAsync, which leaves the page without sending a result.
        /// </summary>
        public IAsyncRelayCommand TopButtonCommand { get; }

        private bool isVisibleBottomButton;
        public bool IsVisibleBottomButton
        {
            get => isVisibleBottomButton;
            set => SetProperty(ref isVisibleBottomButton, value);
        }

        private string textBottomButton;
        public string TextBottomButton
        {
            get => textBottomButton;
            set => SetProperty(ref textBottomButton, value);
        }

        /// <summary>
        /// Wired to ConfirmFolderAsync. OnEntered makes it visible only in folder-pick mode.
        /// </summary>
        public IAsyncRelayCommand BottomButtonCommand { get; }
        private bool isMenuDocumentOpened;
        public bool IsMenuDocumentOpened
        {
            get => isMenuDocumentOpened;
            set => SetProperty(ref isMenuDocumentOpened, value);
        }

        /// <summary>
        /// The document that the action menu and the follow-up panels act on. It is set when the
        /// menu opens or when a preview is tapped, and every menu action reads it afterwards.
        /// </summary>
        private FolderAndDocument? openedDocument;
        public FolderAndDocument? OpenedDocument
        {
            get => openedDocument;
            set => SetProperty(ref openedDocument, value);
        }

        /// <summary>
        /// Rebuilt from scratch each time OpenMenuDocumentAsync runs, so entries never carry over
        /// from one document to another.
        /// </summary>
        private ObservableCollection<ActionMenuItem<DocumentActionType>> documentMenuItems = [];
        public IAsyncRelayCommand HideMenuDocumentCommand { get; }
        public IAsyncRelayCommand<object> OpenMenuDocumentCommand { get; }
        public IAsyncRelayCommand<object> GoToPreviewCommand { get; }
        public IAsyncRelayCommand ShareDocumentCommand { get; }
        public IAsyncRelayCommand OpenDocumentCommand { get; }
        public IAsyncRelayCommand<ActionMenuItem<DocumentActionType>> SelectedDocumentMenuItemCommand { get; }
        public ObservableCollection<ActionMenuItem<DocumentActionType>> DocumentMenuItems
        {
            get => documentMenuItems;
            set => SetProperty(ref documentMenuItems, value);
        }

        private bool isDeleteFollowUpOpened;
        public bool IsDeleteFollowUpOpened
        {
            get => isDeleteFollowUpOpened;
            set => SetProperty(ref isDeleteFollowUpOpened, value);
        }

        public IAsyncRelayCommand GoToNewFollowUpCommand { get; }
        /// <summary>
        /// Wired to GoToPreviewFollowUpAsync, which passes true as the last
        /// FollowUpNavigationParameter argument. The menu's EditFollowUp entry instead goes through
        /// GoToEditFollowUpAsync, which passes false.
        /// </summary>
        public IAsyncRelayCommand GoToEditFollowUpCommand { get; }
        //not in use
        public IAsyncRelayCommand GoToEditTimesheetCommand { get; }
        public IAsyncRelayCommand OpenDeleteFollowUpCommand { get; }
        public IAsyncRelayCommand SetFollowUpAsCompletedCommand { get; }
        public IAsyncRelayCommand DismissFollowUpCommand { get; }
        public IAsyncRelayCommand ConfirmDeleteFollowUpCommand { get; }
        public IAsyncRelayCommand HideDeleteFollowUpCommand { get; }
        public IAsyncRelayCommand ConfirmCompletedFollowUpCommand { get; }
        public IAsyncRelayCommand HideCompletedFollowUpCommand { get; }

        private bool isMenuCompletedFollowUpOpened;
        public bool IsMenuCompletedFollowUpOpened
        {
            get => isMenuCompletedFollowUpOpened;
            set => SetProperty(ref isMenuCompletedFollowUpOpened, value);
        }

        #endregion

        #region CONSTRUCTORS
        /// <summary>
        /// Wires each command to its handler and sets the fixed texts. No data is loaded here; the
        /// first load waits for OnEntered.
        /// </summary>
        public FolderAndDocumentSelectorViewModel(
            IAuthorizationService authorizationService, DocumentService documentService, CaseService caseService,
           ITranslationService translationService, IPlatformService platformService)
        {
            this.authorizationService = authorizationService;
            this.documentService = documentService;
            this.caseService = caseService;
            this.translationService = translationService;
            this.platformService = platformService;

            TopButtonCommand = new AsyncRelayCommand(BackCaseAsync);
            IsVisibleTopButton = false;

            BottomButtonCommand = new AsyncRelayCommand(ConfirmFolderAsync);

            // Texts
            TextBottomButton = translationService.GetString("FolderAndDocumentSelector.Confirm");

            // Wrapped in ExecuteAsync and calls the loader with clear set to false, so scrolling
            // near the end appends the next page.
            LoadMoreItemsCommand = new AsyncRelayCommand(async () =>
            {
                await ExecuteAsync(async () =>
                {
                    await LoadFoldersAndDocumentsAsync(false);
                });
            });
            PlaceholderSearchText = translationService.GetString("General.Search.FolderAndDocumentSelector.Placeholder");
            ShareDocumentCommand = new AsyncRelayCommand(ShareDocumentAsync);
            OpenDocumentCommand = new AsyncRelayCommand(OpenDocumentAsync);
            HideMenuDocumentCommand = new AsyncRelayCommand(HideMenuDocumentAsync);
            OpenMenuDocumentCommand = new AsyncRelayCommand<object>(OpenMenuDocumentAsync);
            GoToPreviewCommand = new AsyncRelayCommand<object>(GoToPreviewAsync);
            SelectedDocumentMenuItemCommand = new AsyncRelayCommand<ActionMenuItem<DocumentActionType>>(ActionSelectedDocumentMenuItemAsync);
            // FollowUp in Actionsheet
            GoToNewFollowUpCommand = new AsyncRelayCommand(GoToNewFollowUpAsync);
            GoToEditFollowUpCommand = new AsyncRelayCommand(GoToPreviewFollowUpAsync);
            OpenDeleteFollowUpCommand = new AsyncRelayCommand(OpenDeleteFollowUpAsync);
            SetFollowUpAsCompletedCommand = new AsyncRelayCommand(SetFollowUpAsCompletedAsync);
            ConfirmDeleteFollowUpCommand = new AsyncRelayCommand(ConfirmDeleteUpAsync);
            HideDeleteFollowUpCommand = new AsyncRelayCommand(HideFollowUpDeleteAsync);
            ConfirmCompletedFollowUpCommand = new AsyncRelayCommand(ConfirmCompletedFollowUpAsync);
            HideCompletedFollowUpCommand = new AsyncRelayCommand(HideCompleteFollowUpAsync);

            SetDataView();
        }

        #endregion
        #region METHODS 

        /// <summary>
        /// Runs its checks before any loading indicator appears: first View authorization, then the
        /// user's share size limit. For example, a 10 MB limit allows up to 10 × 1024 × 1024 =
        /// 10,485,760 bytes, and a larger document only gets a translated message naming its title
        /// and the limit.
        /// </summary>
        private async Task ShareDocumentAsync()
        {
            OpenShowDeleteFollowUp(false);
            // The result of CheckAuthorizationAsync is stored as "not authorized", so true stops
            // the action. Every navigation handler below uses the same pattern.
            IsOpenedNotAuthorized = await authorizationService.CheckAuthorizationAsync(OpenedDocument.Id, "Document", "View");
            if (IsOpenedNotAuthorized) return;

            var maxSizeMBShareFile = this.IdentityService.User.GetMobileMaxSizeMBShareFile();
            if (openedDocument.Size > (maxSizeMBShareFile * 1024 * 1024))
            {
                //Case.Document.DocumentTooLargeForShare
                var message = string.Format(base.TranslationService.GetString("Case.Document.DocumentTooLargeForShare"),
                    openedDocument.Title, maxSizeMBShareFile);
                await ShowTranslatedErrorAsync(message, base.TranslationService.GetString("Case.Document.Share"));
                return;
            }

            // The menu is closed inside the loading block, so it stays open through the checks
            // above. A failure shows the translated share-error prefix followed by the exception
            // message.
            await ExecuteWithLoadingAsync(async () =>
            {
                try
                {
                    IsMenuDocumentOpened = false;
                    await caseService.ShareDocumentAsync(OpenedDocument);
                }
                catch (Exception ex)
                {
                    var message = base.TranslationService.GetString("Case.Document.ShareError") + ": " + ex.Message;
                    await ShowErrorAsync(message, ex);
                }
            });
        }

        /// <summary>
        /// Shows or hides the delete follow-up panel and always sets the tab bar to the opposite
        /// state, so the two never show together.
        /// </summary>
        private void OpenShowDeleteFollowUp(bool isVisible)
        {
            IsDeleteFollowUpOpened = isVisible;
            IsTabBarVisible = !isVisible;
        }

        /// <summary>
        /// Runs synchronously and returns a finished task. That is why callers that do not await it
        /// still have the menu closed before their next step.
        /// </summary>
        private Task HideMenuDocumentAsync()
        {
            IsMenuDocumentOpened = false;
            IsTabBarVisible = true;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Swaps the action menu for the delete confirmation. Nothing is deleted until
        /// ConfirmDeleteFollowUpCommand runs ConfirmDeleteUpAsync.
        /// </summary>
        private Task OpenDeleteFollowUpAsync()
        {
            HideMenuDocumentAsync();
            OpenShowDeleteFollowUp(true);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Swaps the action menu for the completion modal. The server call waits for
        /// ConfirmCompletedFollowUpCommand.
        /// </summary>
        private Task SetFollowUpAsCompletedAsync()
        {
            HideMenuDocumentAsync();
            ShowCompletedFollowUpModal(true);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Deletes the follow-up attached to OpenedDocument using its FollowUpId. On success the
        /// panel closes, the list reloads from the first page so the document's follow-up state is
        /// current, and a CaseFollowupDocumentCreatedMessage with null content is sent to other
        /// subscribers. A failed result and an exception each show a different translated error,
        /// and in both cases the panel stays open.
        /// </summary>
        private async Task ConfirmDeleteUpAsync()
        {
            try
            {
                var result = await documentService.DeleteFollowUpAsync(openedDocument.FollowUpId.Value);
                if (result.Success)
                {
                    OpenShowDeleteFollowUp(false);
                    await LoadFoldersAndDocumentsAsync(true);
                    Messenger.Send(new CaseFollowupDocumentCreatedMessage(null));
                }
                else
                {
                    await ShowTranslatedErrorAsync("Case.Overview.DetailErrorDeleteFollowUp", "Case.Overview.TitleErrorDeleteFollowUp");
                }
            }
            catch (Exception ex)
            {
                await ShowTranslatedErrorAsync(ex, "Case.Overview.Exception");
                return;
            }
        }

        /// <summary>
        /// Cancels the delete confirmation. HideMenuDocumentAsync then makes the tab bar visible
        /// again.
        /// </summary>
        private Task HideFollowUpDeleteAsync()
        {
            OpenShowDeleteFollowUp(false);
            HideMenuDocumentAsync();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Handler for the menu's EditFollowUp entry. It needs only View authorization, then opens
        /// NewFollowUp with the document, the case and false as the last argument.
        /// </summary>
        private async Task GoToEditFollowUpAsync()
        {
            await ExecuteAsync(async () =>
            {
                OpenShowDeleteFollowUp(false);
                IsOpenedNotAuthorized = await authorizationService.CheckAuthorizationAsync(OpenedDocument.Id, "Document", "View");
                if (IsOpenedNotAuthorized) return;

                await HideMenuDocumentAsync();
                await NavigationService.NavigateToAsync("NewFollowUp", new FollowUpNavigationParameter(OpenedDocument, selectedCase, false));
            });
        }

        /// <summary>
        /// Handler for the menu's SetAsCompletedFollowUp entry. It only replaces the menu with the
        /// confirmation modal; the server call waits for ConfirmCompletedFollowUpAsync.
        /// </summary>
        private async Task GoToSetAsCompletedFollowUp()
        {
            OpenShowDeleteFollowUp(false);
            await HideMenuDocumentAsync();
            ShowCompletedFollowUpModal(true);
        }
        #region Completed FollowUp Modal
        /// <summary>
        /// Shows or hides the completion modal and keeps the tab bar in the opposite state.
        /// </summary>
        private void ShowCompletedFollowUpModal(bool isVisible)
        {
            IsMenuCompletedFollowUpOpened = isVisible;
            IsTabBarVisible = !isVisible;
        }
        #endregion
        /// <summary>
        /// Follows the same steps as GoToEditFollowUpAsync and passes the same navigation
        /// parameters, with false as the last argument.
        /// </summary>
        private async Task GoToNewFollowUpAsync()
        {
            await ExecuteAsync(async () =>
            {
                OpenShowDeleteFollowUp(false);
                IsOpenedNotAuthorized = await authorizationService.CheckAuthorizationAsync(OpenedDocument.Id, "Document", "View");
                if (IsOpenedNotAuthorized) return;

                await HideMenuDocumentAsync();
                await NavigationService.NavigateToAsync("NewFollowUp", new FollowUpNavigationParameter(OpenedDocument, selectedCase, false));
            });
        }

        /// <summary>
        /// Differs from the two handlers above only in passing true as the last
        /// FollowUpNavigationParameter argument.
        /// </summary>
        private async Task GoToPreviewFollowUpAsync()
        {
            await ExecuteAsync(async () =>
            {
                OpenShowDeleteFollowUp(false);
                IsOpenedNotAuthorized = await authorizationService.CheckAuthorizationAsync(OpenedDocument.Id, "Document", "View");
                if (IsOpenedNotAuthorized) return;

                await HideMenuDocumentAsync();
                await NavigationService.NavigateToAsync("NewFollowUp", new FollowUpNavigationParameter(OpenedDocument, selectedCase, true));
            });
        }

        /// <summary>
        /// Needs both View and Property authorization, checked in that order, before it opens
        /// DocumentPropertiesForm with only the document Id.
        /// </summary>
        private async Task GoToEditPropertiesAsync() 
        {
            await ExecuteAsync(async () =>
            {
                OpenShowDeleteFollowUp(false);
                IsOpenedNotAuthorized = await authorizationService.CheckAuthorizationAsync(OpenedDocument.Id, "Document", "View");
                if (IsOpenedNotAuthorized) return;
                IsOpenedNotAuthorized = await authorizationService.CheckAuthorizationAsync(OpenedDocument.Id, "Document", "Property");
                if (IsOpenedNotAuthorized) return;

                await HideMenuDocumentAsync();
                await NavigationService.NavigateToAsync("DocumentPropertiesForm", new DocumentPropertiesFormNavigationParameters(OpenedDocument.Id));
            });
        }

        /// <summary>
        /// Closes the menu and passes the document to CaseService to open it. Errors show the
        /// translated open-error prefix followed by the exception message.
        /// </summary>
        private async Task OpenDocumentAsync()
        {
            await ExecuteWithLoadingAsync(async () => 
            {
                try
                {
                    IsMenuDocumentOpened = false;
                    await caseService.OpenDocumentAsync(OpenedDocument);
                }
                catch (Exception ex)
                {
                    var message = base.TranslationService.GetString("Case.Document.OpenError") + ": " + ex.Message;
                    await ShowErrorAsync(message, ex);
                }
            }); 
        }

        /// <summary>
        /// Builds the action menu for a tapped item from global permission keys and the document's
        /// own availability flags. The menu opens only when at least one entry exists. Example:
        /// with DocumentPreview and EditFollowUp granted, a previewable document that already has a
        /// follow-up gets Preview, a separator, Edit, Set as completed and Delete, five entries in
        /// all.
        /// </summary>
        private Task OpenMenuDocumentAsync(object document) 
        {
            // For searchs
            OpenedDocument = document as FolderAndDocument;
            // Copies the display title into Title, because the share and preview error messages
            // format Title.
            OpenedDocument.Title = OpenedDocument.TitleFolderAndDocument;

            // Add items depending on the user permissions
            DocumentMenuItems.Clear();
            var isContainsKey = authorizationService.Contains("DocumentPreview");
            if (isContainsKey && openedDocument.IsPreviewAvailable)
            {
                DocumentMenuItems.Add(new ActionMenuItem<DocumentActionType>(DocumentActionType.Preview, "ActionMenu_Document_Preview", "DocumentPreview", base.TranslationService.GetString("Case.Document.Preview"), "\uEAB0", "wk-icons.ttf", true));
            }
            isContainsKey = authorizationService.Contains("DocumentShare");
            if (isContainsKey && openedDocument.IsShareAvailable)
            {
                DocumentMenuItems.Add(new ActionMenuItem<DocumentActionType>(DocumentActionType.Share, "ActionMenu_Document_Share", "DocumentShare", base.TranslationService.GetString("Case.Document.Share"), "\uEB83",  "wk-icons.ttf", true));
            }
            isContainsKey = authorizationService.Contains("EditDocumentProperties");
            if (OpenedDocument.IsPropertiesAvailable & isContainsKey)
            {
                DocumentMenuItems.Add(new ActionMenuItem<DocumentActionType>(DocumentActionType.Properties, "ActionMenu_Document_EditProperties", "EditDocumentProperties", base.TranslationService.GetString("Case.Document.Properties"), "", "wk-icons.ttf", true));
            }
            // The separator entry, built with true, is added only when at least one document
            // action above was added.
            if (DocumentMenuItems.Count > 0)
            {
                DocumentMenuItems.Add(new ActionMenuItem<DocumentActionType>(true));
            }
            // The follow-up entries depend on HasFollowUp. An existing follow-up offers edit,
            // complete and delete; otherwise only add is offered.
            isContainsKey = authorizationService.Contains("EditFollowUp");
            if (isContainsKey)
            {
                if (OpenedDocument.HasFollowUp)
                {
                    DocumentMenuItems.Add(new ActionMenuItem<DocumentActionType>(DocumentActionType.EditFollowUp, "ActionMenu_FollowUp_Edit", "EditFollowUp", base.TranslationService.GetString("Case.Document.EditFollowUp"), "\uEB56",  "wk-icons.ttf", true));
                    DocumentMenuItems.Add(new ActionMenuItem<DocumentActionType>(DocumentActionType.SetAsCompletedFollowUp, "ActionMenu_FollowUp_SetAsCompleted", "EditFollowUp", base.TranslationService.GetString("Case.Document.SetAsCompletedFollowUp"), "\uEBA0",  "wk-icons.ttf", true));
                    DocumentMenuItems.Add(new ActionMenuItem<DocumentActionType>(DocumentActionType.DeleteFollowUp, "ActionMenu_FollowUp_Delete", "EditFollowUp", base.TranslationService.GetString("Case.Document.DeleteFollowUp"), "",  "wk-icons.ttf", true));
                }
                else
                {
                    DocumentMenuItems.Add(new ActionMenuItem<DocumentActionType>(DocumentActionType.NewFollowUp, "ActionMenu_FollowUp_Add", "EditFollowUp", base.TranslationService.GetString("Case.Document.NewFollowUp"), "\uEBB8",  "wk-icons.ttf", true));
                }
            }

            // When no action is permitted, the menu stays closed and the tab bar is left as it
            // was.
            if (DocumentMenuItems.Count > 0)
            {
                IsMenuDocumentOpened = true;
                IsTabBarVisible = false;
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Reached either from a list tap that passes the item, or from the menu with no argument.
        /// In the second case it uses the OpenedDocument that OpenMenuDocumentAsync set.
        /// </summary>
        private async Task GoToPreviewAsync(object document = null) 
        {
            await ExecuteWithLoadingAsync(async () =>
            {
                if (document != null)
                {
                    OpenedDocument = document as FolderAndDocument;
                    OpenedDocument.Title = OpenedDocument.TitleFolderAndDocument;
                }
                if (OpenedDocument == null) return;
                OpenShowDeleteFollowUp(false);
                // Three authorizations are required, in this order: View, SaveAsPdf and CopyDocTo.
                // The first one that fails stops the preview.
                IsOpenedNotAuthorized = await authorizationService.CheckAuthorizationAsync(OpenedDocument.Id, "Document", "View");
                if (IsOpenedNotAuthorized) return;
                IsOpenedNotAuthorized = await authorizationService.CheckAuthorizationAsync(OpenedDocument.Id, "Document", "SaveAsPdf");
                if (IsOpenedNotAuthorized) return;
                IsOpenedNotAuthorized = await authorizationService.CheckAuthorizationAsync(OpenedDocument.Id, "Document", "CopyDocTo");
                if (IsOpenedNotAuthorized) return;

                await HideMenuDocumentAsync();
                // When an argument was given, the block above already made OpenedDocument that
                // same item, so both sides of this expression refer to the same document.
                var doc = (document as FolderAndDocument) ?? OpenedDocument;
                //Check if the file is supported by this viewer
                if (!doc.IsPreviewAvailable)
                {
                    //Document is not supported by Preview
                    //Case.Document.DocumentUnavailableForPreview
                    var message = string.Format(base.TranslationService.GetString("Case.Document.DocumentUnavailableForPreview"),
                        doc.Title, doc.Extension);
                    await ShowTranslatedErrorAsync(message, base.TranslationService.GetString("Case.Document.Preview"));
                    return;
                }

                // A direct tap never passes through the menu's DocumentPreview check, so a missing
                // DocumentPreview key stops here silently, even for a previewable document.
                if (!authorizationService.Contains("DocumentPreview")) return;

                // The limit is in megabytes and is compared against the size in bytes; for
                // example, 25 MB allows up to 26,214,400 bytes.
                var maxSizeMBPreviewFile = this.IdentityService.User.GetMobileMaxSizeMBPreviewFile();
                if (doc.Size > (maxSizeMBPreviewFile * 1024 * 1024))
                {
                    //Case.Document.DocumentTooLargeForPreview
                    var message = string.Format(base.TranslationService.GetString("Case.Document.DocumentTooLargeForPreview"),
                        doc.Title, maxSizeMBPreviewFile);
                    await ShowTranslatedErrorAsync(message, base.TranslationService.GetString("Case.Document.Preview"));
                    return;
                }

                try
                {
                    // CaseService saves the preview first, and the file it returns is what gets
                    // shown.
                    var file = await caseService.SavePreviewAsync(doc);
                    //For some reason, showing the pdfViewer on Android in a modal dialog breaks the navigation controller.
                    if (Device.RuntimePlatform == Device.iOS)
                    {
                        await NavigationService.NavigateToAsync("PdfViewer", file);
                    }
                    else
                    {
                        await platformService.OpenPdfAsync(file);
                    }
                }
                catch (Exception ex)
                {
                    // The spinner is hidden before the error is shown.
                    IsSpinnerVisible = false;
                    await ShowErrorAsync(ex);
                }
            });
        }

        /// <summary>
        /// Maps each menu entry's action to its handler. An action that has no case here does
        /// nothing.
        /// </summary>
        private async Task ActionSelectedDocumentMenuItemAsync(ActionMenuItem<DocumentActionType> actionMenuItem)
        {
            switch (actionMenuItem.Action)
            {
                case DocumentActionType.Preview:
                    await GoToPreviewAsync();
                    break;
                case DocumentActionType.Share:
                    await ShareDocumentAsync();
                    break;
                case DocumentActionType.DeleteFollowUp:
                    await OpenDeleteFollowUpAsync();
                    break;
                case DocumentActionType.EditFollowUp:
                    await GoToEditFollowUpAsync();
                    break;
                case DocumentActionType.SetAsCompletedFollowUp:
                    await GoToSetAsCompletedFollowUp();
                    break;
                case DocumentActionType.NewFollowUp:
                    await GoToNewFollowUpAsync();
                    break;
                case DocumentActionType.Properties:
                    await GoToEditPropertiesAsync();
                    break;
            }
        }

        #region FollowUp
        /// <summary>
        /// Marks the follow-up attached to OpenedDocument as completed. On success the modal
        /// closes, the list reloads from the first page, and other subscribers get the same
        /// CaseFollowupDocumentCreatedMessage used after a delete. A failed result keeps the modal
        /// open and shows a translated error.
        /// </summary>
        private async Task ConfirmCompletedFollowUpAsync()
        {
            await ExecuteWithLoadingAsync(async () =>
            {
                try
                {
                    var result = await documentService.SetFollowUpAsCompletedAsync(OpenedDocument.FollowUpId.Value);
                    if (result.Success)
                    {
                        ShowCompletedFollowUpModal(false);
                        await LoadFoldersAndDocumentsAsync(true);
                        Messenger.Send(new CaseFollowupDocumentCreatedMessage(null));
                    }
                    else
                    {
                        await ShowTranslatedErrorAsync("Case.Overview.DetailErrorCompletedFollowUp", "Case.Overview.TitleErrorCompletedFollowUp");
                    }
                }
                catch (Exception ex)
                {
                    await ShowTranslatedErrorAsync(ex, "Case.Overview.Exception");
                    return;
                }
            });
        }
        /// <summary>
        /// Closes the completion modal without calling the server.
        /// </summary>
        private Task HideCompleteFollowUpAsync()
        {
            ShowCompletedFollowUpModal(false);
            return Task.CompletedTask;
        }
        #endregion

        /// <summary>
        /// Leaves the page without a result. It clears the shared search results, unregisters this
        /// instance from WeakReferenceMessenger.Default, and navigates back, in that order, so the
        /// service collection is empty when the next page uses it.
        /// </summary>
        private async Task BackCaseAsync()
        {
            await ExecuteWithLoadingAsync(async () =>
            {
                await documentService.ClearSearchFolderAndDocumentsAsync();
                WeakReferenceMessenger.Default.UnregisterAll(this);
                await NavigationService.GoBackAsync();
            });
        }

        /// <summary>
        /// Sends back the chosen folder. After clearing the results, it sends a PathSelectorMessage
        /// holding selectedFolderAndDocument (which may be null at the case level) and idSelector,
        /// then unregisters and goes back. The message is sent before this instance unregisters.
        /// </summary>
        private async Task ConfirmFolderAsync()
        {
            await ExecuteWithLoadingAsync(async () =>
            {
                await documentService.ClearSearchFolderAndDocumentsAsync();
                Messenger.Send(new PathSelectorMessage(new PathSelectorNavigationParameters(selectedFolderAndDocument, idSelector)));
                WeakReferenceMessenger.Default.UnregisterAll(this);
                await NavigationService.GoBackAsync();
            });
        }
        /// <summary>
        /// The search bar's back button follows the same rules as the page's back button.
        /// </summary>
        protected async override Task SearchBackButtonPressedAsync()
        {
            await OnBackButtonPressedAsync();
        }

        /// <summary>
        /// Decides whether to climb up or leave the page. In folder-pick mode, a missing selection
        /// or a folder with no parent leaves; a folder that is not the fake root climbs to its
        /// parent; the fake root leaves. In browse mode, the last breadcrumb is popped and the one
        /// before it reloaded, for example [case, A, B] becomes [case, A] and shows A, while [case]
        /// becomes empty and the page is left.
        /// </summary>
        public override async Task OnBackButtonPressedAsync()
        {
            try
            {
                // A null selectedFolderAndDocument also matches this test through the
                // null-conditional operator, so this first check covers both the no-selection case
                // and the no-parent case.
                if (selectedFolderAndDocument?.ParentFolderId == null && OnlyFolders)
                {
                    await BackCaseAsync();
                    return;
                }
                if (OnlyFolders)
                {
                    if (selectedFolderAndDocument != null && !IsOnFakeRoot)
                    {
                        UpdateSelectedFolderAsync(true);
                        return;
                    }

                    await BackCaseAsync();
                    return;
                }
                
                var stackFolder = stackNavigation.Last();
                if (stackFolder is null)
                {
                    return;
                }
                //Search Menu
                stackNavigation.Remove(stackFolder);
                if (stackNavigation.Count == 0)
                {
                    await BackCaseAsync();
                    return;
                }

                UpdateSelectedFolderAsync(false);   
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
        }

        /// <summary>
        /// Refreshes the path label and the list after the current folder changes. In folder-pick
        /// mode it builds SelectedPathFolderAndDocument and reloads, passing fromBack so that
        /// LoadFoldersAndDocumentsAsync moves selectedFolderAndDocument up one level. In browse
        /// mode it takes the folder from the top of stackNavigation.
        /// </summary>
        private async void UpdateSelectedFolderAsync(bool fromBack = false)
        {
            await ExecuteAsync(async () =>
            {
                try
                {
                    if (OnlyFolders)
                    {
                        SelectedPathFolderAndDocument = string.Empty;

                        if (fromBack)
                        {
                            // A ParentFolderId of 0 is treated like none. In that case no fetch is
                            // made and PreviousSelectedFolderAndDocument keeps its earlier value.
                            if (selectedFolderAndDocument != null && selectedFolderAndDocument.ParentFolderId is not null && selectedFolderAndDocument.ParentFolderId != 0)
                            {
                                this.PreviousSelectedFolderAndDocument = await GetFolderById((long)this.selectedFolderAndDocument.ParentFolderId);
                            }

                            //If Null because it is Fake Root
                            if (PreviousSelectedFolderAndDocument?.IsFakeRoot ?? false)
                            {
                                // The fake root's name is shown without the "..\" prefix; any
                                // other folder, for example one named Contracts, is shown as
                                // "..\Contracts".
                                SelectedPathFolderAndDocument = PreviousSelectedFolderAndDocument?.Name ?? "";
                            }
                            else
                            {
                                SelectedPathFolderAndDocument = @"..\" + PreviousSelectedFolderAndDocument?.Name;
                            }
                        }
                        else
                        {
                            if (selectedFolderAndDocument?.IsFakeRoot ?? false)
                            {
                                SelectedPathFolderAndDocument = selectedFolderAndDocument?.Name ?? "";   // If is Fake Root
                            }
                            else
                            {
                                SelectedPathFolderAndDocument = @"..\" + selectedFolderAndDocument?.Name;
                            }
                        }

                        // Results are cleared first, and the load then starts again from the first
                        // page.
                        await documentService.ClearSearchFolderAndDocumentsAsync();
                        await LoadFoldersAndDocumentsAsync(true, fromBack);

                        // After a back load, the selection has already moved to the parent, so the
                        // label is stored on whichever folder is now selected. At the case level
                        // the selection is null and nothing is stored.
                        if (selectedFolderAndDocument is not null)
                            selectedFolderAndDocument.CompletePath = SelectedPathFolderAndDocument;
                        return;
                    }
                    //Apply the Title property
                    if (stackNavigation != null && stackNavigation.Count > 0)
                    {
                        var stackFolder = stackNavigation.Last();
                        if (stackFolder is not null)
                        {
                            // Back at the first entry, this is the placeholder made in OnEntered,
                            // which was given only a Name.
                            selectedFolderAndDocument = stackFolder; 
                        }
                        // The top button shows only below the case level: with two breadcrumbs it
                        // shows, with one it hides.
                        IsVisibleTopButton = stackNavigation.Count > 1;
                        Title = stackNavigation[stackNavigation.Count - 1].Name;
                    }
                    await documentService.ClearSearchFolderAndDocumentsAsync();
                    await LoadFoldersAndDocumentsAsync(true, fromBack);
                }
                catch (Exception ex)
                {
                    await ShowErrorAsync(ex);
                }
            }, true, false);
        }

        private void SetDataView()
        {

        }
        /// <summary>
        /// Reads the navigation parameters, prepares either the browse breadcrumb or the
        /// folder-pick selection, runs the first load with clear set to true, and only then calls
        /// the base OnEntered. Any failure shows an error instead of throwing.
        /// </summary>
        public async override void OnEntered(object parameter)
        {
            try
            {
                if (parameter is FolderAndDocumentSelectorNavigationParameters folderAndDocumentSelectorNavigationParameters)
                {
                    OnlyFolders = folderAndDocumentSelectorNavigationParameters.OnlyFolders;
                    TextTopButton = string.IsNullOrWhiteSpace(folderAndDocumentSelectorNavigationParameters.BackLabel) ?
                        translationService.GetString("FolderAndDocumentSelector.BackForm")
                        : folderAndDocumentSelectorNavigationParameters.BackLabel;
                    idSelector = folderAndDocumentSelectorNavigationParameters.IdSelector;

                    IsVisibleBottomButton = OnlyFolders;

                    selectedCase = folderAndDocumentSelectorNavigationParameters.Case;

                    // Set Title
                    if (OnlyFolders == false)
                    {
                        Title = selectedCase?.Name;
                        // Browse mode starts the breadcrumb with a placeholder named after the
                        // case; OnBackButtonPressedAsync pops this entry last and then leaves.
                        stackNavigation.Add(new FolderAndDocument { Name = selectedCase?.Name });
                    }
                    else
                    {
                        Title = translationService.GetString("PathSelector.Title");

                        // Without an incoming folder, the case root is fetched and becomes the
                        // selection, with its name as the path.
                        if (folderAndDocumentSelectorNavigationParameters.SelectedItem == null)
                        {
                            await LoadRootPathAsync();
                        }
                        else
                        {
                            selectedFolderAndDocument = folderAndDocumentSelectorNavigationParameters.SelectedItem;
                        }

                        if (selectedFolderAndDocument != null)
                        {
                            SelectedPathFolderAndDocument = selectedFolderAndDocument.CompletePath;
                            stackNavigation.Add(selectedFolderAndDocument);
                        }

                        // Because of the "== false" comparison, a null selection hides the button,
                        // just as a fake root does.
                        IsVisibleTopButton = selectedFolderAndDocument?.IsFakeRoot == false;
                    }
                }
                await ExecuteAsync(async () =>
                {
                    await OnLoadItemsAsync(true);
                }, true);

                base.OnEntered(parameter);


            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
        }

        /// <summary>
        /// Runs one search page for the current folder, sorted by last edit and filtered by
        /// SearchText; clear decides whether the results restart or are appended. Each search's
        /// boolean result sets RemainingItemsThreshold to 5 to keep paging or to -1 to stop.
        /// Folder-pick mode searches folders only, while browse mode searches folders and
        /// documents.
        /// </summary>
        private async Task LoadFoldersAndDocumentsAsync(bool clear = false, bool fromBack = false)
        {
            await ExecuteWithLoadingAsync(async () =>
            {
                try
                {
                    if (OnlyFolders)
                    {

                        // Climbing back lists the contents of the selected folder's parent, then
                        // moves selectedFolderAndDocument to that parent. With no parent, the
                        // selection and the path label are cleared to the case level. Example: if
                        // B has ParentFolderId 7, folder 7's children are listed, then folder 7,
                        // fetched by Id, becomes the selection.
                        if (fromBack)
                        {
                            // IsOnFakeRoot is taken from the folder being left, before the
                            // selection moves up.
                            IsOnFakeRoot = selectedFolderAndDocument?.IsFakeRoot ?? false;
                            if (await documentService.SearchFoldersAsync(selectedCase.Id, selectedFolderAndDocument?.ParentFolderId,
                            new ItemFilter<SortPropertyOrder>
                            {
                                Description = string.Empty,
                                Value = SortPropertyOrder.LastEdit,
                            }, clear, SearchText))
                            {
                                RemainingItemsThreshold = 5;
                            }
                            else
                            {
                                RemainingItemsThreshold = -1;
                            }
                            if (selectedFolderAndDocument?.ParentFolderId != null)
                            {
                                this.selectedFolderAndDocument = await GetFolderById((int)(this.selectedFolderAndDocument?.ParentFolderId));
                            }
                            else
                            {
                                this.SelectedPathFolderAndDocument = null;
                                this.selectedFolderAndDocument = null;
                            }
                        }
                        else
                        {
                            IsOnFakeRoot = false;
                            if (await documentService.SearchFoldersAsync(selectedCase.Id, selectedFolderAndDocument?.Id,
                            new ItemFilter<SortPropertyOrder>
                            {
                                Description = string.Empty,
                                Value = SortPropertyOrder.LastEdit,
                            }, clear, SearchText))
                            {
                                RemainingItemsThreshold = 5;
                            }
                            else
                            {
                                RemainingItemsThreshold = -1;
                            }
                        }
                        // Applies the same top-button rule as OnEntered: it shows only when the
                        // selection is known and is not the fake root.
                        IsVisibleTopButton = selectedFolderAndDocument?.IsFakeRoot == false;
                    }
                    else
                    {
                        if (await documentService.SearchFoldersAndDocumentsAsync(selectedCase.Id,
                            selectedFolderAndDocument?.Id,
                            new ItemFilter<SortPropertyOrder>
                            {
                                Description = string.Empty,
                                Value = SortPropertyOrder.LastEdit,
                            }, clear, SearchText))
                        {
                            RemainingItemsThreshold = 5;
                        }
                        else
                        {
                            RemainingItemsThreshold = -1;
                        }
                    }
                }
                catch (Exception ex)
                {
                    await ShowErrorAsync(ex);
                }
            });
        }

        /// <summary>
        /// Fetches the case's root folder, using folderId 0 by default, and makes it the selection,
        /// with its name as both CompletePath and the path label. A null answer leaves the
        /// selection unchanged.
        /// </summary>
        private async Task LoadRootPathAsync(long folderId = 0)
        {
            await ExecuteWithLoadingAsync(async () =>
            {
                try
                {
                    var rootFolder = await documentService.SearchRootFoldersAsync(selectedCase.Id, folderId);
                    if (rootFolder != null)
                    {
                        rootFolder.CompletePath = rootFolder.Name;
                        selectedFolderAndDocument = rootFolder;
                        SelectedPathFolderAndDocument = rootFolder.CompletePath;
                    }
                }
                catch (Exception e)
                {
                    await ShowErrorAsync(e);
                }

            });
        }

        /// <summary>
        /// Returns the folder from the API response. On a null response, or after showing the error
        /// from a thrown call, it returns null, so callers see null in both failure cases.
        /// </summary>
        private async Task<FolderAndDocument> GetFolderById(long folderId)
        {
            try
            {
                ApiResponse<FolderAndDocument> result = await documentService.GetFolderByidAsync(folderId);
                if (result is not null)
                {
                    return result.Result;
                }
            }
            catch (Exception e)
            {
                await ShowErrorAsync(e);
            }
            return null;
        }

        /// <summary>
        /// Only folders react to a tap here; a document tap does nothing in this method. A tapped
        /// folder is pushed onto stackNavigation and, in folder-pick mode, also becomes the
        /// selection before the reload.
        /// </summary>
        protected override async Task OnSelectedItemAsync(object obj)
        {
            try
            {
                if (obj is FolderAndDocument folderAndDocument && folderAndDocument is not null)
                {
                    if (folderAndDocument.IsDocument == false)
                    {
                        stackNavigation.Add(folderAndDocument);
                        if (OnlyFolders)
                        {
                            selectedFolderAndDocument = folderAndDocument;
                        }

                        // Controls the blank Space in the search bar
                        SearchOnNullOrEmptyText = false;
                        // SearchOnNullOrEmptyText is false only while SearchText is emptied, and
                        // is restored right after; the reload below then runs with empty search
                        // text.
                        SearchText = string.Empty;
                        SearchOnNullOrEmptyText = true;

                        UpdateSelectedFolderAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }

        }

        /// <summary>
        /// Base-class load hook, which OnEntered calls with clear set to true. It delegates to
        /// LoadFoldersAndDocumentsAsync without fromBack, so the selection never moves here.
        /// </summary>
        protected override async Task OnLoadItemsAsync(bool clear = false, CancellationToken cancellationToken = default)
        {
            await ExecuteWithLoadingAsync(async () =>
            {
                await LoadFoldersAndDocumentsAsync(clear);
            });
        }
    }
    #endregion
}
