using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    [WKView("CaseDetails", typeof(CaseDetailsViewModel))]
    public partial class CaseDetailsPage : WKContentPageBase
    {

    }
}
