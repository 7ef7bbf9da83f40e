/*
 * Sets up the case selector page: after the markup loads, it registers an item style carrying
 * ItemTemplate and a control template that builds the case lists, then passes that template's key
 * to ReplaceStyle.
 */
using Syncfusion.ListView.XForms;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Legal.Mobile.Resources;
using TelroVo.Legal.Mobile.ViewModels;
using TelroVo.Legal.Mobile.Views.Base;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace TelroVo.Legal.Mobile.Views
{
    [WKView("CaseSelector", typeof(CaseSelectorViewModel))]
    public partial class CaseSelectorPage : BaseSearchPage
    {
        public CaseSelectorPage()
        {
            InitializeComponent();
            // ApplyToDerivedTypes lets this style also reach list types derived from SfListView.
            Resources.Add("CaseSelectorItemStyle", new Style(typeof(SfListView)) { ApplyToDerivedTypes = true, Setters = { new Setter { Property = SfListView.ItemTemplateProperty, Value = ItemTemplate } } });
            // Each use of the template calls the factory, so each gets its own grid of lists.
            Resources.Add("CaseSelectorCardViewItemTemplate", new ControlTemplate(CreateCaseListsContent));

            // Runs after InitializeComponent because the "CaseSelectorCardViewItemTemplate" key
            // only exists once Resources holds the dictionary built there.
            ReplaceStyle(StyleService.For("BaseSearchCardViewStyle"),
                         "CaseSelectorCardViewItemTemplate");
        }
    }
}
