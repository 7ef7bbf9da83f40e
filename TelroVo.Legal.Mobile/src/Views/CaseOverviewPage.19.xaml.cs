using Syncfusion.XForms.ProgressBar;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Interfaces;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.Abstractions.Enum;
using TelroVo.Legal.Mobile.Abstractions.Enum.Scenarios;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    [WKView("CaseOverview", typeof(CaseOverviewViewModel))]
    public partial class CaseOverviewPage : WKContentPageBase
    {
        #region Methods


        #endregion
    }
}
