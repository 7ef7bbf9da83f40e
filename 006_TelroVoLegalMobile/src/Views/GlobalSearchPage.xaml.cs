using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [WKView("GlobalSearch", typeof(GlobalSearchViewModel))]
    public partial class GlobalSearchPage : WKContentPageBase
    {
        /// <summary>
        /// Page for the "GlobalSearch" view key, bound to GlobalSearchViewModel by the WKView
        /// attribute rather than by code here.
        /// </summary>
        public GlobalSearchPage()
        {
            // Must run first in the constructor so the XAML-defined controls exist before anything
            // touches them.
            InitializeComponent();
        }
    }
}
