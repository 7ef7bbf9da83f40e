/*
 * A content view whose four bindable properties carry an automation id, a checked state, an
 * enabled state and a description text that bindings and its XAML can read; the constructor loads
 * the compiled XAML layout.
 */
using Syncfusion.XForms.Buttons;
using TelroVo.Core.Mobile.Abstractions.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CheckBox : WKContentViewBase
    {
        /// <summary>
        /// Created with no default value, so the property reads null until a value is assigned.
        /// </summary>
        public static BindableProperty EditBaseAutomationIdProperty = BindableProperty.Create(
            nameof(EditBaseAutomationId),
            typeof(string),
            typeof(CheckBox));

        /// <summary>
        /// Uses the default one-way binding mode, so a binding on IsChecked only flows back to its
        /// source if the binding asks for two-way.
        /// </summary>
        public static BindableProperty IsCheckedProperty = BindableProperty.Create(
            nameof(IsChecked),
            typeof(bool),
            typeof(CheckBox), defaultValue: false);

        /// <summary>
        /// Defaults to true, so the control starts enabled unless this is set.
        /// </summary>
        public static BindableProperty IsCheckBoxEnabledProperty = BindableProperty.Create(
            nameof(IsCheckBoxEnabled),
            typeof(bool),
            typeof(CheckBox), defaultValue: true);

        /// <summary>
        /// Defaults to an empty string, so Description reads "" rather than null when never set.
        /// </summary>
        public static BindableProperty DescriptionProperty = BindableProperty.Create(
            nameof(Description),
            typeof(string),
            typeof(CheckBox), string.Empty);

        public CheckBox()
        {
            try
            {
                InitializeComponent();
            }
            catch (System.Exception)
            {
            }
        }

        public string EditBaseAutomationId
        {
            get => (string)GetValue(EditBaseAutomationIdProperty);
            set => SetValue(EditBaseAutomationIdProperty, value);
        }

        public bool IsChecked
        {
            get => (bool)GetValue(IsCheckedProperty);
            set => SetValue(IsCheckedProperty, value);
        }

        public bool IsCheckBoxEnabled
        {
            get => (bool)GetValue(IsCheckBoxEnabledProperty);
            set => SetValue(IsCheckBoxEnabledProperty, value);
        }

        public string Description
        {
            get => (string)GetValue(DescriptionProperty);
            set => SetValue(DescriptionProperty, value);
        }
    }
}
