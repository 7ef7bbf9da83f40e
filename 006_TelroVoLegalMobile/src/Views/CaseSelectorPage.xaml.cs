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
        private BaseSearchPage caseSelectorPage;

        public CaseSelectorPage()
        {
            InitializeComponent();

            // Runs after InitializeComponent because the "CaseSelectorCardViewItemTemplate" key
            // only exists once Resources holds the dictionary built there.
            ReplaceStyle(StyleService.For("BaseSearchCardViewStyle"),
                         "CaseSelectorCardViewItemTemplate");
        }

        private void InitializeComponent()
        {
            INameScope nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("caseSelectorPage", this);
            if (StyleId == null)
            {
                StyleId = "caseSelectorPage";
            }
            caseSelectorPage = this;

            var resources = new ResourceDictionary();

            var itemTemplateLoader = new CaseSelectorItemTemplateLoader { root = this };
            var itemTemplate = new DataTemplate(itemTemplateLoader.LoadDataTemplate);
            itemTemplateLoader.parentValues = new object[] { itemTemplate, resources, this };
            resources.Add("CaseSelectorItemTemplate", itemTemplate);

            var itemStyle = new Style(typeof(SfListView)) { ApplyToDerivedTypes = true };
            itemStyle.Setters.Add(new Setter
            {
                Property = SfListView.ItemTemplateProperty,
                Value = itemTemplate
            });
            resources.Add("CaseSelectorItemStyle", itemStyle);

            var cardViewTemplateLoader = new CaseSelectorCardViewTemplateLoader { root = this };
            var cardViewTemplate = new ControlTemplate(cardViewTemplateLoader.LoadDataTemplate);
            cardViewTemplateLoader.parentValues = new object[] { cardViewTemplate, resources, this };
            resources.Add("CaseSelectorCardViewItemTemplate", cardViewTemplate);

            Shell.SetNavBarHasShadow(this, false);
            Shell.SetNavBarIsVisible(this, false);
            Shell.SetTabBarIsVisible(this, false);

            Resources = resources;
        }

        private sealed partial class CaseSelectorItemTemplateLoader
        {
            /// <summary>
            /// Holds the template, the resource dictionary and the page, in that order, as set in
            /// InitializeComponent.
            /// </summary>
            internal object[] parentValues;
            internal CaseSelectorPage root;
        }
    }
}
