/*
 * Builds a reusable content view from its compiled XAML, adding no logic beyond
 * InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Controls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ShadowDown : ContentView
	{
		public ShadowDown()
		{
			InitializeComponent();
		}
	}
}
