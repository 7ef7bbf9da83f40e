using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Legal.Mobile.ES.Models;
using TelroVo.Legal.Mobile.ES.ViewModels;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.ES.Views
{
    [WKView("CaseDetails", typeof(CaseDetailsViewModel))]
    public partial class CaseDetailsPage : Mobile.Views.CaseDetailsPage
    {
    }
}
