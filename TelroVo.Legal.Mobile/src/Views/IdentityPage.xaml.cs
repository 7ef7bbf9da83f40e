/*
 * Xamarin.Forms page whose layout comes from its compiled XAML, tagged by WKView with the
 * "Identity" key and IdentityViewModel.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    [WKView("Identity", typeof(IdentityViewModel))]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IdentityPage : WKContentPageBase
    {
        public IdentityPage()
        {
            // Builds the controls declared in XAML, so named elements exist only after this call.
            InitializeComponent();
        }
    }
}
