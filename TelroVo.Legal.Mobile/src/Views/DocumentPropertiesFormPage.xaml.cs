/*
 * Code-behind for a Xamarin.Forms page whose XAML is compiled at build time; the WKView attribute
 * pairs it with the "DocumentPropertiesForm" key and DocumentPropertiesFormViewModel.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views {
    [WKView("DocumentPropertiesForm", typeof(DocumentPropertiesFormViewModel))]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DocumentPropertiesFormPage : WKContentPageBase {
        public DocumentPropertiesFormPage() {
            // Builds the XAML-defined controls; named elements are only usable after this runs.
            InitializeComponent();
        }
        protected override bool OnBackButtonPressed() {
            // Defers back handling to the base page.
            return base.OnBackButtonPressed();
        }
    }
}
