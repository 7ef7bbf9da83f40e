using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    [WKView("CaseOverview", typeof(CaseOverviewViewModel))]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CaseOverviewPage : WKContentPageBase
    {
    }
}
