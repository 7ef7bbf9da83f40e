/*
 * Code-behind for a build-time-compiled XAML page, tagged with a WKView attribute pairing
 * "DocumentLoading" with DocumentLoadingViewModel.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [WKView("DocumentLoading", typeof(DocumentLoadingViewModel))]
    public partial class DocumentLoginPage : WKContentPageBase
    {
        public DocumentLoginPage()
        {
            // Builds the controls declared in the page's XAML, so any of them are usable only
            // after this call.
            this.InitializeComponent();
        }
    }
}
