/*
 * A Dutch variant of the shared global search page that swaps its identity item style for a Dutch
 * template.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Legal.Mobile.Views;
using Global = TelroVo.Legal.Mobile.Features;

namespace TelroVo.Legal.Mobile.NL.Views
{
    [WKView(nameof(Global.GlobalSearch))]
    public partial class GlobalSearchPage : Legal.Mobile.Views.GlobalSearchPage
    {
        public GlobalSearchPage()
        {
            InitializeComponent();
            // Called after InitializeComponent, so the page's XAML is loaded first.
            ReplaceStyle(StyleService.For("IdentityItemStyle"), "DutchIdentityItemTemplate");
        }
    }
}
