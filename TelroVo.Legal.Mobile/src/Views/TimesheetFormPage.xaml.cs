using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Controls.Forms;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Core.Mobile.Abstractions.ViewModels;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms.Xaml;
using OfficeMemberComboBox = TelroVo.Legal.Mobile.Controls.OfficeMemberComboBox;

namespace TelroVo.Legal.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [WKView("TimesheetForm", typeof(TimesheetFormViewModel))]
    public partial class TimesheetFormPage : WKContentPageBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TimesheetFormPage"/> class.
        /// </summary>
        public TimesheetFormPage()
        {
            // InitializeComponent builds the XAML-compiled controls, so it must run before any
            // named element is used.
            InitializeComponent();
            AddMenu.ItemTemplate = CreateAddMenuItemTemplate();
        }

        #region PROTECTED METHODS

        /// <summary>
        /// Method used to unregister to the <see cref="WeakReferenceMessenger"/> when back button were pressed.
        /// </summary>
        /// <returns>True if there is some to do, otherwise return false.</returns>
        protected override bool OnBackButtonPressed()
        {
            // To avoid memory leaks, we remove all registered massage when we leave the page.
            (BindingContext as TimesheetFormViewModel)?.UnregisterAllMessages();

            // Unregistering happens before the base call decides whether the page closes, so the
            // view model stops receiving messages even if navigation is then cancelled. When
            // BindingContext is null or another type, the cast yields null and nothing is
            // unregistered.
            return base.OnBackButtonPressed();
        }

        #endregion
    }
}
