/*
 * A reusable content view that exposes a message text, an integer message type and an asynchronous
 * hide command as bindable properties, so a page can set or bind them from XAML or code. The
 * control adds no logic of its own, and setting a value only stores it in the bindable property
 * system.
 */
using Microsoft.Toolkit.Mvvm.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BoxServerMessage : ContentView
    {
        /// <summary>
        /// None of the three properties registers a change callback, and MessageType reads 0 until
        /// a caller sets it.
        /// </summary>
        public static BindableProperty MessageTypeProperty = BindableProperty.Create(nameof(MessageType), typeof(int), typeof(BoxServerMessage), defaultValue: 0, propertyChanged: null);
        public static BindableProperty MessageProperty = BindableProperty.Create(nameof(Message), typeof(string), typeof(BoxServerMessage), defaultValue: string.Empty, propertyChanged: null);
        /// <summary>
        /// HideCommand defaults to null, so anything that invokes it has to allow for no command
        /// being bound.
        /// </summary>
        public static BindableProperty HideCommandProperty = BindableProperty.Create(nameof(HideCommand), typeof(IAsyncRelayCommand), typeof(BoxServerMessage), defaultValue: null, propertyChanged: null);

        public BoxServerMessage()
        {
            // Loads the layout from this view's XAML, which the XamlCompilation attribute compiles
            // at build time.
            InitializeComponent();
        }

        /// <summary>
        /// Each CLR property only wraps GetValue and SetValue, so bindings and direct assignments
        /// share one stored value.
        /// </summary>
        public string Message
        {
            get { return (string)GetValue(MessageProperty); }
            set { SetValue(MessageProperty, value); }
        }

        public int MessageType
        {
            get { return (int)GetValue(MessageTypeProperty); }
            set { SetValue(MessageTypeProperty, value); }
        }

        public IAsyncRelayCommand HideCommand
        {
            get { return (IAsyncRelayCommand)GetValue(HideCommandProperty); }
            set { SetValue(HideCommandProperty, value); }
        }
    }
}
