/*
 * Xamarin.Forms page whose XAML is compiled at build time, tagged by WKView with the name
 * AppointmentHearingForm and the AppointmentHearingFormViewModel type.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.IT.ViewModels;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.IT.Views
{
    [WKView("AppointmentHearingForm", typeof(AppointmentHearingFormViewModel))]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AppointmentHearingFormPage : WKContentPageBase
    {
        public AppointmentHearingFormPage()
        {
            // Loads the compiled XAML and sets its named elements, so it must run before any of
            // them are used.
            InitializeComponent();
        }
    }
}
