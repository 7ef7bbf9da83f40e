/*
 * Reusable view for choosing an Identity. It exposes bindable properties for the title, the
 * required flag, the edit mode, error text and the current GenericComboBoxSelection<Identity>
 * Value. The constructor loads the view and assigns two async commands: one navigates to
 * "IdentitySelector" and passes the current choice, and the other clears Value.Selected.
 * IsSearchPageOpen is true while that navigation runs. Reading Value also empties the text of
 * IdentityTextEdit.
 */
using DevExpress.XamarinForms.Editors;
using Microsoft.Toolkit.Mvvm.Input;
using System;
using System.Threading.Tasks;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Models.NavigationParameters;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Controls
{
    public partial class IdentityComboBox : WKContentViewBase
    {
        /// <summary>
        /// Defaults to null. Like every property here, it is OneWay, so values flow from the
        /// binding source into the control.
        /// </summary>
        public static BindableProperty EditBaseAutomationIdProperty = BindableProperty.Create("EditBaseAutomationId", typeof(string), typeof(IdentityComboBox), null, BindingMode.OneWay);
        public string EditBaseAutomationId { get => (string)GetValue(EditBaseAutomationIdProperty); set => SetValue(EditBaseAutomationIdProperty, value); }

        /// <summary>
        /// Defaults to false.
        /// </summary>
        public static BindableProperty IsRequiredProperty = BindableProperty.Create("IsRequired", typeof(bool), typeof(IdentityComboBox), false, BindingMode.OneWay);
        public bool IsRequired { get => (bool)GetValue(IsRequiredProperty); set => SetValue(IsRequiredProperty, value); }

        /// <summary>
        /// The bindable name "IsEditedMode" must match the CLR property name, and the field is
        /// named after it, for XAML bindings to resolve.
        /// </summary>
        public static BindableProperty IsEditedModeProperty = BindableProperty.Create("IsEditedMode", typeof(bool), typeof(IdentityComboBox), true, BindingMode.OneWay);
        /// <summary>
        /// Defaults to true, unlike the other bool properties, which default to false.
        /// </summary>
        public bool IsEditedMode { get => (bool)GetValue(IsEditedModeProperty); set => SetValue(IsEditedModeProperty, value); }

        public static BindableProperty TitleProperty = BindableProperty.Create("Title", typeof(string), typeof(IdentityComboBox), string.Empty, BindingMode.OneWay);
        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }

        public static BindableProperty IsSearchPageOpenProperty = BindableProperty.Create("IsSearchPageOpen", typeof(bool), typeof(IdentityComboBox), false, BindingMode.OneWay);
        public bool IsSearchPageOpen { get => (bool)GetValue(IsSearchPageOpenProperty); set => SetValue(IsSearchPageOpenProperty, value); }

        /// <summary>
        /// The wrapper object stays in place when the choice is cleared; the unselect command
        /// changes only its Selected member.
        /// </summary>
        public static BindableProperty ValueProperty = BindableProperty.Create("Value", typeof(GenericComboBoxSelection<Identity>), typeof(IdentityComboBox), null, BindingMode.OneWay);
        public GenericComboBoxSelection<Identity> Value
        {
            get
            {
                // Every read of Value writes a single space and then an empty string into the text
                // edit, which leaves its text empty. This includes the reads inside both commands.
                // The null-conditional skips both writes when IdentityTextEdit is null.
                IdentityTextEdit?.Text = " ";
                IdentityTextEdit?.Text = string.Empty;
                return (GenericComboBoxSelection<Identity>)GetValue(ValueProperty);
            }
            set => SetValue(ValueProperty, value);
        }

        /// <summary>
        /// Defaults to null; the constructor replaces it with the control's own command.
        /// </summary>
        public static BindableProperty OpenSearchPageCommandProperty = BindableProperty.Create("OpenSearchPageCommand", typeof(IAsyncRelayCommand), typeof(IdentityComboBox), null, BindingMode.OneWay);
        public IAsyncRelayCommand OpenSearchPageCommand { get => (IAsyncRelayCommand)GetValue(OpenSearchPageCommandProperty); set => SetValue(OpenSearchPageCommandProperty, value); }

        public static BindableProperty UnselectedIdentityCommandProperty = BindableProperty.Create("UnselectedIdentityCommand", typeof(IAsyncRelayCommand), typeof(IdentityComboBox), null, BindingMode.OneWay);
        public IAsyncRelayCommand UnselectedIdentityCommand { get => (IAsyncRelayCommand)GetValue(UnselectedIdentityCommandProperty); set => SetValue(UnselectedIdentityCommandProperty, value); }

        public static BindableProperty ErrorMessageProperty = BindableProperty.Create("ErrorMessage", typeof(string), typeof(IdentityComboBox), string.Empty, BindingMode.OneWay);
        public string ErrorMessage { get => (string)GetValue(ErrorMessageProperty); set => SetValue(ErrorMessageProperty, value); }
        public IdentityComboBox()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception) { }
            // Both commands are created per instance after the view is loaded, and they overwrite
            // the null defaults.
            OpenSearchPageCommand = new AsyncRelayCommand(OpenSearchPageAsync);
            UnselectedIdentityCommand = new AsyncRelayCommand(UnselectedIdentityAsync);
        }

        /// <summary>
        /// When Value is null nothing changes. The returned task is already complete, so the
        /// command finishes at once.
        /// </summary>
        private Task UnselectedIdentityAsync()
        {
            if (Value != null)
                Value.Selected = null;
            return Task.CompletedTask;
        }

        private async Task OpenSearchPageAsync()
        {
            // Set before the 100 ms pause and cleared only after the navigation task completes, so
            // the flag stays true for the whole call.
            IsSearchPageOpen = true;
            await Task.Delay(100);
            // When Value is not set the selector receives no current choice. Otherwise the
            // selector receives the current choice so it can show it.
            await NavigationService.NavigateToAsync("IdentitySelector", new IdentitySelectorParameter(Value?.Selected, true));
            IsSearchPageOpen = false;
        }
    }
}
