/*
 * Defines a global search page that loads its XAML, then passes the "CaseItemStyle" style and
 * "ItalianCaseItemTemplate" name to the inherited ReplaceStyle.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.IT.Views
{
    [WKView("GlobalSearch")]
    public partial class GlobalSearchPage : TelroVo.Legal.Mobile.Views.GlobalSearchPage
    {
        public GlobalSearchPage()
        {
            InitializeComponent();

            base.ReplaceStyle(StyleService.For("CaseItemStyle"), "ItalianCaseItemTemplate");
        }
    }
}
