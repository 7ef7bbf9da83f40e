/*
 * A confirmation dialog view whose header, comment, button labels, confirm colours and delete-icon
 * visibility are all bindable. The confirm handler runs ConfirmCommand. The hide handlers run
 * HideCommand, or hide the view itself when no command is bound. The commands are awaited with a
 * null parameter, so bound commands must not depend on one.
 */
namespace TelroVo.Legal.Mobile.Controls
{
    using Microsoft.Toolkit.Mvvm.Input;
    using TelroVo.Core.Mobile.Abstractions.Helpers;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlertConfirm : ContentView
    {
        public static BindableProperty HeaderTextProperty = BindableProperty.Create(nameof(HeaderText), typeof(string), typeof(AlertConfirm));
        public static BindableProperty CommentTextProperty = BindableProperty.Create(nameof(CommentText), typeof(string), typeof(AlertConfirm));
        public static BindableProperty CancelProperty = BindableProperty.Create(nameof(CancelText), typeof(string), typeof(AlertConfirm));
        public static BindableProperty ConfirmProperty = BindableProperty.Create(nameof(ConfirmText), typeof(string), typeof(AlertConfirm));
        public static BindableProperty ConfirmTextColorProperty = BindableProperty.Create(nameof(ConfirmTextColor), typeof(Color), typeof(AlertConfirm), Color.White);
        /// <summary>
        /// The default is looked up once, when the type's static fields initialize, and every
        /// instance shares it. Later changes to the "WkBlue1" style resource do not reach instances
        /// that never set this property.
        /// </summary>
        public static BindableProperty ConfirmBackgroundColorProperty = BindableProperty.Create(nameof(ConfirmBackgroundColor), typeof(Color), typeof(AlertConfirm), Utilities.GetColorFromStyleKey("WkBlue1"));
        /// <summary>
        /// With no default value given, the delete icon flag is false unless a page sets it.
        /// </summary>
        public static BindableProperty DeleteIconVisibleProperty = BindableProperty.Create(nameof(DeleteIconVisible), typeof(bool), typeof(AlertConfirm));
        public static BindableProperty ConfirmCommandProperty = BindableProperty.Create(nameof(ConfirmCommand), typeof(IAsyncRelayCommand), typeof(AlertConfirm));
        /// <summary>
        /// When this is left unbound, dismissing the dialog just sets IsVisible to false. When it
        /// is bound, the command alone decides what dismissal does.
        /// </summary>
        public static BindableProperty HideCommandProperty = BindableProperty.Create(nameof(HideCommand), typeof(IAsyncRelayCommand), typeof(AlertConfirm));

        public AlertConfirm()
        {
            // Loads the XAML layout, which the XamlCompilation attribute compiles ahead of time.
            InitializeComponent();
        }

        public string HeaderText
        {
            get => (string)GetValue(HeaderTextProperty);
            set => SetValue(HeaderTextProperty, value);
        }

        public object CommentText
        {
            get => (string)GetValue(CommentTextProperty);
            set => SetValue(CommentTextProperty, value);
        }

        public string CancelText
        {
            get => (string)GetValue(CancelProperty);
            set => SetValue(CancelProperty, value);
        }

        public string ConfirmText
        {
            get => (string)GetValue(ConfirmProperty);
            set => SetValue(ConfirmProperty, value);
        }

        public Color ConfirmTextColor
        {
            get => (Color)GetValue(ConfirmTextColorProperty);
            set => SetValue(ConfirmTextColorProperty, value);
        }

        public Color ConfirmBackgroundColor
        {
            get => (Color)GetValue(ConfirmBackgroundColorProperty);
            set => SetValue(ConfirmBackgroundColorProperty, value);
        }

        public bool DeleteIconVisible
        {
            get => (bool)GetValue(DeleteIconVisibleProperty);
            set => SetValue(DeleteIconVisibleProperty, value);
        }

        public IAsyncRelayCommand ConfirmCommand
        {
            get => (IAsyncRelayCommand)GetValue(ConfirmCommandProperty);
            set => SetValue(ConfirmCommandProperty, value);
        }

        public IAsyncRelayCommand HideCommand
        {
            get => (IAsyncRelayCommand)GetValue(HideCommandProperty);
            set => SetValue(HideCommandProperty, value);
        }

        /// <summary>
        /// This is an async void event handler, so an exception from the command is not returned to
        /// any caller. With no ConfirmCommand bound, pressing confirm does nothing, and the dialog
        /// also stays open.
        /// </summary>
        private async void Confirm_Pressed(object sender, System.EventArgs e)
        {
            if (ConfirmCommand != null)
            {
                await ConfirmCommand.ExecuteAsync(null);
            }
        }

        /// <summary>
        /// Once HideCommand is set, the control never changes its own visibility. The bound command
        /// must hide or remove the dialog itself, or the dialog stays on screen.
        /// </summary>
        private async void Hide_Pressed(object sender, System.EventArgs e)
        {
            if (HideCommand != null)
            {
                await HideCommand.ExecuteAsync(null);
            }
            else
            {
                this.IsVisible = false;
            }
        }

        /// <summary>
        /// Tapping has the same result as pressing hide. Both paths check HideCommand and fall back
        /// to setting IsVisible to false the same way.
        /// </summary>
        private async void Hide_Tapped(object sender, System.EventArgs e)
        {
            if (HideCommand != null)
            {
                await HideCommand.ExecuteAsync(null);
            }
            else
            {
                this.IsVisible = false;
            }
        }
    }
}
