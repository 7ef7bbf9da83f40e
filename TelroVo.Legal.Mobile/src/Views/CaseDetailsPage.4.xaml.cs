/*
 * Code-behind for a Xamarin.Forms XAML page, tagged by WKView with "CaseDetails" and
 * CaseDetailsViewModel, that only loads its XAML.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    [WKView("CaseDetails", typeof(CaseDetailsViewModel))]
    public partial class CaseDetailsPage : WKContentPageBase
    {
        public CaseDetailsPage()
        {
            // Builds the controls declared in the partial XAML; named elements stay null until
            // this runs.
            InitializeComponent();
        }
    }
}
