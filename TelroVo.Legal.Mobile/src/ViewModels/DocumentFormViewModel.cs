/*
 * Backs a form that uploads a picked file as a document into a folder of a case. OnEntered reads
 * the navigation parameters once: the file, an optional case and whether the form was opened from
 * login. Choosing a case, either from the parameters or from a CaseSelectorMessage, looks up that
 * case's root folder and preselects it as the path. A PathSelectorMessage can then replace that
 * folder. Saving validates the case and path, checks the file's extension and size, uploads it,
 * navigates away, can open a follow-up and broadcasts an UploadDocumentMessage.
 */
using System;
using System.Threading.Tasks;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Legal.Mobile.Messaging;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Models.NavigationParameters;
using TelroVo.Legal.Mobile.Services;
using TelroVo.Legal.Mobile.ViewModels.WKViewModels;
using Xamarin.Essentials;
using Microsoft.Toolkit.Mvvm.Input;
using Microsoft.Toolkit.Mvvm.Messaging;
using TelroVo.Core.Mobile.Abstractions.Services.Remote;
using System.IO;
using TelroVo.Core.Mobile.Abstractions.Validation.Rules;
using TelroVo.Core.Mobile.Abstractions.Validation;
using TelroVo.Legal.Mobile.Models.Calendar;

namespace TelroVo.Legal.Mobile.ViewModels
{
    public class DocumentFormViewModel :  WKFormViewModelLegalBase
    {
        #region Private Members

        /// <summary>
        /// The target object for FileNameWithoutExtension, which is bound to its Filename member.
        /// </summary>
        protected DocumentFormDto managedDocument = new DocumentFormDto();

        readonly ITranslationService translationService;
        readonly DocumentService documentService;
        readonly MediaService mediaService;

        /// <summary>
        /// Set only when the navigation parameters carry a FileResult. It supplies the extension,
        /// the size check and the uploaded content.
        /// </summary>
        FileResult fileToUpload;

        bool isCaseSelectorPageOpen;
        string errorCaseMessage;

        bool isPathSelectorPageOpen;
        string errorPathMessage;

        GenericComboBoxSelection<Case> caseComboBoxSelection = new GenericComboBoxSelection<Case>();
        GenericComboBoxSelection<FolderAndDocument> pathComboBoxSelection = new GenericComboBoxSelection<FolderAndDocument>();

        Validatable<string> fileNameWithoutExtension;
        string description;

        bool isAddFollowUpChecked;

        /// <summary>
        /// When true, both a successful save and the back button go to the "//main" route instead
        /// of returning to the previous page.
        /// </summary>
        bool fromLogin;

        /// <summary>
        /// Taken from the file's FullPath when loading. The upload and the error messages take the
        /// extension from FileName instead.
        /// </summary>
        public string fileExtension;

        #endregion

        #region Constructors

        public DocumentFormViewModel(DocumentService documentService, MediaService mediaService)
        {
            this.documentService = documentService;
            this.mediaService = mediaService;

            Title = TranslationService.GetString("DocumentForm.Title");

            // Only selections tagged "DocumentForm_Case" apply, and any other IdSelector is
            // ignored. A new case clears its error and reloads the root folder, which replaces any
            // folder picked for the previous case.
            Messenger.Register<CaseSelectorMessage>(this, async (_, message) =>
            {
                CaseSelectorNavigationParameters caseSelectorNavigationParameter = message.Value;
                if (caseSelectorNavigationParameter != null && caseSelectorNavigationParameter.IdSelector == "DocumentForm_Case")
                {
                    CaseComboBoxSelection.Selected = caseSelectorNavigationParameter.SelectedItem;
                    ErrorCaseMessage = string.Empty;
                    await LoadRootPathAsync();
                }
            });
            // Selected is set on the existing selection object, so the PathComboBoxSelection
            // setter never runs. The explicit OnPropertyChanged by name is what lets bindings on
            // the path refresh.
            Messenger.Register<PathSelectorMessage>(this, (_, message) =>
            {
                PathSelectorNavigationParameters pathSelectorNavigationParameter = message.Value;
                if (pathSelectorNavigationParameter != null && pathSelectorNavigationParameter.IdSelector == "DocumentForm_Path")
                {
                    PathComboBoxSelection.Selected = pathSelectorNavigationParameter.SelectedItem;
                    OnPropertyChanged("PathComboBoxSelection");
                    ErrorPathMessage = string.Empty;
                }
            });
        }

        #endregion

        #region Properties
        public DocumentFormDto ManagedDocument
        {
            get => managedDocument;
            set => SetProperty(ref managedDocument, value);
        }

        public GenericComboBoxSelection<Case> CaseComboBoxSelection
        {
            get => caseComboBoxSelection;
            set => SetProperty(ref caseComboBoxSelection, value);
        }

        public bool IsCaseSelectorPageOpen
        {
            get => isCaseSelectorPageOpen;
            set => SetProperty(ref isCaseSelectorPageOpen, value);
        }

        public string ErrorCaseMessage
        {
            get => errorCaseMessage;
            set => SetProperty(ref errorCaseMessage, value);
        }

        public GenericComboBoxSelection<FolderAndDocument> PathComboBoxSelection
        {
            get => pathComboBoxSelection;
            set => SetProperty(ref pathComboBoxSelection, value);
        }

        public bool IsPathSelectorPageOpen
        {
            get => isPathSelectorPageOpen;
            set => SetProperty(ref isPathSelectorPageOpen, value);
        }

        public string ErrorPathMessage
        {
            get => errorPathMessage;
            set => SetProperty(ref errorPathMessage, value);
        }

        public Validatable<string> FileNameWithoutExtension
        {
            get => fileNameWithoutExtension;
            set => SetProperty(ref fileNameWithoutExtension, value);
        }

        public string FileExtension
        {
            get => fileExtension;
            set => SetProperty(ref fileExtension, value);
        }

        public string Description
        {
            get => description;
            set => SetProperty(ref description, value);
        }

        public bool IsAddFollowUpChecked
        {
            get => isAddFollowUpChecked;
            set => SetProperty(ref isAddFollowUpChecked, value);
        }

        #endregion

        #region Validations
        /// <summary>
        /// Registers the rule only on the init call, so the file name must be neither null nor
        /// empty for the base validation to pass.
        /// </summary>
        public override void AddValidations()
        {
            SetValidationRules(true);
        }

        void SetValidationRules(bool isInit = false)
        {
            if (isInit)
            {
                AddValidationRule(FileNameWithoutExtension, new IsNotNullOrEmptyRule<string>());
            }
        }
        #endregion

        /// <summary>
        /// isLoaded makes loading happen once, so returning to this page keeps the user's edits.
        /// Loading runs inside ExecuteAsync before base.OnEntered is called.
        /// </summary>
        public async override void OnEntered(object parameter)
        {
            if (isLoaded)
            {
                return;
            }

            await ExecuteAsync(async () =>
            {
                await OnLoadItemsAsync(parameter);
            });

            base.OnEntered(parameter);
        }

        protected async Task OnLoadItemsAsync(object parameter)
        {
            try
            {
                if (parameter is DocumentFormNavigationParameters documentNavigationParameters)
                {
                    if (documentNavigationParameters.FileResult != null)
                    {
                        fileToUpload = documentNavigationParameters.FileResult;
                        // Wraps the value so edits flow to managedDocument.Filename. For example,
                        // a FileName of "contract.pdf" gives "contract", and FileExtension becomes
                        // ".pdf" from the full path.
                        FileNameWithoutExtension = new ValidatableProperty<DocumentFormDto, string>(ManagedDocument, () => managedDocument.Filename)
                        {
                            Value = Path.GetFileNameWithoutExtension(documentNavigationParameters.FileResult.FileName)
                        };
                        FileExtension = Path.GetExtension(fileToUpload.FullPath);
                    }

                    // A case passed in by the caller gets its root folder loaded immediately, so
                    // the path is preselected without opening the selector.
                    if (documentNavigationParameters.Case != null)
                    {
                        CaseComboBoxSelection.Selected = documentNavigationParameters.Case;
                        await LoadRootPathAsync();
                    }

                    // Read on every load, and it defaults to whatever the parameters hold even
                    // when no file or case is given.
                    fromLogin = documentNavigationParameters.FromLogin;
                }
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
        }

        /// <summary>
        /// Asks the document service for the root folder of the selected case, passing 0 as the
        /// second argument. A null result leaves the current path untouched, and failures are shown
        /// to the user instead of being thrown.
        /// </summary>
        private async Task LoadRootPathAsync()
        {
            try
            {
                var rootFolder = await documentService.SearchRootFoldersAsync(CaseComboBoxSelection.Selected.Id, 0);

                if (rootFolder != null)
                {
                    PathComboBoxSelection.Selected = rootFolder;
                    // A fake root shows its bare name, or "" when the name is null. A real folder
                    // is shown one level up, so "Contracts" becomes "..\Contracts".
                    if (PathComboBoxSelection.Selected.IsFakeRoot)
                        PathComboBoxSelection.Selected.CompletePath = rootFolder.Name ?? "";
                    else
                        PathComboBoxSelection.Selected.CompletePath = $@"..\{rootFolder.Name}";
                }
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
        }

        /// <summary>
        /// Sends the edited name, the extension from the original FileName, the description, the
        /// case id and the folder id. It returns the created Document only when the result reports
        /// Success. Both a failed result and an exception end in null, which OnSaveAsync treats as
        /// "stay on the form".
        /// </summary>
        public async Task<Document> UploadDocumentAsync()
        {
            try
            {
                var result = await documentService.UploadDocumentAsync(new UploadDocumentDTO(FileNameWithoutExtension.Value, System.IO.Path.GetExtension(fileToUpload.FileName), Description, CaseComboBoxSelection.Selected.Id, PathComboBoxSelection.Selected.Id), fileToUpload);
                if (result != null && result.Success)
                {
                    return result.Result;
                }
                else
                {
                    // The warning names the file as edited name plus original extension, for
                    // example "contract" + ".pdf".
                    await ShowErrorAsync(string.Format(TranslationService.GetString("File.UploadUnknownError"), FileNameWithoutExtension.Value + System.IO.Path.GetExtension(fileToUpload.FileName)), TranslationService.GetString("Generic.Warning"));
                }
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
            return null;
        }

        protected override bool OnValidateSave(bool isToScroll = true)
        {
            // Empty Selected check
            if (CaseComboBoxSelection.Selected == null && string.IsNullOrWhiteSpace(ErrorCaseMessage))
                ErrorCaseMessage = TranslationService.GetString("General.MandatoryField");
            // The case is checked before the path, so at most one error appears per attempt. An
            // error message still present blocks saving even after a value is selected. Only a
            // selector message clears it.
            if (!string.IsNullOrWhiteSpace(ErrorCaseMessage))
                return false;

            if (PathComboBoxSelection.Selected == null && string.IsNullOrWhiteSpace(ErrorPathMessage))
                ErrorPathMessage = TranslationService.GetString("General.MandatoryField");
            if (!string.IsNullOrWhiteSpace(ErrorPathMessage))
                return false;

            // Always passes true, so the base check scrolls whatever isToScroll was given.
            return base.OnValidateSave(true);
        }

        /// <summary>
        /// The checks run in this order: extension, then size, then upload. Each failure shows a
        /// warning and returns without uploading or navigating.
        /// </summary>
        protected override async Task OnSaveAsync()
        {
            await ExecuteAsync(async () =>
            {
                bool isSupported = await mediaService.CheckExtensionAsync(fileToUpload.FileName);
                if (!isSupported)
                {
                    await ShowErrorAsync(string.Format(TranslationService.GetString("File.ExtensionNotSupportedDescription"), FileNameWithoutExtension.Value + System.IO.Path.GetExtension(fileToUpload.FileName), System.IO.Path.GetExtension(fileToUpload.FileName)), TranslationService.GetString("Generic.Warning"));
                    return;
                }

                // The limit comes from the signed-in user's settings, in megabytes, and that same
                // number appears in the warning text.
                var size = await mediaService.CheckSizeAsync(IdentityService.User.GetMobileMaxSizeMBImportSingleFile(), fileToUpload);
                if (!size)
                {
                    await ShowErrorAsync(string.Format(TranslationService.GetString("File.UploadMaxSizeErrorDescription"), FileNameWithoutExtension.Value + System.IO.Path.GetExtension(fileToUpload.FileName), IdentityService.User.GetMobileMaxSizeMBImportSingleFile()), TranslationService.GetString("Generic.Warning"));
                    return;
                }

                var result = await UploadDocumentAsync();

                // A null result means the upload failed and was already reported, so the form
                // stays open for another try.
                if (result != null)
                {
                    // The form is left, so it stops receiving selections, as on back.
                    UnregisterAllMessages();
                    if (fromLogin)
                        await NavigationService.NavigateToAsync("//main");
                    else
                        await base.OnSaveAsync();

                    // The follow-up page opens after leaving this form and receives the new
                    // document and its case.
                    if (IsAddFollowUpChecked)
                    {
                        await NavigationService.NavigateToAsync("NewFollowUp", new FollowUpNavigationParameter(result, CaseComboBoxSelection.Selected));
                    }

                    // Sent with a null payload, so listeners are told only that an upload finished
                    // and not which document it was.
                    Messenger.Send(new UploadDocumentMessage(null));
                }
            });
        }

        /// <summary>
        /// Mirrors the navigation after saving: a form opened from login leads to "//main" and
        /// never back to the login flow.
        /// </summary>
        public override async Task OnBackButtonPressedAsync()
        {
            if (fromLogin)
                await NavigationService.NavigateToAsync("//main");
            else
                await NavigationService.GoBackAsync();
        }
    }
}
