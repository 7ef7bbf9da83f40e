/*
 * Registers a French case details page under "CaseDetails" with its view model, swapping in a
 * French court info card template.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Legal.Mobile.FR.ViewModels;

namespace TelroVo.Legal.Mobile.FR.Views
{
    [WKView("CaseDetails", typeof(CaseDetailsViewModel))]
    public partial class CaseDetailsPage : Legal.Mobile.Views.CaseDetailsPage
    {
        public CaseDetailsPage()
        {
            InitializeComponent();

            // Runs after InitializeComponent so the page's XAML content is loaded before the court
            // info card style is replaced.
            this.ReplaceStyle(StyleService.For("CaseDetailsCourtInfoCardViewStyle"),
                  "FrenchCaseDetailsCourtInfoCardViewItemTemplate");
        }
    }
}
