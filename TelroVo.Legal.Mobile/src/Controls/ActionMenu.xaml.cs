/*
 * A reusable Xamarin.Forms view that shows a list of actions under an optional header and exposes
 * its look and behaviour as bindable properties. Each property is a thin wrapper over
 * GetValue/SetValue on a static BindableProperty, and every one defaults to two-way binding, so a
 * page or view model can both set and read it. Two tap handlers close the menu. One hides it and
 * then runs HideCommand; the other hides it and runs SelectedCommand with the tapped
 * ActionMenuItem. Both set IsVisible to false before awaiting any command, so the menu closes even
 * when no command is bound.
 */
using Microsoft.Toolkit.Mvvm.Input;
using System;
using TelroVo.Core.Mobile.Abstractions.Helpers;
using TelroVo.Legal.Mobile.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActionMenu : ContentView
    {
        /// <summary>
        /// The header is shown by default (true), so a caller must set this to false to get a menu
        /// without one.
        /// </summary>
        public static BindableProperty IsVisibleHeaderProperty = BindableProperty.Create(
                propertyName: nameof(IsVisibleHeader),
                returnType: typeof(bool),
                declaringType: typeof(ActionMenu),
                defaultValue: true,
                defaultBindingMode: BindingMode.TwoWay);

        public static BindableProperty HeaderProperty = BindableProperty.Create(
                propertyName: nameof(Header),
                returnType: typeof(string),
                declaringType: typeof(ActionMenu),
                defaultBindingMode: BindingMode.TwoWay);

        public static BindableProperty HeaderIconProperty = BindableProperty.Create(
                propertyName: nameof(HeaderIcon),
                returnType: typeof(string),
                declaringType: typeof(ActionMenu),
                defaultBindingMode: BindingMode.TwoWay);

        public static BindableProperty HeaderIconVisibleProperty = BindableProperty.Create(
                propertyName: nameof(HeaderIconVisible),
                returnType: typeof(bool),
                declaringType: typeof(ActionMenu),
                defaultValue: true,
                defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// The default is a plain string stored in the property; a caller that binds another value
        /// replaces it for that instance only.
        /// </summary>
        public static BindableProperty HeaderIconFontFamilyProperty = BindableProperty.Create(
                propertyName: nameof(HeaderIconFontFamily),
                returnType: typeof(string),
                declaringType: typeof(ActionMenu),
                defaultValue: "wk-icons.ttf",
                defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// The default is computed once by Utilities.GetStyleFromKey when this static field is
        /// initialised, not per instance, so every ActionMenu starts with that same value. The
        /// object return type means any value is accepted without a type check here.
        /// </summary>
        public static BindableProperty HeaderLabelStyleProperty = BindableProperty.Create(
                propertyName: nameof(HeaderLabelStyle),
                returnType: typeof(object),
                declaringType: typeof(ActionMenu),
                defaultValue: Utilities.GetStyleFromKey("WkContextualMenuMedium16WhiteStyle"),
                defaultBindingMode: BindingMode.TwoWay);


        /// <summary>
        /// Defaults to 1, so a long header is limited to a single line unless the caller raises
        /// this.
        /// </summary>
        public static BindableProperty HeaderMaxLinesProperty = BindableProperty.Create(
                propertyName: nameof(HeaderMaxLines),
                returnType: typeof(int),
                declaringType: typeof(ActionMenu),
                defaultValue: 1,
                defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// The property name is kept exactly as declared because nameof ties it to the wrapper
        /// below; renaming one without the other breaks bindings that use the string name.
        /// </summary>
        public static BindableProperty HeaderActionsDescritionProperty = BindableProperty.Create(
                propertyName: nameof(HeaderActionsDescrition),
                returnType: typeof(string),
                declaringType: typeof(ActionMenu),
                defaultValue: string.Empty,
                defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// Typed as object, so any collection or value can be bound; this class never reads it
        /// itself.
        /// </summary>
        public static BindableProperty MenuItemsProperty = BindableProperty.Create(
                propertyName: nameof(MenuItems),
                returnType: typeof(object),
                declaringType: typeof(ActionMenu),
                defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// Left null by default; the tap handlers check for null before executing, so binding no
        /// command is allowed.
        /// </summary>
        public static BindableProperty SelectedCommandProperty = BindableProperty.Create(
                propertyName: nameof(SelectedCommand),
                returnType: typeof(IAsyncRelayCommand),
                declaringType: typeof(ActionMenu),
                defaultBindingMode: BindingMode.TwoWay);

        public static BindableProperty HideCommandProperty = BindableProperty.Create(
                propertyName: nameof(HideCommand),
                returnType: typeof(IAsyncRelayCommand),
                declaringType: typeof(ActionMenu),
                defaultBindingMode: BindingMode.TwoWay);


        public bool IsVisibleHeader
        {
            get
            {
                return (bool)GetValue(IsVisibleHeaderProperty);
            }
            set
            {
                SetValue(IsVisibleHeaderProperty, value);
            }
        }

        /// <summary>
        /// Returns whatever was bound, uncast, because the property is registered with the object
        /// type.
        /// </summary>
        public object MenuItems
        {
            get
            {
                return GetValue(MenuItemsProperty);
            }
            set
            {
                SetValue(MenuItemsProperty, value);
            }
        }

        public string Header
        {
            get
            {
                return (string)GetValue(HeaderProperty);
            }
            set
            {
                SetValue(HeaderProperty, value);
            }
        }

        public string HeaderIcon
        {
            get
            {
                return (string)GetValue(HeaderIconProperty);
            }
            set
            {
                SetValue(HeaderIconProperty, value);
            }
        }

        public bool HeaderIconVisible
        {
            get
            {
                return (bool)GetValue(HeaderIconVisibleProperty);
            }
            set
            {
                SetValue(HeaderIconVisibleProperty, value);
            }
        }

        public string HeaderIconFontFamily
        {
            get
            {
                return (string)GetValue(HeaderIconFontFamilyProperty);
            }
            set
            {
                SetValue(HeaderIconFontFamilyProperty, value);
            }
        }

        public object HeaderLabelStyle
        {
            get
            {
                return GetValue(HeaderLabelStyleProperty);
            }
            set
            {
                SetValue(HeaderLabelStyleProperty, value);
            }
        }

        public int HeaderMaxLines
        {
            get
            {
                return (int)GetValue(HeaderMaxLinesProperty);
            }
            set
            {
                SetValue(HeaderMaxLinesProperty, value);
            }
        }

        public string HeaderActionsDescrition
        {
            get
            {
                return (string)GetValue(HeaderActionsDescritionProperty);
            }
            set
            {
                SetValue(HeaderActionsDescritionProperty, value);
            }
        }

        /// <summary>
        /// A direct cast is used; a null stored value simply comes back as null.
        /// </summary>
        public IAsyncRelayCommand SelectedCommand
        {
            get
            {
                return (IAsyncRelayCommand)GetValue(SelectedCommandProperty);
            }
            set
            {
                SetValue(SelectedCommandProperty, value);
            }
        }

        public IAsyncRelayCommand HideCommand
        {
            get
            {
                return (IAsyncRelayCommand)GetValue(HideCommandProperty);
            }
            set
            {
                SetValue(HideCommandProperty, value);
            }
        }

        /// <summary>
        /// InitializeComponent builds the visual tree from the XAML compiled at build time, as
        /// requested by the XamlCompilation attribute on the class.
        /// </summary>
        public ActionMenu()
        {
            InitializeComponent();
        }

        /// <summary>
        /// As an async void event handler, nothing awaits this method, so the view is already
        /// hidden by the time HideCommand starts.
        /// </summary>
        private async void HideTapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            IsVisible = false;

            // HideCommand runs with a null parameter. When no command is bound, the tap only hides
            // the menu.
            if (HideCommand != null)
            {
                await HideCommand.ExecuteAsync(null);
            }
        }

        /// <summary>
        /// The argument is cast directly to TappedEventArgs, so this handler expects to be raised
        /// by a tap gesture. Any other EventArgs type would throw InvalidCastException.
        /// </summary>
        private async void SelectedTapGestureRecognizer_TappedAsync(object sender, EventArgs e)
        {
            // The 'as' cast yields null when the tap parameter is missing or is not an
            // ActionMenuItem, for example a plain string.
            ActionMenuItem selectedItem = ((TappedEventArgs)e).Parameter as ActionMenuItem;

            // Hiding happens before the checks below, so even a tap whose parameter is not an
            // ActionMenuItem still closes the menu.
            IsVisible = false;

            // Both must be present. With an ActionMenuItem parameter and a bound command, the item
            // is passed to SelectedCommand. If either is null, the tap only hides the menu.
            if (selectedItem != null && SelectedCommand != null)
            {
                await SelectedCommand.ExecuteAsync(selectedItem);
            }
        }
    }
}
