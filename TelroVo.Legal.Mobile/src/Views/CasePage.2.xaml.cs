/*
 * A page class tagged by WKView with the key "Case" and CaseViewModel, built on WKContentPageBase.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;

namespace TelroVo.Legal.Mobile.Views
{
    [WKView("Case", typeof(CaseViewModel))]
    public partial class CasePage : WKContentPageBase
    {
        public CasePage()
        {
            // Builds the layout from the paired XAML markup; named elements stay null until this
            // runs.
            InitializeComponent();
        }
    }
}
