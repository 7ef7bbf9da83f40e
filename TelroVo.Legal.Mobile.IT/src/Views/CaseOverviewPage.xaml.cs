/*
 * Builds the base case overview page from its XAML, then swaps the hearing list and hearing card
 * styles for templates with Italian-prefixed names.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Legal.Mobile.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.IT.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [WKView("CaseOverview")]
    public partial class CaseOverviewPage : Legal.Mobile.Views.CaseOverviewPage
    {
        public CaseOverviewPage()
        {
            InitializeComponent();

            // Comes after InitializeComponent, so the page's XAML is loaded before either style is
            // replaced.
            base.ReplaceStyle(StyleService.For("HearingItemStyle"), "ItalianHearingItemTemplate");
            base.ReplaceStyle(StyleService.For("HearingCardItemStyle"), "ItalianHearingItemTemplateCard");
        }
    }

}
