/*
 * Runs the action menu for an opened document. The open command stores the given document in
 * OpenedDocument, refills DocumentMenuItems and sets IsOpenedDocumentMenu so the view can show the
 * menu. The hide command resets the document and the flag, and the selection command branches on
 * the chosen item's action type. None of the three methods awaits anything, so each finishes
 * synchronously and hands back an already completed task. Menu text comes from the inherited
 * TranslationService rather than the injected translationService field.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Microsoft.Toolkit.Mvvm.Input;
using Microsoft.Toolkit.Mvvm.Messaging;
using TinyHelpers.Extensions;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Legal.Mobile.Messaging;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Models.NavigationParameters;
using TelroVo.Legal.Mobile.Services;
using TelroVo.Legal.Mobile.ViewModels.WKViewModels;
using Xamarin.Essentials;
using System.Text;

namespace TelroVo.Legal.Mobile.ViewModels
{
    public class PdfViewerViewModel : WKViewModelLegalBase
    {
        private readonly ITranslationService translationService;
        private readonly AppointmentService appointmentService;

        #region private
        Document openedDocument;
        bool isOpenedDocumentMenu;
        /// <summary>
        /// The collection starts empty, and OpenMenuDocumentAsync clears and refills this same
        /// instance, so a bound view sees item changes. Assigning DocumentMenuItems instead
        /// replaces the instance and raises a property change.
        /// </summary>
        ObservableCollection<ActionMenuItem<DocumentActionType>> documentMenuItems = new ObservableCollection<ActionMenuItem<DocumentActionType>>();
        #endregion

        #region Public Properties
        /// <summary>
        /// Takes the open command's argument as it stands, so it can be null if the command is run
        /// with no parameter. Hiding the menu puts an empty Document here.
        /// </summary>
        public Document OpenedDocument
        {
            get => openedDocument;
            set => SetProperty(ref openedDocument, value);
        }

        public IAsyncRelayCommand HideMenuDocumentCommand { get; }
        public IAsyncRelayCommand<Document> OpenMenuDocumentCommand { get; }
        public IAsyncRelayCommand<ActionMenuItem<DocumentActionType>> SelectedDocumentMenuItemCommand { get; }

        public ObservableCollection<ActionMenuItem<DocumentActionType>> DocumentMenuItems
        {
            get => documentMenuItems;
            set => SetProperty(ref documentMenuItems, value);
        }
        public bool IsOpenedDocumentMenu
        {
            get => isOpenedDocumentMenu;
            set => SetProperty(ref isOpenedDocumentMenu, value);
        }
        #endregion

        #region Constructors
        public PdfViewerViewModel(ITranslationService translationService, AppointmentService appointmentService)
        {
            this.translationService = translationService;
            this.appointmentService = appointmentService;

            // The commands are created once here. Each one wraps a method below that does all its
            // work before returning.
            HideMenuDocumentCommand = new AsyncRelayCommand(HideMenuDocumentAsync);
            OpenMenuDocumentCommand = new AsyncRelayCommand<Document>(OpenMenuDocumentAsync);
            SelectedDocumentMenuItemCommand = new AsyncRelayCommand<ActionMenuItem<DocumentActionType>>(ActionSelectedDocumentMenuItemAsync);
        }
        #endregion

        #region
        /// <summary>
        /// The menu is rebuilt on every open. Share is currently its only entry, so the count check
        /// always passes and the menu always opens.
        /// </summary>
        Task OpenMenuDocumentAsync(Document openedDocument)
        {
            OpenedDocument = openedDocument;

            // Clearing first means repeated opens rebuild the list instead of appending another
            // Share entry each time. For example, three opens without this line would leave three
            // Share items.
            DocumentMenuItems.Clear();

            DocumentMenuItems.Add(new ActionMenuItem<DocumentActionType>(DocumentActionType.Share, "ActionMenu_Document_Share", string.Empty,
                                                                  TranslationService.GetString("Case.Document.Share"), "\uEB83",
                                                                  "wk-icons.ttf", true, true));

            if (DocumentMenuItems.Count > 0)
                IsOpenedDocumentMenu = true;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Closing the menu puts an empty Document in place of null, so bindings on OpenedDocument
        /// still have an object to read.
        /// </summary>
        Task HideMenuDocumentAsync()
        {
            OpenedDocument = new Document();
            IsOpenedDocumentMenu = false;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Each action type has its own case; none of them changes any state yet. A value not
        /// listed falls through to the completed task.
        /// </summary>
        Task ActionSelectedDocumentMenuItemAsync(ActionMenuItem<DocumentActionType> actionMenuItem)
        {
            // The item must not be null, because its Action is read with no check.
            switch (actionMenuItem.Action)
            {
                case DocumentActionType.Preview:
                    {
                        break;
                    }
                case DocumentActionType.Properties:
                    {
                        break;
                    }
                case DocumentActionType.Share:
                    {
                        break;
                    }
                case DocumentActionType.NewFollowUp:
                    {
                        break;
                    }
                case DocumentActionType.EditFollowUp:
                    {
                        break;
                    }
                case DocumentActionType.DeleteFollowUp:
                    {
                        break;
                    }
            }
            return Task.CompletedTask;
        }

        void SetView()
        {
        }
        #endregion
    }
}
