/*
 * Declares the bindable properties of a partial participant combo box control so XAML can bind its
 * texts, flags, selected participants and commands. Every property defaults to two-way binding, so
 * a value the control writes, such as IsSearchPageOpen or Value, flows back to the bound source.
 * Value is the only property with a change callback; it routes new collections to ValueChanged.
 */
using System.Collections.ObjectModel;
using Toolkit = Microsoft.Toolkit.Mvvm.Input;
using Xamarin.Forms;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.Models.Participant;

namespace TelroVo.Legal.Mobile.Controls
{
    public partial class PartecipantComboBox : WKContentViewBase
    {
        /// <summary>
        /// Defaults to null, unlike Title and ErrorMessage, which default to an empty string.
        /// </summary>
        public static BindableProperty EditBaseAutomationIdProperty =
            BindableProperty.Create(
                nameof(EditBaseAutomationId),
                typeof(string),
                typeof(PartecipantComboBox),
                default(string), defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// Starts false, so the control is optional until a binding sets it to true.
        /// </summary>
        public static BindableProperty IsRequiredProperty =
            BindableProperty.Create(
                nameof(IsRequired),
                typeof(bool),
                typeof(PartecipantComboBox),
                false, defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// Defaults to null until a binding supplies it.
        /// </summary>
        public static BindableProperty IdSelectorProperty =
            BindableProperty.Create(
                nameof(IdSelector),
                typeof(string),
                typeof(PartecipantComboBox),
                default(string), defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// Nullable long, so null is a valid value.
        /// </summary>
        public static BindableProperty CaseIdProperty =
            BindableProperty.Create(
                nameof(CaseId),
                typeof(long?),
                typeof(PartecipantComboBox),
                default(long?), defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// The field is named after the registered name IsEditedMode, so XAML bindings resolve it.
        /// The default true means the control starts editable unless a binding sets it otherwise.
        /// </summary>
        public static BindableProperty IsEditedModeProperty =
            BindableProperty.Create(
                nameof(IsEditedMode),
                typeof(bool),
                typeof(PartecipantComboBox),
                true, defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// Defaults to an empty string rather than null, so text that reads it gets "" while
        /// unbound.
        /// </summary>
        public static BindableProperty TitleProperty =
            BindableProperty.Create(
                nameof(Title),
                typeof(string),
                typeof(PartecipantComboBox),
                string.Empty, defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// Two-way, so when the control sets this flag the bound source sees it too.
        /// </summary>
        public static BindableProperty IsSearchPageOpenProperty =
            BindableProperty.Create(
                nameof(IsSearchPageOpen),
                typeof(bool),
                typeof(PartecipantComboBox),
                false, defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// Starts null, so ValueChanged can receive a null collection. It runs only when a
        /// different value is assigned. Adding to or removing from the same ObservableCollection
        /// keeps the same value, so it does not trigger ValueChanged.
        /// </summary>
        public static BindableProperty ValueProperty =
            BindableProperty.Create(
                nameof(Value),
                typeof(ObservableCollection<GeneralParticipant>),
                typeof(PartecipantComboBox),
                default(ObservableCollection<GeneralParticipant>), defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: ValueChanged);

        /// <summary>
        /// The Toolkit:: alias qualifier and Toolkit. resolve to the same IAsyncRelayCommand type.
        /// </summary>
        public static BindableProperty OpenSearchPageCommandProperty =
            BindableProperty.Create(
                nameof(OpenSearchPageCommand),
                typeof(Toolkit::IAsyncRelayCommand),
                typeof(PartecipantComboBox),
                default(Toolkit.IAsyncRelayCommand), defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// Defaults to null until a binding supplies a command.
        /// </summary>
        public static BindableProperty UnselectedIdentityCommandProperty =
            BindableProperty.Create(
                nameof(UnselectedIdentityCommand),
                typeof(Toolkit::IAsyncRelayCommand),
                typeof(PartecipantComboBox),
                default(Toolkit.IAsyncRelayCommand), defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// Generic over object, so the command takes an untyped parameter.
        /// </summary>
        public static BindableProperty RemoveFilterCommandProperty =
            BindableProperty.Create(
                nameof(RemoveFilterCommand),
                typeof(Toolkit::IAsyncRelayCommand<object>),
                typeof(PartecipantComboBox),
                default(Toolkit.IAsyncRelayCommand<object>), defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// Defaults to an empty string, like Title.
        /// </summary>
        public static BindableProperty ErrorMessageProperty =
            BindableProperty.Create(
                nameof(ErrorMessage),
                typeof(string),
                typeof(PartecipantComboBox),
                string.Empty, defaultBindingMode: BindingMode.TwoWay);
    }
}
