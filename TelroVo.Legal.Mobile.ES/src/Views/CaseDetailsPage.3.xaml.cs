using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Legal.Mobile.ES.ViewModels;

namespace TelroVo.Legal.Mobile.ES.Views
{
    [WKView("CaseDetails", typeof(CaseDetailsViewModel))]
    public partial class CaseDetailsPage : TelroVo.Legal.Mobile.Views.CaseDetailsPage
    {
    }
}
