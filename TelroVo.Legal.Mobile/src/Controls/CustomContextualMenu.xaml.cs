/*
 * A reusable contextual menu view whose header, header icon and its font, item template, and two
 * item groups with their own headers are all set through bindable properties, so a page can bind
 * them from its view model. Each property wrapper reads and writes through GetValue and SetValue
 * on its registered BindableProperty instead of a backing field. The tap handler first hides the
 * view itself and then, if a HideCommand is bound, awaits it so the caller can react once the menu
 * is gone.
 */
namespace TelroVo.Legal.Mobile.Controls
{
    using System;

    using Microsoft.Toolkit.Mvvm.Input;

    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomContextualMenu : ContentView
    {
        /// <summary>
        /// Defaults to true, so the header shows unless a binding turns it off.
        /// </summary>
        public static BindableProperty IsVisibleHeaderProperty = BindableProperty.Create(nameof(IsVisibleHeader), typeof(bool), typeof(CustomContextualMenu), true);

        /// <summary>
        /// No default is given, so Header reads as null until set, unlike the two group headers,
        /// which default to an empty string.
        /// </summary>
        public static BindableProperty HeaderProperty = BindableProperty.Create(nameof(Header), typeof(String), typeof(CustomContextualMenu));

        public static BindableProperty HeaderIconProperty = BindableProperty.Create(nameof(HeaderIcon), typeof(String), typeof(CustomContextualMenu));

        public static BindableProperty HeaderIconVisibleProperty = BindableProperty.Create(nameof(HeaderIconVisible), typeof(bool), typeof(CustomContextualMenu), true);

        /// <summary>
        /// Font family used for the header icon unless another is bound.
        /// </summary>
        public static BindableProperty HeaderIconFontFamilyProperty = BindableProperty.Create(nameof(HeaderIconFontFamily), typeof(String), typeof(CustomContextualMenu), "wk-icons.ttf");

        public static BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(CustomContextualMenu));

        public static BindableProperty FirstMenuItemsHeaderProperty = BindableProperty.Create(nameof(FirstMenuItemsHeader), typeof(String), typeof(CustomContextualMenu), string.Empty);

        /// <summary>
        /// Typed as Object, so any value, such as a list or null, is accepted without a type check;
        /// SecondMenuItems works the same way.
        /// </summary>
        public static BindableProperty FirstMenuItemsProperty = BindableProperty.Create(nameof(FirstMenuItems), typeof(Object), typeof(CustomContextualMenu));

        public static BindableProperty SecondMenuItemsHeaderProperty = BindableProperty.Create(nameof(SecondMenuItemsHeader), typeof(String), typeof(CustomContextualMenu), string.Empty);

        public static BindableProperty SecondMenuItemsProperty = BindableProperty.Create(nameof(SecondMenuItems), typeof(Object), typeof(CustomContextualMenu));

        /// <summary>
        /// Optional; when it stays null, a tap only hides the view.
        /// </summary>
        public static BindableProperty HideCommandProperty = BindableProperty.Create(nameof(HideCommand), typeof(IAsyncRelayCommand), typeof(CustomContextualMenu));

        public bool IsVisibleHeader
        {
            get => (bool)GetValue(IsVisibleHeaderProperty);
            set => SetValue(IsVisibleHeaderProperty, value); 
        }

        public string FirstMenuItemsHeader
        {
            get => (string)GetValue(FirstMenuItemsHeaderProperty);
            set => SetValue(FirstMenuItemsHeaderProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public Object FirstMenuItems
        {
            get => GetValue(FirstMenuItemsProperty);
            set => SetValue(FirstMenuItemsProperty, value);
        }

        public string SecondMenuItemsHeader
        {
            get => (string)GetValue(SecondMenuItemsHeaderProperty);
            set => SetValue(SecondMenuItemsHeaderProperty, value);
        }

        public Object SecondMenuItems
        {
            get => GetValue(SecondMenuItemsProperty);
            set => SetValue(SecondMenuItemsProperty, value);
        }

        public string  Header
        {
            get => (string)GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }

        public string HeaderIcon
        {
            get => (string)GetValue(HeaderIconProperty);
            set => SetValue(HeaderIconProperty, value); 
        }

        public bool HeaderIconVisible
        {
            get => (bool)GetValue(HeaderIconVisibleProperty);
            set => SetValue(HeaderIconVisibleProperty, value);
        }

        public string HeaderIconFontFamily
        {
            get => (string)GetValue(HeaderIconFontFamilyProperty);
            set => SetValue(HeaderIconFontFamilyProperty, value);
        }

        public IAsyncRelayCommand HideCommand
        {
            get => (IAsyncRelayCommand)GetValue(HideCommandProperty);
            set => SetValue(HideCommandProperty, value);
        }

        /// <summary>
        /// Builds the compiled XAML layout for this view.
        /// </summary>
        public CustomContextualMenu() => InitializeComponent();

        /// <summary>
        /// Declared async void because it is an event handler. The view is hidden before the
        /// command runs, so it disappears at once even if the command takes time to finish.
        /// </summary>
        private async void HideTapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            IsVisible = false;
            if (HideCommand is not null)
            {
                // Passes null as the parameter, so the bound command receives no argument from the
                // menu.
                await HideCommand.ExecuteAsync(null);
            }
        }
    }
}
