/*
 * Builds a page with its navigation bar hidden and binds two pull-to-refresh controls to refresh
 * commands that are looked up by name on the binding context. It also prepares two logo images,
 * using dark variants when the settings service reports dark mode. If a control template is set,
 * both image fields are then replaced by elements taken from the template root.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;

using Xamarin.Forms;

using TinyHelpers.Extensions;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class CaseOverviewPage : WKContentPageBase
    {
        private Image image1;
        private Image image2;

        public CaseOverviewPage()
        {
            // The pull-to-refresh controls exist only after InitializeComponent runs, so the
            // bindings below must come after this call.
            NavigationPage.SetHasNavigationBar(this, false); this.InitializeComponent();

            // The path is resolved on the binding context at runtime, so it must match the view
            // model's property name exactly.
            Binding bRefreshCurrentListItems = new Binding("RefreshCurrentAssigmentsCommand");
            this.pullToRefreshCurrent.SetBinding(Syncfusion.XForms.PullToRefresh.SfPullToRefresh.CommandProperty, bRefreshCurrentListItems);

            Binding bRefreshPendingListItems = new Binding("RefreshPendingAssigmentsCommand");
            this.pullToRefreshPending.SetBinding(Syncfusion.XForms.PullToRefresh.SfPullToRefresh.CommandProperty, bRefreshPendingListItems);

            this.image1 = new Image() { Source = "netdocuments.png" }; ;
            this.image2 = new Image() { Source = "imanage.png" };

            // Dark mode is read once, when the page is built.
            if (DependencyService.Get<TelroVo.Core.Mobile.Abstractions.Services.ISettingsService>().IsDarkMode)
            {
                this.image1.Source = "netdocumentsdark.png";
                this.image2.Source = "imanagedark.png";
            }

            if (this.ControlTemplate != null)
            {

                // The "as" cast leaves the field null when the element found is not an Image.
                image1 = this.ControlTemplate.Root().GetChildren("image1") as Image;
                image2 = this.ControlTemplate.Root().GetChildren("image2") as Image;
            }
        }
    }
}
