using TelroVo.Legal.Mobile.ViewModels.WKViewModels;

namespace TelroVo.Legal.Mobile.ViewModels
{
    /// <summary>
    /// View model of the "ReportBase" page (ReportingBasePage), which binds nothing of its own.
    /// </summary>
    public class ReportingBaseViewModel : WKViewModelLegalBase
    {
    }
}
