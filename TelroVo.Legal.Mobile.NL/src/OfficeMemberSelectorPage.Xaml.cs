/*
 * Registers a derived office member selector page under the view key OfficeMemberSelector, whose
 * constructor loads its XAML and then replaces one item style.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
namespace TelroVo.Legal.Mobile.NL.Views
{
    [WKView("OfficeMemberSelector")]
    public partial class OfficeMemberSelectorPage : TelroVo.Legal.Mobile.Views.OfficeMemberSelectorPage
    {
        public OfficeMemberSelectorPage()
        {
            InitializeComponent();
            // Runs after InitializeComponent, which builds the page's XAML content.
            this.ReplaceStyle(StyleService.For("IdentityItemStyle"), "DutchIdentityItemTemplate");
        }
    }
}
