/*
 * A page whose constructor only loads its XAML layout, marked by WKView with the name NewCaseNote
 * and NewCaseNoteViewModel.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Legal.Mobile.ViewModels;
using TelroVo.Legal.Mobile.Controls;
using TelroVo.Legal.Mobile.TemplateSelectors;
using TelroVo.Core.Mobile.Abstractions.Views;

namespace TelroVo.Legal.Mobile.Views
{
	[WKView ("NewCaseNote", typeof(NewCaseNoteViewModel))]
	public partial class NewCaseNotePage: WKContentPageBase
	{
		public NewCaseNotePage ()
		{
			#region Init method (Do not modify)
			// Builds the controls declared in the page's XAML; they exist only after this call.
			this.InitializeComponent();
			#endregion
		}
	}
}
