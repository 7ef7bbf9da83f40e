/*
 * Provides a page variant registered under the "IdentitySelector" view key, which builds its XAML
 * content and then hands the base selector page a style from StyleService along with a template
 * name.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using TelroVo.Core.Mobile.Abstractions.Resources;
using TelroVo.Legal.Mobile;
using TelroVo.Legal.Mobile.Controls;
using TelroVo.Legal.Mobile.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.NL.Views
{
    [WKView("IdentitySelector")]
    public partial class IdentitySelectorPage : TelroVo.Legal.Mobile.Views.IdentitySelectorPage
    {
        public IdentitySelectorPage()
        {
            InitializeComponent();
            // This call comes after InitializeComponent, so the page's XAML content is already
            // built when the base class's ReplaceStyle runs.
            base.ReplaceStyle(StyleService.For("IdentityItemStyle"), "DutchIdentityItemTemplate");
        }
    }
}
