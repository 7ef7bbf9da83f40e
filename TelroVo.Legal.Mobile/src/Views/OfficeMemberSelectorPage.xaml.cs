/*
 * Builds the XAML layout, then registers code-built list item and card templates as page resources
 * and hands style names to ReplaceStyle. Each key must exist in Resources before a later
 * ReplaceStyle call names it.
 */
using Syncfusion.ListView.XForms;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Legal.Mobile.ViewModels;
using TelroVo.Legal.Mobile.Views.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    [WKView("OfficeMemberSelector", typeof(OfficeMemberSelectorViewModel))]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OfficeMemberSelectorPage : BaseSearchPage
    {
        public OfficeMemberSelectorPage()
        {
            InitializeComponent();
            ReplaceStyle(StyleService.For("IdentityItemStyle"), "LoadDataTemplate");
            // The groups list picks this style up through a dynamic resource on this key, so its
            // items become group cards from LoadGroupDataTemplate.
            Resources.Add("IdentityGroupsItemStyle", new Style(typeof(SfListView)) { ApplyToDerivedTypes = true, Setters = { new Setter { Property = SfListView.ItemTemplateProperty, Value = LoadGroupDataTemplate() } } });
            // LoadSelectorTemplate runs as a factory, so each use of the template builds its own
            // grid.
            Resources.Add("IdentitySelectorCardViewItemTemplate", new ControlTemplate(LoadSelectorTemplate));

            // Runs after InitializeComponent so the elements built from XAML already exist when
            // the card template's style is replaced.
            ReplaceStyle(StyleService.For("BaseSearchCardViewStyle"), "IdentitySelectorCardViewItemTemplate");
        }
    }
}
