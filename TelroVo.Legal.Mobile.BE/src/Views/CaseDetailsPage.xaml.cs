/*
 * Case details page registered under the "CaseDetails" view key; after loading its XAML, it swaps
 * the general card view style for a Belgium item template.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Legal.Mobile.Controls;

namespace TelroVo.Legal.Mobile.BE.Views
{
    [WKView("CaseDetails", null)]
    public partial class CaseDetailsPage : TelroVo.Legal.Mobile.Views.CaseDetailsPage
    {
        public CaseDetailsPage()
        {
            InitializeComponent();

            // Runs after InitializeComponent, so the page's XAML content is already loaded when
            // the style is replaced.
            base.ReplaceStyle(StyleService.For("CaseDetailsGeneralCardViewStyle"), "BelgiumCaseDetailsGeneralCardViewItemTemplate");
        }
    }
}
