/*
 * Code-behind for the page registered as "Case" with CaseViewModel; the constructor loads the
 * compiled XAML, then gives its lists templates built in code.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [WKView("Case", typeof(CaseViewModel))]
    public partial class CasePage : TelroVo.Core.Mobile.Abstractions.Views.WKContentPageBase
    {
        public CasePage()
        {
            // Must run first, because it creates the named lists used below.
            InitializeComponent();

            // The list templates are the ones the pieces build in code.
            Resources.Add("CaseItemTemplate", new DataTemplate(new CaseItemTemplate(this).LoadDataTemplate));
            // Passes the same key just added to Resources.
            ReplaceStyle(StyleService.For("CaseItemStyle"), "CaseItemTemplate");
            RecentCasesList.HeaderTemplate = CreateRecentCasesHeaderTemplate();
            // The factory method builds a new footer view each time the template is loaded.
            RecentCasesList.FooterTemplate = new DataTemplate(CreateSearchAnywhereItem);
            // Both lists share one template instance.
            CasesOpenList.EmptyViewTemplate = CasesList.EmptyViewTemplate = CreateSearchAnywhereItemTemplate();
            CasesList.FooterTemplate = CreateSearchAnywhereFooterTemplate();
        }
    }
}
