using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Views
{
    [WKViewAttribute("Case", typeof(CaseViewModel))]
    public partial class CasePage : WKContentPageBase { }
}
