/*
 * Sets up the case details page: hides the Shell bars, adds two item templates to the page
 * resources, then passes each named style with one of those template keys to ReplaceStyle.
 */
using System.Diagnostics.CodeAnalysis;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Legal.Mobile.ES.ViewModels;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.ES.Views
{
    [WKView("CaseDetails", typeof(CaseDetailsViewModel))]
    public partial class CaseDetailsPage : Legal.Mobile.Views.CaseDetailsPage
    {
        private Legal.Mobile.Views.CaseDetailsPage @this;

        public CaseDetailsPage()
        {
            InitializeComponent();

            // InitializeComponent runs first because it adds the template keys used here.
            ReplaceStyle(StyleService.For("CaseDetailsCourtInfoCardViewStyle"), "SpainCaseDetailsCourtInfoCardViewItemTemplate");
            ReplaceStyle(StyleService.For("SubCaseItemStyle"), "SpainSubCaseItemTemplate");
        }

        private void InitializeComponent()
        {
            @this = this;
            // The court info template finds the page by this name.
            global::Xamarin.Forms.Internals.NameScope.GetNameScope(this).RegisterName("this", this);

            Shell.SetNavBarHasShadow(this, false);
            Shell.SetNavBarIsVisible(this, false);
            Shell.SetTabBarIsVisible(this, false);

            Resources.Add("SpainCaseDetailsCourtInfoCardViewItemTemplate", new ControlTemplate(new CourtInfoDataTemplate { parentValues = new object[] { this } }.LoadDataTemplate));
            Resources.Add("SpainSubCaseItemTemplate", LoadSubCaseItemTemplate());
        }
    }
}
