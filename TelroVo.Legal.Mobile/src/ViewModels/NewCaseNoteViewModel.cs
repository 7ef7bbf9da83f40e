/*
 * Backs a form that creates a new note on a case or edits an existing one. OnEntered applies its
 * CaseNavigationParameters only on the first entry, deriving EditMode from whether a note was
 * passed, and sets the button, loading and header texts on every entry. A case can also be chosen
 * later through a CaseSelectorMessage, which fills both the combo box selection and Case.
 * OnSaveAsync runs SaveNoteAsync under ExecuteWithLoadingAsync, which updates or creates the note
 * through CaseService, broadcasts CaseNoteCreatedMessage on success and then hands over to the
 * base save. OnValidateSave adds a mandatory-case check to the base validation.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Toolkit.Mvvm.Input;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Models.NavigationParameters;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Toolkit.Mvvm.Messaging;
using TelroVo.Legal.Mobile.Messaging;
using TelroVo.Legal.Mobile.Services;
using TelroVo.Legal.Mobile.ViewModels.WKViewModels;

namespace TelroVo.Legal.Mobile.ViewModels
{
    public class NewCaseNoteViewModel : WKFormViewModelLegalBase
    {
        private readonly CaseService caseService;
        private string buttonConfirm;
        private string header;
        private bool editMode;
        private string content;
        private Case @case;
        private CaseNote caseNote;
        private bool hasErrorContent;
        private GenericComboBoxSelection<Case> caseComboBoxSelection = new GenericComboBoxSelection<Case>();
        private bool isCaseSelectorPageOpen;
        private string errorCaseMessage;

        public IAsyncRelayCommand SaveNoteCommand { get; }

        public string ButtonConfirm
        {
            get => buttonConfirm;
            set => SetProperty(ref buttonConfirm, value);
        }

        public string Header
        {
            get => header;
            set => SetProperty(ref header, value);
        }

        public bool EditMode
        {
            get => editMode;
            set => SetProperty(ref editMode, value);
        }

        public string Content
        {
            get => content;
            set => SetProperty(ref content, value);
        }

        public Case Case
        {
            get => @case;
            set => SetProperty(ref @case, value);
        }

        public CaseNote CurrentCaseNote
        {
            get => caseNote;
            set => SetProperty(ref caseNote, value);
        }

        public bool HasErrorContent
        {
            get => hasErrorContent;
            set => SetProperty(ref hasErrorContent, value);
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

        public NewCaseNoteViewModel(CaseService caseService)
        {
            this.caseService = caseService;
            // Only selector results tagged "NoteForm_Case" are taken, so other pages that use the
            // same message type cannot change this form's case. Clearing ErrorCaseMessage lets the
            // next OnValidateSave pass the case check, because that check fails whenever the
            // message is non-empty.
            Messenger.Register<CaseSelectorMessage>(this, async (_, message) =>
            {
                if (message.Value is CaseSelectorNavigationParameters navigationParameter &&
                    navigationParameter.IdSelector == "NoteForm_Case")
                {
                    CaseComboBoxSelection.Selected = navigationParameter.SelectedItem;
                    ErrorCaseMessage = string.Empty;
                    Case = navigationParameter.SelectedItem;
                    CaseComboBoxSelection.Description = navigationParameter.SelectedItem.Description; 
                }
            });
        }

        public override void OnEntered(object parameter)
        {
            // The parameter block runs once, and later entries skip it, so a case picked through
            // the selector message is not overwritten by the case that was originally passed in.
            if (!isLoaded)
            {
                if (parameter is CaseNavigationParameters navigationParameter)
                {
                    Case = navigationParameter.Case;
                    CurrentCaseNote = navigationParameter.CaseNote;
                    // A passed note means edit mode, and a null note means a new note will be
                    // created.
                    EditMode = CurrentCaseNote != null;
                    if (Case != null)
                    {
                        // A null case is not copied, so Selected stays null and OnValidateSave
                        // reports the mandatory field.
                        CaseComboBoxSelection.Selected = navigationParameter.Case;
                    }
                }
                isLoaded = true;
            }

            // Labels are reset on every entry. In edit mode Content is also reloaded from
            // CurrentCaseNote, so text typed before leaving the page is replaced by the stored
            // note content.
            if (EditMode == false)
            {
                ButtonConfirm = TranslationService.GetString("Note.CreateNote");
                ButtonLoadingTitle = TranslationService.GetString("Note.CreatingNote");
                IdButtonConfirm = "NewCaseNotePage_Button_Create";
                Header = TranslationService.GetString("Note.NewNote");
            }
            else
            {
                ButtonConfirm = TranslationService.GetString("Note.SaveNote");
                ButtonLoadingTitle = TranslationService.GetString("Note.SavingNote");
                IdButtonConfirm = "NewCaseNotePage_Button_Save";
                Header = TranslationService.GetString("Note.EditNote");
                Content = CurrentCaseNote.Content;
            }
        }

        protected override async Task OnSaveAsync()
        {
            await ExecuteWithLoadingAsync(async () => await SaveNoteAsync());
        }

        private async Task<bool> SaveNoteAsync()
        {
            // Empty or whitespace-only content stops here with HasErrorContent set, before any
            // busy flag is raised or the service is called.
            if (string.IsNullOrWhiteSpace(Content))
            {
                HasErrorContent = true;
                return false;
            }

            HasErrorContent = false;
            IsBusy = true;
            IsLoadingButton = true;

            try
            {
                // CurrentCaseNote, not EditMode, picks the call: an existing note is updated by
                // its Id, and otherwise a new note is saved on Case.Id. Both branches send the
                // same CaseNoteCreatedMessage and show the same create-error texts on failure.
                if (CurrentCaseNote != null)
                {
                    var updateResult = await caseService.UpdateNoteAsync(Case.Id, Content, CurrentCaseNote.Id);
                    if (updateResult.Success)
                    {
                        Messenger.Send(new CaseNoteCreatedMessage(new CaseNoteNavigationParameters(content, Case)));
                        await base.OnSaveAsync();
                    }
                    else
                    {
                        await ShowTranslatedErrorAsync("Case.Notes.CreateErrorDescription",
                            "Case.Notes.CreateErrorTitle");
                    }
                }
                else
                {
                    var createResult = await caseService.SaveNoteAsync(Case.Id, Content);
                    if (createResult.Success)
                    {
                        Messenger.Send(new CaseNoteCreatedMessage(new CaseNoteNavigationParameters(content, Case)));
                        await base.OnSaveAsync();
                    }
                    else
                    {
                        await ShowTranslatedErrorAsync("Case.Notes.CreateErrorDescription",
                            "Case.Notes.CreateErrorTitle");
                    }
                }

                // True here means no exception was thrown. A result with Success false also
                // reaches this line after its error has been shown.
                return true;
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
            finally
            {
                // This runs on success, failure and exception alike, so the form does not stay
                // busy after a save attempt.
                IsBusy = false;
                IsLoadingButton = false;
            }

            return false;
        }

        protected override bool OnValidateSave(bool isToScroll = true)
        {
            var  isValidateListCase = true;
            // The mandatory text is written only if no case error is already shown, so an existing
            // message is kept.
            if (CaseComboBoxSelection.Selected == null && string.IsNullOrWhiteSpace(ErrorCaseMessage))
            {
                ErrorCaseMessage = TranslationService.GetString("General.MandatoryField");
            }
            if (!string.IsNullOrWhiteSpace(ErrorCaseMessage))
            {
                isValidateListCase = false;
                // Clearing the key first makes the second assignment a real change, so SetProperty
                // raises a notification even when the key was already "CaseComboBoxSelection".
                SelectedScrollKey = string.Empty;
                SelectedScrollKey = "CaseComboBoxSelection";
            }

            // The case result is passed as the base isToScroll argument, so base validation gets
            // false when this check has already set the scroll target. Both checks must pass for
            // the form to be valid.
            var IsValidateHigher = base.OnValidateSave(isValidateListCase);

            return isValidateListCase && IsValidateHigher;
        }

        public override void AddValidations()
        {
        }
    }
}
