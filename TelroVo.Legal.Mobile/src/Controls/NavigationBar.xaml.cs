/*
 * A reusable navigation bar view exposes title, subtitle, style, visibility and command settings
 * as bindable properties, each read and written through GetValue and SetValue so pages can bind or
 * style them. The constructor installs default open-search and back commands. Their handlers set
 * ShowSearchBar first and then forward to another command only when the public command has been
 * replaced. ShowSearchBar is the state those two handlers share: opening sets it to true and going
 * back sets it to false.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Toolkit.Mvvm.Input;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NavigationBar : ContentView
    {
        /// <summary>
        /// The value lives in the bindable property store, not a backing field, so a binding or
        /// style that sets TitleProperty is seen here, and setting this property raises change
        /// notification for bound targets.
        /// </summary>
        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public string SubTitle
        {
            get => (string)GetValue(SubTitleProperty);
            set => SetValue(SubTitleProperty, value);
        }

        /// <summary>
        /// Typed as object so any value, such as a style resource, can be assigned; the getter
        /// hands it back without conversion.
        /// </summary>
        public object StyleTitle
        {
            get => (object)GetValue(StyleTitleProperty);
            set => SetValue(StyleTitleProperty, value);
        }

        public object StyleSubTitle
        {
            get => (object)GetValue(StyleSubTitleProperty);
            set => SetValue(StyleSubTitleProperty, value);
        }

        public bool HiddenBackButton
        {
            get => (bool)GetValue(HiddenBackButtonProperty);
            set => SetValue(HiddenBackButtonProperty, value);
        }

        /// <summary>
        /// Visibility flags such as this one only report or store a boolean; nothing in this class
        /// reacts to them beyond these accessors.
        /// </summary>
        public bool ShowSearchIcon
        {
            get => (bool)GetValue(ShowSearchIconProperty);
            set => SetValue(ShowSearchIconProperty, value);
        }

        public bool ShowAlarmIcon
        {
            get => (bool)GetValue(ShowAlarmIconProperty);
            set => SetValue(ShowAlarmIconProperty, value);
        }

        /// <summary>
        /// Besides any binding or caller, the default handlers below write this flag: the
        /// open-search handler sets it to true and the back handler sets it to false.
        /// </summary>
        public bool ShowSearchBar
        {
            get => (bool)GetValue(ShowSearchBarProperty);
            set => SetValue(ShowSearchBarProperty, value);
        }

        public bool IsLogoVisible
        {
            get => (bool)GetValue(IsLogoVisibleProperty);
            set => SetValue(IsLogoVisibleProperty, value);
        }

        public bool IsAvatarVisible
        {
            get => (bool)GetValue(IsAvatarVisibleProperty);
            set => SetValue(IsAvatarVisibleProperty, value);
        }

        public bool IsRightButtonVisible
        {
            get => (bool)GetValue(IsRightButtonVisibleProperty);
            set => SetValue(IsRightButtonVisibleProperty, value);
        }

        public bool IsSubTitleVisible
        {
            get => (bool)GetValue(IsSubTitleVisibleProperty);
            set => SetValue(IsSubTitleVisibleProperty, value);
        }

        public object StyleRightButton
        {
            get => (object)GetValue(StyleRightButtonProperty);
            set => SetValue(StyleRightButtonProperty, value);
        }

        /// <summary>
        /// Unlike OpenSearchCommand and BackButtonCommand, this command gets no default in the
        /// constructor.
        /// </summary>
        public IAsyncRelayCommand RightButtonCommand
        {
            get => (IAsyncRelayCommand)GetValue(RightButtonCommandProperty);
            set => SetValue(RightButtonCommandProperty, value);
        }

        /// <summary>
        /// Typed as IAsyncRelayCommand so OpenSearchAsync can await ExecuteAsync on a replacement
        /// command instead of firing Execute.
        /// </summary>
        public IAsyncRelayCommand OpenSearchCommand
        {
            get => (IAsyncRelayCommand)GetValue(OpenSearchCommandProperty);
            set => SetValue(OpenSearchCommandProperty, value);
        }

        public IAsyncRelayCommand OpenShowAlarmCommand
        {
            get => (IAsyncRelayCommand)GetValue(OpenShowAlarmCommandProperty);
            set => SetValue(OpenShowAlarmCommandProperty, value);
        }

        public bool HiddenSearchBackButton
        {
            get => (bool)GetValue(HiddenSearchBackButtonProperty);
            set => SetValue(HiddenSearchBackButtonProperty, value);
        }

        /// <summary>
        /// IsSearching and IsFocusedSearchBar are only stored here; no method in this class reads
        /// or changes them.
        /// </summary>
        public bool IsSearching
        {
            get => (bool)GetValue(IsSearchingProperty);
            set => SetValue(IsSearchingProperty, value);
        }

        public bool IsFocusedSearchBar
        {
            get => (bool)GetValue(IsFocusedSearchBarProperty);
            set => SetValue(IsFocusedSearchBarProperty, value);
        }

        /// <summary>
        /// Get or Set PlaceholderSearchTextProperty
        /// </summary>
        public string PlaceholderSearchText
        {
            get => (string)GetValue(PlaceholderSearchTextProperty);
            set => SetValue(PlaceholderSearchTextProperty, value);
        }

        public string SearchText
        {
            get => (string)GetValue(SearchTextProperty);
            set => SetValue(SearchTextProperty, value);
        }

        public IAsyncRelayCommand SearchTextChangedCommad
        {
            get => (IAsyncRelayCommand)GetValue(SearchTextChangedCommadProperty);
            set => SetValue(SearchTextChangedCommadProperty, value);
        }

        public IAsyncRelayCommand SearchTextFocusedCommand
        {
            get => (IAsyncRelayCommand)GetValue(SearchTextFocusedCommandProperty);
            set => SetValue(SearchTextFocusedCommandProperty, value);
        }

        public IAsyncRelayCommand SearchTextUnfocusedCommand
        {
            get => (IAsyncRelayCommand)GetValue(SearchTextUnfocusedCommandProperty);
            set => SetValue(SearchTextUnfocusedCommandProperty, value);
        }

        public IAsyncRelayCommand ClearSearchTextCommand
        {
            get => (IAsyncRelayCommand)GetValue(ClearSearchTextCommandProperty);
            set => SetValue(ClearSearchTextCommandProperty, value);
        }

        public IAsyncRelayCommand ConfirmSearchTextCommand
        {
            get => (IAsyncRelayCommand)GetValue(ConfirmSearchTextCommandProperty);
            set => SetValue(ConfirmSearchTextCommandProperty, value);
        }

        public IAsyncRelayCommand BackButtonCommand
        {
            get => (IAsyncRelayCommand)GetValue(BackButtonCommandProperty);
            set => SetValue(BackButtonCommandProperty, value);
        }
        /// <summary>
        /// These fields keep the instances the constructor created, so each handler can tell
        /// whether its public command still points at that default or has been replaced by a
        /// binding or caller.
        /// </summary>
        private readonly IAsyncRelayCommand defaultOpenSearchCommand;
        private readonly IAsyncRelayCommand defaultBackButtonCommand;

        public NavigationBar()
        {
            InitializeComponent();

            // The chained assignment gives the bindable property and the readonly field the same
            // instance, so they start out reference-equal. A later SetValue from a binding changes
            // only the property.
            OpenSearchCommand = defaultOpenSearchCommand = new AsyncRelayCommand(OpenSearchAsync);
            BackButtonCommand = defaultBackButtonCommand = new AsyncRelayCommand(BackButtonAsync);
        }

        private async Task OpenSearchAsync()
        {
            ShowSearchBar = true;

            // The reference check keeps the default command from executing itself, which would
            // call this method again. A null command skips forwarding. Otherwise the search bar is
            // shown first, and the replacement command then runs and is awaited.
            if (OpenSearchCommand != null && OpenSearchCommand != defaultOpenSearchCommand)
                await OpenSearchCommand.ExecuteAsync(null);
        }

        private async Task BackButtonAsync()
        {
            ShowSearchBar = false;

            // This follows the same pattern as OpenSearchAsync. The search bar is hidden on every
            // run. If a different back command is set when this handler runs, that command
            // executes afterwards and is awaited.
            if (BackButtonCommand != null && BackButtonCommand != defaultBackButtonCommand)
                await BackButtonCommand.ExecuteAsync(null);
        }
    }
}
