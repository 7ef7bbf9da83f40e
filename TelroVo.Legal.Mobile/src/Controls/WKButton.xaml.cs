/*
 * A reusable Xamarin.Forms content view that exposes five bindable properties (automation id,
 * loading flag, async command, title and loading title) for pages to set or bind. Each CLR
 * property only reads or writes its matching BindableProperty store, and the constructor loads the
 * compiled XAML layout.
 */
using Microsoft.Toolkit.Mvvm.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WKButton : ContentView
    {
        /// <summary>
        /// All five properties use BindingMode.OneWay, so values flow from the binding source into
        /// this control and are never pushed back.
        /// </summary>
        public static BindableProperty ButtonAutomationIdProperty =
            BindableProperty.Create(nameof(ButtonAutomationId), typeof(string), typeof(WKButton), null, BindingMode.OneWay);

        /// <summary>
        /// Defaults to false, so the control starts in its non-loading state until a value is
        /// bound.
        /// </summary>
        public static BindableProperty IsLoadingProperty =
            BindableProperty.Create(nameof(IsLoading), typeof(bool), typeof(WKButton), false, BindingMode.OneWay);

        /// <summary>
        /// Typed as IAsyncRelayCommand, so only async relay commands can be assigned here, not a
        /// plain ICommand.
        /// </summary>
        public static BindableProperty ButtonCommandProperty =
            BindableProperty.Create(nameof(ButtonCommand), typeof(IAsyncRelayCommand), typeof(WKButton), null, BindingMode.OneWay);

        public static BindableProperty ButtonTitleProperty =
            BindableProperty.Create(nameof(ButtonTitle), typeof(string), typeof(WKButton), null, BindingMode.OneWay);

        public static BindableProperty ButtonLoadingTitleProperty =
            BindableProperty.Create(nameof(ButtonLoadingTitle), typeof(string), typeof(WKButton), null, BindingMode.OneWay);

        public WKButton()
        {
            // Builds the XAML-defined content; XamlCompilation means that markup is compiled ahead
            // rather than parsed at run time.
            InitializeComponent();
        }

        /// <summary>
        /// Bindings write through the BindableProperty directly and skip these setters, so logic
        /// added to a setter would not run for bound values.
        /// </summary>
        public string ButtonAutomationId
        {
            get
            {
                return (string)GetValue(ButtonAutomationIdProperty);
            }
            set
            {
                SetValue(ButtonAutomationIdProperty, value);
            }
        }

        public bool IsLoading
        {
            get
            {
                return (bool)GetValue(IsLoadingProperty);
            }
            set
            {
                SetValue(IsLoadingProperty, value);
            }
        }

        public IAsyncRelayCommand ButtonCommand
        {
            get
            {
                return (IAsyncRelayCommand)GetValue(ButtonCommandProperty);
            }
            set
            {
                SetValue(ButtonCommandProperty, value);
            }
        }

        public string ButtonTitle
        {
            get
            {
                return (string)GetValue(ButtonTitleProperty);
            }
            set
            {
                SetValue(ButtonTitleProperty, value);
            }
        }

        public string ButtonLoadingTitle
        {
            get
            {
                return (string)GetValue(ButtonLoadingTitleProperty);
            }
            set
            {
                SetValue(ButtonLoadingTitleProperty, value);
            }
        }
    }
}
