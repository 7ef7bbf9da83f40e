/*
 * Allows leaving the form page only after the bound view model saves successfully.
 */
using System.Threading.Tasks;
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
        public override async Task<bool> ValidateExitAsync()
        {
            // The direct cast throws if the binding context is some other type.
            var binder = (AppointmentHearingFormViewModel)BindingContext;
            var saveTask = await binder.SaveAsync();


            // A null save result counts as failure, so the page stays open.
            return saveTask != null && saveTask.IsSuccess;
        }
    }
}
