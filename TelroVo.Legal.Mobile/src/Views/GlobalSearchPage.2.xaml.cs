/*
 * Code-behind for a XAML-compiled content page, tagged through WKView with "GlobalSearch" and
 * GlobalSearchViewModel.
 */
namespace TelroVo.Legal.Mobile.Views
{
    using TelroVo.Core.Mobile.Abstractions.Annotations;
    using TelroVo.Core.Mobile.Abstractions.Views;
    using TelroVo.Legal.Mobile.ViewModels;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    [WKView("GlobalSearch", typeof(GlobalSearchViewModel))]
    public partial class GlobalSearchPage : WKContentPageBase
    {
        public GlobalSearchPage()
        {
            // Builds the page from its compiled XAML, so named elements are only set after this
            // call.
            InitializeComponent();
        }
    }
}
