/*
 * Loads this content view's compiled XAML layout; its constructor adds no behavior of its own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Controls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ShadowUp : ContentView
	{
		public ShadowUp()
		{
			InitializeComponent();
		}
	}
}
