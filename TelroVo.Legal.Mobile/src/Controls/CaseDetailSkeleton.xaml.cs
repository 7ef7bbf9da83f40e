/*
 * A Xamarin.Forms content view whose layout comes entirely from its paired XAML.
 */
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Controls
{
    public partial class CaseDetailSkeleton : ContentView
    {
        public CaseDetailSkeleton()
        {
            // Builds the XAML-declared children; nothing exists inside the view before this runs.
            InitializeComponent();
        }        
    }
}
