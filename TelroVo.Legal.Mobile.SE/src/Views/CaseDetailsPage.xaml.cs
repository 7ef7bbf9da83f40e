/*
 * Builds the SE case details page on the shared page, swapping one card style for a local item
 * template.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.SE.Views
{
    [WKView("CaseDetails")]
    public partial class CaseDetailsPage : TelroVo.Legal.Mobile.Views.CaseDetailsPage
    {
        public CaseDetailsPage()
        {
            InitializeComponent();
            // Called after InitializeComponent, so the page's XAML content is loaded first.
            base.ReplaceStyle(StyleService.For("CaseDetailsGeneralCardViewStyle"), "SwedenCaseDetailsGeneralCardViewItemTemplate");
        }
    }
}
