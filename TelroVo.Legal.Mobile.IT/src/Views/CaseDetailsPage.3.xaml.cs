namespace TelroVo.Legal.Mobile.IT.Views
{
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;
	using TelroVo.Core.Mobile.Abstractions.Annotations;

	[WKView("CaseDetails")]
	public partial class CaseDetailsPage :
	global::TelroVo.Legal.Mobile.Views.CaseDetailsPage
	{
	}
}
