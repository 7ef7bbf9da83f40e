/*
 * Hosts a search field with participant chips and exposes its state and actions as bindable
 * properties, so a page's view model can supply the selected participants, the search text, the
 * placeholder and several async commands. Every property binds two-way by default, and all of them
 * start as null except IsSearching, which starts as true. When the field gains or loses focus, the
 * matching focused or unfocused command runs if one is bound. A tap on the control calls
 * FocusedTextEdit, which takes focus off the field and gives it back.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PartecipantsPillsInput : ContentView
    {
        public PartecipantsPillsInput()
        {
            // Builds the tree declared in the XAML and assigns the textEdit field, so
            // FocusedTextEdit and the focus handlers only work once this has run.
            InitializeComponent();
        }

        #region BindableProperty
        /// <summary>
        /// Reads true until a binding or setter supplies false. Because the default mode is TwoWay,
        /// a binding declared without a mode also pushes changes made here back to the source.
        /// </summary>
        public static BindableProperty IsSearchingProperty = BindableProperty.Create(nameof(IsSearching),
            typeof(bool), 
            typeof(PartecipantsPillsInput), 
            true,
            BindingMode.TwoWay);

        public bool IsSearching
        {
            get { return (bool)GetValue(IsSearchingProperty); }
            set { SetValue(IsSearchingProperty, value); }
        }

        /// <summary>
        /// Starts as null, so the chips have nothing to show until a collection is bound. Using an
        /// ObservableCollection lets adding or removing a participant refresh bound items without
        /// replacing the whole collection.
        /// </summary>
        public static BindableProperty SelectedIdentityProperty = BindableProperty.Create(nameof(SelectedIdentity),
            typeof(System.Collections.ObjectModel.ObservableCollection<Models.Participant.GeneralParticipant>),
            typeof(PartecipantsPillsInput),
            null,
            BindingMode.TwoWay);

        public System.Collections.ObjectModel.ObservableCollection<Models.Participant.GeneralParticipant> SelectedIdentity
        {
            get { return (System.Collections.ObjectModel.ObservableCollection<Models.Participant.GeneralParticipant>)GetValue(SelectedIdentityProperty); }
            set { SetValue(SelectedIdentityProperty, value); }
        }

        /// <summary>
        /// Each chip passes its own participant as the parameter when its remove button or glyph is
        /// tapped. The property is registered as the non-generic IAsyncRelayCommand, matching the
        /// accessor that reads and writes it.
        /// </summary>
        public static BindableProperty RemoveFilterCommandProperty = BindableProperty.Create(nameof(RemoveFilterCommand),
            typeof(Microsoft.Toolkit.Mvvm.Input.IAsyncRelayCommand),
            typeof(PartecipantsPillsInput),
            null,
            BindingMode.TwoWay);

        /// <summary>
        /// The getter casts whatever is stored, so only an IAsyncRelayCommand or null should be
        /// assigned.
        /// </summary>
        public Microsoft.Toolkit.Mvvm.Input.IAsyncRelayCommand RemoveFilterCommand
        {
            get { return (Microsoft.Toolkit.Mvvm.Input.IAsyncRelayCommand)GetValue(RemoveFilterCommandProperty); }
            set { SetValue(RemoveFilterCommandProperty, value); }
        }


        /// <summary>
        /// Text shown in the search field while it is empty; null shows no placeholder.
        /// </summary>
        public static BindableProperty PlaceholderSearchTextProperty = BindableProperty.Create(nameof(PlaceholderSearchText),
            typeof(string),
            typeof(PartecipantsPillsInput),
            null,
            BindingMode.TwoWay);

        public string PlaceholderSearchText
        {
            get { return (string)GetValue(PlaceholderSearchTextProperty); }
            set { SetValue(PlaceholderSearchTextProperty, value); }
        }

        /// <summary>
        /// The editor writes typed text back here, for the screen to search with when
        /// SearchTextChangedCommad runs: the behavior runs it once typing stops for 500 ms and the
        /// text is at least 3 characters long.
        /// </summary>
        public static BindableProperty SearchTextProperty = BindableProperty.Create(nameof(SearchText),
          typeof(string),
          typeof(PartecipantsPillsInput),
          null,
          BindingMode.TwoWay);

        public string SearchText
        {
            get { return (string)GetValue(SearchTextProperty); }
            set { SetValue(SearchTextProperty, value); }
        }

        public static BindableProperty SearchTextChangedCommadProperty = BindableProperty.Create(nameof(SearchTextChangedCommad),
           typeof(Microsoft.Toolkit.Mvvm.Input.IAsyncRelayCommand),
           typeof(PartecipantsPillsInput),
           null,
           BindingMode.TwoWay);

        /// <summary>
        /// The misspelled name is the public binding name, so markup and view models must use it
        /// exactly as written.
        /// </summary>
        public Microsoft.Toolkit.Mvvm.Input.IAsyncRelayCommand SearchTextChangedCommad
        {
            get { return (Microsoft.Toolkit.Mvvm.Input.IAsyncRelayCommand)GetValue(SearchTextChangedCommadProperty); }
            set { SetValue(SearchTextChangedCommadProperty, value); }
        }

        public static BindableProperty SearchTextFocusedCommandProperty = BindableProperty.Create(nameof(SearchTextFocusedCommand),
           typeof(Microsoft.Toolkit.Mvvm.Input.IAsyncRelayCommand),
           typeof(PartecipantsPillsInput),
           null,
           BindingMode.TwoWay);

        public Microsoft.Toolkit.Mvvm.Input.IAsyncRelayCommand SearchTextFocusedCommand
        {
            get { return (Microsoft.Toolkit.Mvvm.Input.IAsyncRelayCommand)GetValue(SearchTextFocusedCommandProperty); }
            set { SetValue(SearchTextFocusedCommandProperty, value); }
        }

        public static BindableProperty SearchTextUnfocusedCommandProperty = BindableProperty.Create(nameof(SearchTextUnfocusedCommand),
           typeof(Microsoft.Toolkit.Mvvm.Input.IAsyncRelayCommand),
           typeof(PartecipantsPillsInput),
           null,
           BindingMode.TwoWay);

        public Microsoft.Toolkit.Mvvm.Input.IAsyncRelayCommand SearchTextUnfocusedCommand
        {
            get { return (Microsoft.Toolkit.Mvvm.Input.IAsyncRelayCommand)GetValue(SearchTextUnfocusedCommandProperty); }
            set { SetValue(SearchTextUnfocusedCommandProperty, value); }
        }

        /// <summary>
        /// Clear and Confirm are not run from this class's code; they are kept as bindable
        /// properties for the markup to invoke.
        /// </summary>
        public static BindableProperty ClearSearchTextCommandProperty = BindableProperty.Create(nameof(ClearSearchTextCommand),
            typeof(Microsoft.Toolkit.Mvvm.Input.IAsyncRelayCommand),
            typeof(PartecipantsPillsInput),
            null,
            BindingMode.TwoWay);

        public Microsoft.Toolkit.Mvvm.Input.IAsyncRelayCommand ClearSearchTextCommand
        {
            get { return (Microsoft.Toolkit.Mvvm.Input.IAsyncRelayCommand)GetValue(ClearSearchTextCommandProperty); }
            set { SetValue(ClearSearchTextCommandProperty, value); }
        }

        public static BindableProperty ConfirmSearchTextCommandProperty = BindableProperty.Create(nameof(ConfirmSearchTextCommand),
            typeof(Microsoft.Toolkit.Mvvm.Input.IAsyncRelayCommand),
            typeof(PartecipantsPillsInput),
            null,
            BindingMode.TwoWay);

        public Microsoft.Toolkit.Mvvm.Input.IAsyncRelayCommand ConfirmSearchTextCommand
        {
            get { return (Microsoft.Toolkit.Mvvm.Input.IAsyncRelayCommand)GetValue(ConfirmSearchTextCommandProperty); }
            set { SetValue(ConfirmSearchTextCommandProperty, value); }
        }

        #endregion

        #region Event
        /// <summary>
        /// This is async void because it is an event handler, so an exception from the command is
        /// not returned to the caller. Without a bound command, gaining focus does nothing, and the
        /// command always gets a null parameter.
        /// </summary>
        private async void TextEdit_Focused(object sender, FocusEventArgs e)
        {
            if (SearchTextFocusedCommand != null)
                await SearchTextFocusedCommand.ExecuteAsync(null);
        }

        /// <summary>
        /// Mirrors the focused handler: it runs only when a command is bound, passes null and is
        /// not awaited by whoever raised the event.
        /// </summary>
        private async void TextEdit_Unfocused(object sender, FocusEventArgs e)
        {
            if (SearchTextUnfocusedCommand != null)
                await SearchTextUnfocusedCommand.ExecuteAsync(null);
        }

        public void FocusedTextEdit()
        {
            // Calling Unfocus first means a field that already has focus goes through a full
            // unfocus-then-focus cycle, so the unfocused and focused commands run again instead of
            // Focus doing nothing.
            textEdit.Unfocus();
            textEdit.Focus();
        }
        #endregion
        /// <summary>
        /// A tap anywhere the recognizer is attached moves focus into the search field, not only a
        /// tap on the field itself.
        /// </summary>
        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            FocusedTextEdit();
        }
    }
}
