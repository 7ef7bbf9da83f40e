/*
 * Provides a reusable navigation bar with a search field whose state and behaviour are supplied by
 * the hosting page through bindable properties. Flags, placeholder text and the current search
 * text are read from bindings, and async commands for focus, unfocus, clearing, confirming and
 * going back are exposed for the page to bind. The constructor installs a built-in clear command
 * that empties the text and then forwards to any other command placed in ClearSearchTextCommand
 * later. Focus changes of the text editor are relayed to the matching bound commands, each skipped
 * when no command is set.
 */
using DevExpress.XamarinForms.Editors;
using Microsoft.Toolkit.Mvvm.Input;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchNavigationBar : ContentView
    {
        #region Properties
       
        /// <summary>
        /// Bindable backing store for HiddenBackButton; with OneWay mode values flow from a binding
        /// source into the control, and an unset value reads as false, like the other flags below.
        /// </summary>
        public static BindableProperty HiddenBackButtonProperty = BindableProperty.Create("HiddenBackButton", typeof(bool), typeof(SearchNavigationBar), default(bool), BindingMode.OneWay);

        public bool HiddenBackButton
        {
            set { SetValue(HiddenBackButtonProperty, value); }
            get { return (bool)GetValue(HiddenBackButtonProperty); }
        }

        #region SearchNavigationBar

        public static BindableProperty IsSearchingProperty = BindableProperty.Create("IsSearching", typeof(bool), typeof(SearchNavigationBar), default(bool), BindingMode.OneWay);

        public bool IsSearching
        {
            set { SetValue(IsSearchingProperty, value); }
            get { return (bool)GetValue(IsSearchingProperty); }
        }

        public static BindableProperty IsFocusedSearchBarProperty = BindableProperty.Create("IsFocusedSearchBar", typeof(bool), typeof(SearchNavigationBar), default(bool), BindingMode.OneWay);

        public bool IsFocusedSearchBar
        {
            set { SetValue(IsFocusedSearchBarProperty, value); }
            get { return (bool)GetValue(IsFocusedSearchBarProperty); }
        }

        public static BindableProperty PlaceholderSearchTextProperty = BindableProperty.Create("PlaceholderSearchText", typeof(string), typeof(SearchNavigationBar),  default(string), BindingMode.OneWay);

        public string PlaceholderSearchText
        {
            set { SetValue(PlaceholderSearchTextProperty, value); }
            get { return (string)GetValue(PlaceholderSearchTextProperty); }
        }

        
        public static BindableProperty SearchTextProperty = BindableProperty.Create("SearchText", typeof(string), typeof(SearchNavigationBar), default(string), BindingMode.OneWay);

        public string SearchText
        {
            set { SetValue(SearchTextProperty, value); }
            get { return (string)GetValue(SearchTextProperty); }
        }

        /// <summary>
        /// The registered property name and the CLR property share this exact spelling, and XAML
        /// bindings must use the same spelling to attach.
        /// </summary>
        public static BindableProperty SearchTextChangedCommadProperty = BindableProperty.Create("SearchTextChangedCommad", typeof(IAsyncRelayCommand), typeof(SearchNavigationBar), default(IAsyncRelayCommand), BindingMode.OneWay);

        public IAsyncRelayCommand SearchTextChangedCommad
        {
            set { SetValue(SearchTextChangedCommadProperty, value); }
            get { return (IAsyncRelayCommand)GetValue(SearchTextChangedCommadProperty); }
        }

        public static BindableProperty SearchTextFocusedCommandProperty = BindableProperty.Create("SearchTextFocusedCommand", typeof(IAsyncRelayCommand), typeof(SearchNavigationBar), default(IAsyncRelayCommand), BindingMode.OneWay);

        public IAsyncRelayCommand SearchTextFocusedCommand
        {
            set { SetValue(SearchTextFocusedCommandProperty, value); }
            get { return (IAsyncRelayCommand)GetValue(SearchTextFocusedCommandProperty); }
        }

        public static BindableProperty SearchTextUnfocusedCommandProperty = BindableProperty.Create("SearchTextUnfocusedCommand", typeof(IAsyncRelayCommand), typeof(SearchNavigationBar), default(IAsyncRelayCommand), BindingMode.OneWay);

        public IAsyncRelayCommand SearchTextUnfocusedCommand
        {
            set { SetValue(SearchTextUnfocusedCommandProperty, value); }
            get { return (IAsyncRelayCommand)GetValue(SearchTextUnfocusedCommandProperty); }
        }

        /// <summary>
        /// The constructor fills this with the built-in default, so it is null only if a binding or
        /// caller explicitly sets it that way.
        /// </summary>
        public static BindableProperty ClearSearchTextCommandProperty = BindableProperty.Create("ClearSearchTextCommand", typeof(IAsyncRelayCommand), typeof(SearchNavigationBar), default(IAsyncRelayCommand), BindingMode.OneWay);
        
        public IAsyncRelayCommand ClearSearchTextCommand
        {
            set { SetValue(ClearSearchTextCommandProperty, value); }
            get { return (IAsyncRelayCommand)GetValue(ClearSearchTextCommandProperty); }
        }

        public static BindableProperty ConfirmSearchTextCommandProperty = BindableProperty.Create("ConfirmSearchTextCommand", typeof(IAsyncRelayCommand), typeof(SearchNavigationBar), default(IAsyncRelayCommand), BindingMode.OneWay);

        public IAsyncRelayCommand ConfirmSearchTextCommand
        {
            set { SetValue(ConfirmSearchTextCommandProperty, value); }
            get { return (IAsyncRelayCommand)GetValue(ConfirmSearchTextCommandProperty); }
        }

        public static BindableProperty BackButtonCommandProperty = BindableProperty.Create("BackButtonCommand", typeof(IAsyncRelayCommand), typeof(SearchNavigationBar), default(IAsyncRelayCommand), BindingMode.OneWay);

        public IAsyncRelayCommand BackButtonCommand
        {
            set { SetValue(BackButtonCommandProperty, value); }
            get { return (IAsyncRelayCommand)GetValue(BackButtonCommandProperty); }
        }

        #endregion

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Kept so ClearSearchTextAsync can tell its own default command apart from a replacement
        /// by comparing references.
        /// </summary>
        private readonly IAsyncRelayCommand _defaultClearSearchTextCommand;

        public SearchNavigationBar()
        {
            InitializeComponent();

            // Created after InitializeComponent and assigned as a local value, so the clear action
            // has working behaviour even when the page binds no clear command of its own.
            _defaultClearSearchTextCommand = new AsyncRelayCommand(ClearSearchTextAsync);
            ClearSearchTextCommand = _defaultClearSearchTextCommand;
        }

        #endregion Constructors

        #region PrivateMethods
        /// <summary>
        /// Empties SearchText first, so the text is cleared whichever command follows. It then runs
        /// ClearSearchTextCommand only when that has been replaced by a different, non-null
        /// command; the reference check stops the default from executing itself again, which would
        /// recurse without end. Example: if a page later sets its own command, running the default
        /// clears the text and then awaits the page's command with a null parameter.
        /// </summary>
        private async Task ClearSearchTextAsync()
        {
            SearchText = string.Empty;
            if (ClearSearchTextCommand != null && ClearSearchTextCommand != _defaultClearSearchTextCommand)
            {
                await ClearSearchTextCommand.ExecuteAsync(null);
            }
        }

        /// <summary>
        /// Matches the focus event handler signature, so it is async void; it awaits
        /// SearchTextFocusedCommand with a null parameter and does nothing when none is bound.
        /// </summary>
        private async void TextEdit_Focused(object sender, FocusEventArgs e)
        {
            if(SearchTextFocusedCommand != null)
            {
                await SearchTextFocusedCommand.ExecuteAsync(null);
            }
        }

        /// <summary>
        /// Counterpart of the focused handler for losing focus, awaiting SearchTextUnfocusedCommand
        /// only when one is bound.
        /// </summary>
        private async void TextEdit_Unfocused(object sender, FocusEventArgs e)
        {
            if (SearchTextUnfocusedCommand != null)
            {
                await SearchTextUnfocusedCommand.ExecuteAsync(null);
            }
        }

        #endregion
    }
}
