using Microsoft.Toolkit.Mvvm.Input;
using System.CodeDom.Compiler;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace TelroVo.Legal.Mobile.Controls
{
    ///<summary>
    /// Switch component
    ///</summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WKSwitchButton : ContentView
    {
        ///<summary>
        /// IsOn boolean value property
        ///</summary>
        public static BindableProperty IsOnProperty =
           BindableProperty.Create(propertyName: nameof(IsOn), returnType: typeof(bool), declaringType: typeof(WKSwitchButton), propertyChanged: null, defaultBindingMode: BindingMode.OneWay, validateValue: null, coerceValue: null);

        ///<summary>
        /// ChangeStateCommand property
        ///</summary>
        public static BindableProperty ChangeStateCommandProperty =
           BindableProperty.Create(propertyName: nameof(ChangeStateCommand), returnType: typeof(IAsyncRelayCommand), declaringType: typeof(WKSwitchButton), propertyChanged: null, defaultBindingMode: BindingMode.OneWay, validateValue: null, coerceValue: null);

        ///<summary>
        /// IsOn property get set method
        ///</summary>
        public bool IsOn
        {
            // The inner SfSwitch binds to this value two-way, so a user flip writes back here even
            // though outside bindings default to one-way.
            get => (bool)GetValue(IsOnProperty);
            set => SetValue(IsOnProperty, value);
        }

        ///<summary>
        /// ChangeStateCommand property get set method
        ///</summary>
        public IAsyncRelayCommand ChangeStateCommand
        {
            get => (IAsyncRelayCommand)GetValue(ChangeStateCommandProperty);
            set => SetValue(ChangeStateCommandProperty, value);
        }

        ///<summary>
        /// WKSwitchButton constructor
        ///</summary>
        public WKSwitchButton()
        {
            // Builds the XAML tree, including the inner SfSwitch whose StateChanged is wired to
            // SfSwitch_StateChanged.
            InitializeComponent();
        }

        ///<summary>
        /// Sfswitch event method that runs ChangeStateCommand when the state of the Switch changes
        ///</summary>
        private void SfSwitch_StateChanged(object sender, Syncfusion.XForms.Buttons.SwitchStateChangedEventArgs e)
        {
            // StateChanged fires for any change of the inner switch, including one pushed in
            // through the two-way IsOn binding, so the command also runs when IsOn is set from
            // code or a view model. No command bound means the flip only updates IsOn.
            if (this.ChangeStateCommand != null)
                this.ChangeStateCommand.ExecuteAsync(null);
        }
    }
}
