/*
 * Code-behind for a compiled XAML search card; the constructor only loads its layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Controls.Search
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BaseSearchCardViewUI
    {
        public BaseSearchCardViewUI ()
        {
            InitializeComponent();
        }
    }
}
