/*
 * Dutch identities page: builds on the shared identities page and, once its XAML loads, swaps in a
 * Dutch identity item template.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.NL.Views
{
    [WKView("Identities", null)]
    public partial class IdentitiesPage : Mobile.Views.IdentitiesPage
    {
        public IdentitiesPage()
        {
            InitializeComponent();
            // Runs after InitializeComponent, so the XAML-defined content exists before its style
            // is replaced.
            ReplaceStyle(StyleService.For("IdentityItemStyle"), "DutchIdentityItemTemplate");
        }
    }
}
