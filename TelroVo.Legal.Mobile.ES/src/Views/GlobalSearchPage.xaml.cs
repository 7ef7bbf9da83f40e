/*
 * Spanish search page, registered under the GlobalSearch view key, that reuses the shared search
 * page and swaps its case item styling for a Spain-specific template once its XAML is loaded.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.Resources;
using TelroVo.Legal.Mobile.Views;
using TelroVo.Legal.Mobile.ES.Models;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using LS = TelroVo.Legal.Mobile.Features;

namespace TelroVo.Legal.Mobile.ES.Views
{
    [WKView(nameof(LS.GlobalSearch), null)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GlobalSearchPage : global::TelroVo.Legal.Mobile.Views.GlobalSearchPage
    {
        public GlobalSearchPage()
        {
            // Builds the page from its XAML first, so the replacement below acts on the loaded
            // page.
            InitializeComponent();
            
            // Pairs the shared "CaseItemStyle" style with the "SpainCaseItemTemplate" name.
            ReplaceStyle(StyleService.For("CaseItemStyle"), "SpainCaseItemTemplate");
        }
    }
}
