/*
 * Case page variant registered under the "Case" view key that loads its XAML, then replaces a
 * style using "CaseItemStyle" and "ItalianCaseItemTemplate".
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.IT.Views
{
    [WKView("Case")]
    public partial class CasePage : Legal.Mobile.Views.CasePage
    {
        public CasePage()
        {
            InitializeComponent();

            // Runs after InitializeComponent, so the page's XAML content is already loaded when
            // the style is replaced.
            this.ReplaceStyle(StyleService.For("CaseItemStyle"), "ItalianCaseItemTemplate");

        }
    }
}
