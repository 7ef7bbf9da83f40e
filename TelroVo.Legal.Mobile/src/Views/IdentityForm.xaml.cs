/*
 * Page paired with IdentityFormViewModel via the WKView attribute; when the device back button is
 * pressed, it has the view model unregister its messages before the default back handling runs.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.ViewModels;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [WKView("IdentityForm", typeof(IdentityFormViewModel))]
    public partial class IdentityForm : WKContentPageBase
    {
        public IdentityForm()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            // With any other binding context, cleanup is skipped and only base handling applies.
            if (BindingContext is IdentityFormViewModel vm)
            {
                vm.UnregisterAllMessages();
            }

            return base.OnBackButtonPressed();
        }
    }
}
