using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [WKView("AppointmentHearingForm", typeof(AppointmentHearingFormViewModel))]
    public partial class AppointmentHearingFormPage : WKContentPageBase
    {
        public AppointmentHearingFormPage()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// Handles the Android hardware back button being pressed
        /// </summary>
        /// <returns>False return to go back to the previous page.</returns>
        protected override bool OnBackButtonPressed()
        {
            // The BindingContext type check skips unregistering when no form view model is bound,
            // so the back navigation still proceeds.
            if (BindingContext is AppointmentHearingFormViewModel viewModel)
            {
                // Stops message handling before the page leaves, so a page closed by back does not
                // keep reacting to app messages.
                viewModel.UnregisterAllMessages();
            }
            // The base result decides whether back navigation happens.
            return base.OnBackButtonPressed();
        }
    }
}
