using DevExpress.XamarinForms.Core;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Legal.Mobile.IT.Models;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.IT.Views
{
    [WKView("CaseDetails")]
    public partial class CaseDetailsPage : Legal.Mobile.Views.CaseDetailsPage
    {
    }
}
