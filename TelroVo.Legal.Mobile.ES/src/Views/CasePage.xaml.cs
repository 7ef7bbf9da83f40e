/*
 * Builds the case page, then passes the shared case item style to ReplaceStyle with
 * "SpainCaseItemTemplate".
 */
namespace TelroVo.Legal.Mobile.ES.Views
{
	[TelroVo.Core.Mobile.Abstractions.Annotations.WKView("Case")]
	public partial class CasePage : TelroVo.Legal.Mobile.Views.CasePage
	{
		public CasePage()
		{
			InitializeComponent();

			// Runs after InitializeComponent, so the XAML content is already loaded.
			ReplaceStyle(StyleService.For("CaseItemStyle"), "SpainCaseItemTemplate");
		}
	}
}
