/*
 * Loads one document's properties, shows them for editing, checks them and sends them back to the
 * document service. OnEntered runs OnLoadItemsAsync, which fetches the form for a document id and
 * fills the title, owner, case, folder, description and flags. The constructor's messenger
 * handlers update the owner, case and path selections when a selector sends back a result with a
 * matching id. On save, OnValidateSave checks the selections and the base rules, and OnSaveAsync
 * copies the form values into DocumentPropertiesBase and sends it. DocumentPropertiesBase is
 * shared by the load, the title binding and the save.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Core.Mobile.Abstractions.Services.Remote;
using TelroVo.Core.Mobile.Abstractions.Validation;
using TelroVo.Core.Mobile.Abstractions.Validation.Rules;
using TelroVo.Legal.Mobile.Messaging;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Models.Documents;
using TelroVo.Legal.Mobile.Models.NavigationParameters;
using TelroVo.Legal.Mobile.Services;
using TelroVo.Legal.Mobile.ViewModels.WKViewModels;

namespace TelroVo.Legal.Mobile.ViewModels
{
    public class DocumentPropertiesFormViewModel : WKFormViewModelLegalBase
    {
        protected readonly ITranslationService translationService;
        protected readonly IAuthorizationService authorizationService;
        protected readonly DocumentService documentService;

        #region Parameters

        /// <summary>
        /// Holds the whole server response, including owner, case and folder. Each successful load
        /// replaces it.
        /// </summary>
        public DocumentPropertiesForm initializeDocumentPropertiesForm = new DocumentPropertiesForm();
        /// <summary>
        /// The object that is edited and sent on save. The load sets it to the response's
        /// DocumentProperties, and the save writes the form values into it before the update call.
        /// </summary>
        public DocumentPropertiesBase DocumentPropertiesBase = new DocumentPropertiesBase();
        /// <summary>
        /// A null id from the navigation parameter becomes 0 through GetValueOrDefault before the
        /// service call.
        /// </summary>
        protected long? docId = 0;

        private bool isNotCheckedOut;
        /// <summary>
        /// True unless the loaded CheckedOut is exactly true. It decides whether the owner, case
        /// and title are mandatory.
        /// </summary>
        public bool IsNotCheckedOut
        {
            get => isNotCheckedOut;
            set => SetProperty(ref isNotCheckedOut, value);
        }

        private string textButtonConfirm;
        public string TextButtonConfirm
        {
            get => textButtonConfirm;
            set => SetProperty(ref textButtonConfirm, value);
        }

        private OfficeMemberComboBoxSelection ownerComboBoxSelection = new OfficeMemberComboBoxSelection();
        public OfficeMemberComboBoxSelection OwnerComboBoxSelection
        {
            get => ownerComboBoxSelection;
            set => SetProperty(ref ownerComboBoxSelection, value);
        }

        private GenericComboBoxSelection<Case> caseComboBoxSelection = new GenericComboBoxSelection<Case>();
        public GenericComboBoxSelection<Case> CaseComboBoxSelection
        {
            get => caseComboBoxSelection;
            set => SetProperty(ref caseComboBoxSelection, value);
        }

        private GenericComboBoxSelection<FolderAndDocument> pathComboBoxSelection = new GenericComboBoxSelection<FolderAndDocument>();
        public GenericComboBoxSelection<FolderAndDocument> PathComboBoxSelection
        {
            get => pathComboBoxSelection;
            set => SetProperty(ref pathComboBoxSelection, value);
        }

        private bool isTitleRequired;
        public bool IsTitleRequired
        {
            get => isTitleRequired;
            set => SetProperty(ref isTitleRequired, value);
        }

        private bool isTitleReadOnly;
        public bool IsTitleReadOnly
        {
            get => isTitleReadOnly;
            set => SetProperty(ref isTitleReadOnly, value);
        }

        private string titleLabel;
        public string TitleLabel
        {
            get => titleLabel;
            set => SetProperty(ref titleLabel, value);
        }

        private bool isOwenerSelectorPageOpen;
        public bool IsOwenerSelectorPageOpen
        {
            get => isOwenerSelectorPageOpen;
            set => SetProperty(ref isOwenerSelectorPageOpen, value);
        }

        private string errorOwnerMessage;
        public string ErrorOwnerMessage
        {
            get => errorOwnerMessage;
            set => SetProperty(ref errorOwnerMessage, value);
        }

        private bool isCaseSelectorPageOpen;

        public bool IsCaseSelectorPageOpen
        {
            get => isCaseSelectorPageOpen;
            set => SetProperty(ref isCaseSelectorPageOpen, value);
        }

        private string errorCaseMessage;
        public string ErrorCaseMessage
        {
            get => errorCaseMessage;
            set => SetProperty(ref errorCaseMessage, value);
        }

        private bool isPathSelectorPageOpen;

        public bool IsPathSelectorPageOpen
        {
            get => isPathSelectorPageOpen;
            set => SetProperty(ref isPathSelectorPageOpen, value);
        }

        private string errorPathMessage;
        public string ErrorPathMessage
        {
            get => errorPathMessage;
            set => SetProperty(ref errorPathMessage, value);
        }
        

        private Validatable<string> titleObject;
        public Validatable<string> TitleObject
        {
            get => titleObject;
            set => SetProperty(ref titleObject, value);
        }

        private string description;
        public string Description
        {
            get => description;
            set => SetProperty(ref description, value);
        }

        private string extension;

        public string Extension
        {
            get => extension;
            set => SetProperty(ref extension, value);
        }
        #endregion
        public DocumentPropertiesFormViewModel(ITranslationService translationService, DocumentService documentService, IAuthorizationService authorizationService)
        {
            this.translationService = translationService;
            this.authorizationService = authorizationService;
            this.documentService = documentService;

            // Each handler applies only messages whose IdSelector equals its string and ignores
            // all others, including null values. The owner and case ids begin with "TaskForm_",
            // while the path id begins with "DocumentPropertiesForm_".
            Messenger.Register<OfficeMemberSelectorMessage>(this, (_, message) =>
            {
                OfficeMemberSelectorParameter value = message.Value;
                if (value != null && value.IdSelector == "TaskForm_OfficeMember")
                {
                    // The group is cleared so the selection holds a single member. Clearing the
                    // error removes any mandatory-field message left by an earlier validation.
                    OwnerComboBoxSelection.OfficeMember = null;
                    OwnerComboBoxSelection.OfficeMemberGroup = null;
                    OwnerComboBoxSelection.OfficeMember = value.SelectedItem;
                    ErrorOwnerMessage = string.Empty;
                }
            });

            Messenger.Register<CaseSelectorMessage>(this, (_, message) =>
            {
                CaseSelectorNavigationParameters value = message.Value;
                if (value != null && value.IdSelector == "TaskForm_Case")
                {
                    CaseComboBoxSelection.Selected = value.SelectedItem;
                    ErrorCaseMessage = string.Empty;
                }
            });

            Messenger.Register<PathSelectorMessage>(this, (_, message) =>
            {
                PathSelectorNavigationParameters value = message.Value;
                if (value != null && value.IdSelector == "DocumentPropertiesForm_Path")
                {
                    PathComboBoxSelection.Selected = value.SelectedItem;
                    ErrorPathMessage = string.Empty;
                }
            });
        }

        #region Methods

        /// <summary>
        /// Passes isInit as true, because SetValidationRules adds nothing when called with its
        /// default of false.
        /// </summary>
        public override void AddValidations()
        {
            SetValidationRules(true);
        }

        /// <summary>
        /// Sets the Validations rules.
        /// </summary>
        /// <param name="isInit">IsInit is the flag that use to allows initialing of validation rules.</param>
        private void SetValidationRules(bool isInit = false)
        {
            // DocumentPropertiesBase starts as a new instance. It is null only after a load whose
            // response had no DocumentProperties.
            if (isInit && DocumentPropertiesBase != null)
            {
                AddValidationRule(TitleObject, new IsNotNullOrEmptyRule<string>());
            }
        }

        public async override void OnEntered(object parameter)
        {
            // Once isLoaded is true, later entries skip the load and base.OnEntered.
            if (isLoaded)
            {
                return;
            }

            await base.ExecuteAsync(async () =>
            {
                await OnLoadItemsAsync(parameter);
            },
            hasSpinner: false);

            // Runs only after the load has finished, without a spinner.
            base.OnEntered(parameter);
        }

        protected async Task OnLoadItemsAsync(object parameter)
        {
            // The id is reset first so that a parameter of another type, or null, loads document 0
            // rather than the previous id.
            docId = 0;
            if (parameter is DocumentPropertiesFormNavigationParameters item)
            {
                docId = item.docId;
            }

            try
            {
                initializeDocumentPropertiesForm = await documentService.GetDocumentPropertiesAsync(docId.GetValueOrDefault());
            }
            catch (ApiException ex)
            {
                // Only a Forbidden status shows a message. Any other ApiException status returns
                // silently and leaves every field as it was.
                if (ex.StatusCode == HttpStatusCode.Forbidden)
                {
                    await ShowTranslatedErrorAsync("Generic.Forbidden", "Generic.Warning", ex, true);
                }
                return;
            }

            DocumentPropertiesBase = initializeDocumentPropertiesForm.DocumentProperties;
            // The method returns here before TitleObject is built, so the title keeps its earlier
            // value, which is null on a first load.
            if (DocumentPropertiesBase == null)
            {
                await ShowErrorAsync(TranslationService.GetString("Generic.DocumentPropertiesEmpty"), TranslationService.GetString("Generic.Warning"), null, true);
                return;
            }

            // Binds the title to DocumentPropertiesBase.Title and starts it with the loaded title.
            TitleObject = new ValidatableProperty<DocumentPropertiesBase, string>(DocumentPropertiesBase,
                () => DocumentPropertiesBase.Title)
            {
                Value = initializeDocumentPropertiesForm?.DocumentProperties?.Title
            };

            // The owner is taken from the server only when none is selected yet, so an owner
            // chosen through the selector survives a reload. Case and folder are overwritten on
            // every load.
            if (OwnerComboBoxSelection.OfficeMember == null)
            {
                OwnerComboBoxSelection.OfficeMember = initializeDocumentPropertiesForm.Owner;
            }

            CaseComboBoxSelection.Selected = initializeDocumentPropertiesForm?.Case;
            PathComboBoxSelection.Selected = initializeDocumentPropertiesForm?.Folder;
            Description = initializeDocumentPropertiesForm?.DocumentProperties?.Description;
            Extension = initializeDocumentPropertiesForm?.DocumentProperties?.Extension;

            // For example, CheckedOut null or false gives true, and only true gives false.
            IsNotCheckedOut = initializeDocumentPropertiesForm?.DocumentProperties?.CheckedOut != true;

            // An email title is read-only and never required. Any other title is required only
            // when the document is not checked out.
            bool isEmail = IsEmail(initializeDocumentPropertiesForm);
            IsTitleRequired = !isEmail && IsNotCheckedOut;
            IsTitleReadOnly = isEmail;
            TitleLabel = isEmail ? TranslationService.GetString("Document.EmailTitle") : TranslationService.GetString("Document.Title");
        }

        private bool IsEmail(DocumentPropertiesForm propertiesForm)
        {
            // The extension is trimmed and lower-cased, so " .MSG " becomes ".msg" and counts as
            // email. An Email typology counts as email whatever the extension.
            string lowerExtension = propertiesForm?.DocumentProperties?.Extension?.Trim().ToLower();
            return propertiesForm?.DocumentProperties?.Typology == DocumentTypology.Email
                                        || lowerExtension == ".msg" || lowerExtension == ".eml";
        }

        protected virtual async Task<bool> SaveDocumentPropertiesAsync()
        {
            try
            {
                // Owner and case fall back to the ids already stored when nothing is selected. The
                // description is copied even when it is null.
                DocumentPropertiesBase.Title = TitleObject.Value;

                DocumentPropertiesBase.OwnerId = (int?)OwnerComboBoxSelection?.OfficeMember?.Id ?? DocumentPropertiesBase.OwnerId;
                DocumentPropertiesBase.CaseId = (int?)CaseComboBoxSelection?.Selected?.Id ?? DocumentPropertiesBase.CaseId;
                DocumentPropertiesBase.Description = Description;
                // There is no fallback here, so a null path selection or a selected item without
                // an id throws, and the catch below shows that error and returns false.
                DocumentPropertiesBase.FolderId = (int)PathComboBoxSelection.Selected.Id;

                ApiResponse response = await documentService.UpdateDocumentPropertiesAsync(DocumentPropertiesBase);

                if (response.Success)
                {
                    // On success, other listeners are told through a message with a null payload.
                    Messenger.Send(new SaveDocumentPropertiesMessage(null));
                    return true;
                }

                // The server's message is used when it has text. Otherwise a translated generic
                // save error is shown.
                await ShowErrorAsync(!string.IsNullOrWhiteSpace(response.Error?.Message)
                    ? response.Error?.Message
                    : TranslationService.GetString("Appointment.GenericSaveError"),
                    TranslationService.GetString("Generic.Warning"));

                return false;
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
                return false;
            }
            finally
            {
                // Hides the spinner on success, on failure and after an exception.
                IsSpinnerVisible = false;
            }
        }
        #endregion

        #region Validations
        /// <summary>
        /// An error message is set only when none is present, so an existing message is kept. Owner
        /// and case are mandatory only when the document is not checked out, but the path is always
        /// mandatory. For example, a checked-out document with no owner and no path fails only on
        /// the path. Any non-empty message fails the check, including one set elsewhere, until a
        /// selector reply clears it.
        /// </summary>
        protected override bool OnValidateSave(bool isToScroll = true)
        {
            bool isValidate = true;
            if (IsNotCheckedOut && OwnerComboBoxSelection.OfficeMember == null
                && string.IsNullOrWhiteSpace(ErrorOwnerMessage))
            {
                ErrorOwnerMessage = TranslationService.GetString("General.MandatoryField");
            }
            
            if (!string.IsNullOrWhiteSpace(ErrorOwnerMessage))
            {
                isValidate = false;
            }         

            if (IsNotCheckedOut && CaseComboBoxSelection.Selected == null
                && string.IsNullOrWhiteSpace(ErrorCaseMessage))
            {
                ErrorCaseMessage = TranslationService.GetString("General.MandatoryField");
            }

            if (PathComboBoxSelection.Selected == null
                && string.IsNullOrWhiteSpace(ErrorPathMessage))
            {
                ErrorPathMessage = TranslationService.GetString("General.MandatoryField");
            }

            if (!string.IsNullOrWhiteSpace(ErrorCaseMessage))
            {
                isValidate = false;
            }

            if (!string.IsNullOrWhiteSpace(ErrorPathMessage))
            {
                isValidate = false;
            }

            // Because of short-circuit evaluation, the base checks, including the title rule, run
            // only when the local checks pass.
            return isValidate && base.OnValidateSave();
        }

        /// <summary>
        /// The base save step runs only after the update succeeds. On failure the form stays open
        /// with the error shown.
        /// </summary>
        protected async override Task OnSaveAsync()
        {
            bool response = await SaveDocumentPropertiesAsync();

            if (response)
            {
                await base.OnSaveAsync();
            }
        }

        #endregion
    }
}
