using Xamarin.Forms;

namespace Kleos.Mobile.Controls
{
    /// <summary>
    /// The app's colours, styles and templates, merged by App.xaml as an instance so that code looking
    /// keys up in Application.Current.Resources finds them (a dictionary merged by Source is not searched there).
    /// </summary>
    public partial class Styles : ResourceDictionary
    {
        public Styles()
        {
            InitializeComponent();
        }
    }
}
