using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Views
{
    [WKView("Case", typeof(CaseViewModel))]
    public partial class CasePage : TelroVo.Core.Mobile.Abstractions.Views.WKContentPageBase
    {
        /// <summary>
        /// Builds the page from its markup; must stay parameterless so the page can be created by
        /// type.
        /// </summary>
        public CasePage()
        {
            // Loads the markup layout; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
