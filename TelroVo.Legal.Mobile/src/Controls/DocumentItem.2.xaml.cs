/*
 * Reusable content view whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DocumentItem : ContentView
    {
        public DocumentItem()
        {
            // Creates the XAML-defined child elements; named controls are null before this runs.
            InitializeComponent();
        }
    }
}
