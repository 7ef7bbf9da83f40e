/*
 * Backs a XAML-declared ContentView, and its constructor only loads the content defined in that
 * markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Controls
{
    public partial class SkeletonItem : ContentView
    {
        public SkeletonItem()
        {
            InitializeComponent();
        }
    }
}
