#pragma warning disable CS8019
using TelroVo.Core.Mobile.Abstractions.Annotations;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace TelroVo.Legal.Mobile.IT.Views
{
    [WKView("CaseOverview")]
    [XamlFilePath("Views/CaseOverviewPage.xaml")]
    public partial class CaseOverviewPage : global::TelroVo.Legal.Mobile.Views.CaseOverviewPage
    {
    }
}
