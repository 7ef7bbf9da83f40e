/*
 * Code-behind whose constructor only loads this content view's layout declared in XAML.
 */
using DevExpress.XamarinForms.Editors;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Controls
{
    public partial class NumericInput : ContentView
    {
        public NumericInput()
        {
            InitializeComponent();
        }
    }
}
