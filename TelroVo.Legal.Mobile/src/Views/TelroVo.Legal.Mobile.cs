namespace TelroVo.Legal.Mobile.Views
{
	[global::TelroVo.Core.Mobile.Abstractions.Annotations.WKView("CaseOverview", typeof(global::TelroVo.Legal.Mobile.ViewModels.CaseOverviewViewModel))]
	public partial class CaseOverviewPage : global::TelroVo.Core.Mobile.Abstractions.Views.WKContentPageBase
	{
	} // end of class CaseOverviewPage
} // end of namespace TelroVo.Legal.Mobile.Views
