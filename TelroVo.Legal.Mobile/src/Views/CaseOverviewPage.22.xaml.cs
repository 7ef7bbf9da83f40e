using System.Runtime.CompilerServices;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms.Xaml;


#nullable enable
namespace TelroVo.Legal.Mobile.Views
{
    [XamlFilePath("Views/CaseOverviewPage.xaml")]
    [WKView("CaseOverview", typeof (CaseOverviewViewModel))]
    public partial class CaseOverviewPage : WKContentPageBase
    {
    }
}
#nullable disable
