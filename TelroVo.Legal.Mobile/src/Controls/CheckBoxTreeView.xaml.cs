/*
 * A Xamarin.Forms control that shows a bindable collection of participants and lets the user edit
 * it through three commands: open a selector page, clear all, and remove one item. Every edit
 * works on the collection held in Value itself. After each change the control recomputes two
 * pieces of UI: the empty-list grid, shown only in edit mode when nothing is selected, and the
 * clear-all label, shown only in edit mode when something is selected. The Value change callback
 * applies the same rule when a new collection is assigned.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Microsoft.Toolkit.Mvvm.Input;
using Xamarin.Forms;
using TelroVo.Core.Mobile.Abstractions.Views;

namespace TelroVo.Legal.Mobile.Controls
{
    public partial class PartecipantComboBox : WKContentViewBase
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the name to edit base automation ID.
        /// </summary>
        public string EditBaseAutomationId
        {
            get => (string)GetValue(EditBaseAutomationIdProperty);
            set => SetValue(EditBaseAutomationIdProperty, value);
        }

        public bool IsRequired
        {
            get => (bool)GetValue(IsRequiredProperty);
            set => SetValue(IsRequiredProperty, value);
        }

        public string IdSelector
        {
            get => (string)GetValue(IdSelectorProperty);
            set => SetValue(IdSelectorProperty, value);
        }

        public long? CaseId
        {
            get => (long?)GetValue(CaseIdProperty);
            set => SetValue(CaseIdProperty, value);
        }

        public bool IsEditedMode
        {
            get => (bool)GetValue(IsEditedModeProperty);
            set => SetValue(IsEditedModeProperty, value);
        }

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        /// <summary>
        /// Set to true for as long as OpenSearchPageAsync is delaying and navigating, and reset to
        /// false after navigation returns.
        /// </summary>
        public bool IsSearchPageOpen
        {
            get => (bool)GetValue(IsSearchPageOpenProperty);
            set => SetValue(IsSearchPageOpenProperty, value);
        }

        public ObservableCollection<Models.Participant.GeneralParticipant> Value
        {
            get => (ObservableCollection<Models.Participant.GeneralParticipant>)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        public IAsyncRelayCommand OpenSearchPageCommand
        {
            get { return (IAsyncRelayCommand)GetValue(OpenSearchPageCommandProperty); }
            set { SetValue(OpenSearchPageCommandProperty, value); }
        }

        public IAsyncRelayCommand UnselectedIdentityCommand
        {
            get { return (IAsyncRelayCommand)GetValue(UnselectedIdentityCommandProperty); }
            set { SetValue(UnselectedIdentityCommandProperty, value); }
        }

        public IAsyncRelayCommand<object> RemoveFilterCommand
        {
            get { return (IAsyncRelayCommand<object>)GetValue(RemoveFilterCommandProperty); }
            set { SetValue(RemoveFilterCommandProperty, value); }
        }

        public string ErrorMessage
        {
            get => (string)GetValue(ErrorMessageProperty);
            set => SetValue(ErrorMessageProperty, value);
        }



        #endregion

        #region Constructors
        public PartecipantComboBox()
        {

            try
            {
                InitializeComponent();
            }
            catch (Exception)
            {
                
            }
            // The commands wrap the private methods below and are set after InitializeComponent,
            // whether or not that call succeeded.
            OpenSearchPageCommand = new AsyncRelayCommand(OpenSearchPageAsync);
            UnselectedIdentityCommand = new AsyncRelayCommand(UnselectedIdentityAsync);
            RemoveFilterCommand = new AsyncRelayCommand<Object>(RemoveFilterAsync);


        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Clear all the selections
        /// </summary>
        private Task UnselectedIdentityAsync()
        {
            // Clearing the collection in place does not reassign the Value property, so
            // ValueChanged does not run. The visibility is therefore set here by hand.
            Value.Clear();
            // The collection is empty now, so the empty-list grid follows only IsEditedMode, and
            // the clear-all label is always hidden.
            gridEmptyListOpenPage.IsVisible = IsEditedMode;
            labelClearAll.IsVisible = false;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Go to selector page with the selections
        /// </summary>
        private async Task OpenSearchPageAsync()
        {
            IsSearchPageOpen = true;

            // Waits 100 ms after setting the flag before navigation starts.
            await Task.Delay(100);
            //navigazione alla pagina per la selezione
            await NavigationService.NavigateToAsync("PartecipantsSelector", new Models.NavigationParameters.PartecipantsSelectorParameter(Value, IdSelector, CaseId, true));

            IsSearchPageOpen = false;
        }

        private Task RemoveFilterAsync(Object item)
        {
            // An argument that is not a participant removes nothing, but visibility is still
            // recomputed below.
            if (item is Models.Participant.GeneralParticipant participant)
            {
                Value.Remove(participant);
            }

            // For example, in edit mode, removing the last of one item leaves Count 0, which shows
            // the grid and hides the label. Outside edit mode both stay hidden.
            gridEmptyListOpenPage.IsVisible = IsEditedMode && Value.Count == 0;
            labelClearAll.IsVisible = IsEditedMode && Value.Count > 0;

            return Task.CompletedTask;
        }

        /// <summary>
        /// Value has changed
        /// </summary>
        private static void ValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (PartecipantComboBox)bindable;
            // The check fails for a null new value, so assigning null leaves both visibility flags
            // as they were.
            if (newValue is ObservableCollection<Models.Participant.GeneralParticipant> selecteds)
            {
                control.gridEmptyListOpenPage.IsVisible = control.IsEditedMode && (selecteds == null || selecteds.Count == 0);
                control.labelClearAll.IsVisible = control.IsEditedMode && selecteds.Count > 0;
            }

        }

        #endregion
    }
}
