/*
 * Code-behind for a Xamarin.Forms content view whose layout comes from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CaseDetailsGeneralCardViewUI : ContentView
    {
        public CaseDetailsGeneralCardViewUI()
        {
            // Builds the XAML-defined children; named elements stay unset until this runs.
            InitializeComponent();
        }
    }
}
