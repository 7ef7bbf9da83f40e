/*
 * Extends the base case-details page by registering two templates under resource keys, then
 * handing each key and a named style to ReplaceStyle.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.IT.Views;

[WKView("CaseDetails")]
public partial class CaseDetailsPage : TelroVo.Legal.Mobile.Views.CaseDetailsPage
{
	public CaseDetailsPage()
	{
		// Runs first so both resource keys passed below are already registered.
		InitializeComponent();

		ReplaceStyle(StyleService.For("SubCaseItemStyle"), "ItalianSubCaseItemTemplate");
		ReplaceStyle(StyleService.For("CaseDetailsCourtInfoCardViewStyle"), "ItalianCaseDetailsCourtInfoCardViewItemTemplate");
	}

	/// <summary>
	/// The page's templates, built by its pieces; the sub-case template finds the page as "this".
	/// </summary>
	private void InitializeComponent()
	{
		Xamarin.Forms.Internals.NameScope.GetNameScope(this).RegisterName("this", this);
		Resources.Add("ItalianSubCaseItemTemplate", new DataTemplate(LoadDataTemplate));
		Resources.Add("ItalianCaseDetailsCourtInfoCardViewItemTemplate", new ControlTemplate(new CourtInfoTemplate { parentValues = new object[] { this } }.LoadDataTemplate));
	}
}
