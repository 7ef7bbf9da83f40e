/*
 * Builds the NL case overview page, registered under the CaseOverview view key, which reuses the
 * base page but swaps one item style.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Legal.Mobile.Views;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.NL.Views
{
	[WKView("CaseOverview")]
	public partial class CaseOverviewPage : Mobile.Views.CaseOverviewPage
	{
		public CaseOverviewPage()
		{
			InitializeComponent();
			// Called after InitializeComponent, so the style swap happens once this page's XAML
			// has loaded.
			ReplaceStyle(StyleService.For("ClientContactItemStyle"), "DutchClientContactItemTemplate");
		}
	}
}
