/*
 * Code-behind for a ContentView whose layout is defined in XAML.
 */
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Controls
{
    public partial class IdentityOverviewSkeleton : ContentView
    {
        public IdentityOverviewSkeleton()
        {
            // Builds the controls declared in the XAML markup.
            InitializeComponent();
        }
    }
}
