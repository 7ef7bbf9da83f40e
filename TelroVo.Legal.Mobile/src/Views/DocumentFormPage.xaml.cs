/*
 * Code-behind for a XAML page tagged with the key "DocumentForm" and DocumentFormViewModel, with
 * its XAML compiled at build time.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    [WKView("DocumentForm", typeof(DocumentFormViewModel))]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DocumentFormPage
    {
        public DocumentFormPage()
        {
            // Builds the controls declared in the XAML, which stay null until this call.
            InitializeComponent();
        }
    }
}
