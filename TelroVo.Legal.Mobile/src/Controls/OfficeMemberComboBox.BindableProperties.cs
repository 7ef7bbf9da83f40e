/*
 * Declares the Xamarin.Forms bindable properties of the combo box: text settings, boolean flags,
 * the selected OfficeMemberComboBoxSelection value and async commands from the MVVM Toolkit. Each
 * property keeps its registered default until a binding or setter supplies a value.
 */
using Microsoft.Toolkit.Mvvm.Input;
using TelroVo.Legal.Mobile.Models;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Controls
{
    public partial class OfficeMemberComboBox
    {
        /// <summary>
        /// The string given as the first argument is the name that bindings resolve against, so
        /// renaming a property means changing this literal as well.
        /// </summary>
        public static BindableProperty EditBaseAutomationIdProperty =
          BindableProperty.Create("EditBaseAutomationId", typeof(string), typeof(OfficeMemberComboBox), null);

        public static BindableProperty IsRequiredProperty =
          BindableProperty.Create("IsRequired", typeof(bool), typeof(OfficeMemberComboBox), false);

        public static BindableProperty HasGroupProperty =
          BindableProperty.Create("HasGroup", typeof(bool), typeof(OfficeMemberComboBox), false);

        public static BindableProperty IdSelectorProperty =
          BindableProperty.Create("IdSelector", typeof(string), typeof(OfficeMemberComboBox), null);

        /// <summary>
        /// Defaults to true, unlike the other boolean flags here, which all start false.
        /// </summary>
        public static BindableProperty IsEditedModeProperty =
          BindableProperty.Create("IsEditedMode", typeof(bool), typeof(OfficeMemberComboBox), true);

        public static BindableProperty TitleProperty =
          BindableProperty.Create("Title", typeof(string), typeof(OfficeMemberComboBox), string.Empty);

        public static BindableProperty IsSearchPageOpenProperty =
            BindableProperty.Create("IsSearchPageOpen", typeof(bool), typeof(OfficeMemberComboBox), false);

        /// <summary>
        /// Starts null, so code reading Value must handle the case where nothing has been selected.
        /// </summary>
        public static BindableProperty ValueProperty =
            BindableProperty.Create("Value", typeof(OfficeMemberComboBoxSelection), typeof(OfficeMemberComboBox), null);

        /// <summary>
        /// Typed as IAsyncRelayCommand, so any command bound here must implement that interface.
        /// </summary>
        public static BindableProperty OpenSearchPageCommandProperty =
            BindableProperty.Create("OpenSearchPageCommand", typeof(IAsyncRelayCommand), typeof(OfficeMemberComboBox), null);

        public static BindableProperty UnselectedIdentityInternalCommandProperty =
            BindableProperty.Create("UnselectedIdentityInternalCommand", typeof(IAsyncRelayCommand), typeof(OfficeMemberComboBox), null);

        public static BindableProperty UnselectedIdentityCommandProperty =
            BindableProperty.Create("UnselectedIdentityCommand", typeof(IAsyncRelayCommand), typeof(OfficeMemberComboBox), null);

        /// <summary>
        /// Registered through nameof, so its name follows a rename of ErrorMessage, unlike the
        /// literal names above.
        /// </summary>
        public static BindableProperty ErrorMessageProperty =
            BindableProperty.Create(nameof(ErrorMessage), typeof(string), typeof(OfficeMemberComboBox), string.Empty);
    }
}
