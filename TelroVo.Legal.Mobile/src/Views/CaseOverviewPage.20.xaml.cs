using Xamarin.Forms.Xaml;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;

namespace TelroVo.Legal.Mobile.Views
{
    [WKView("CaseOverview", typeof(CaseOverviewViewModel))]
    public partial class CaseOverviewPage : WKContentPageBase
    {
    }
}
