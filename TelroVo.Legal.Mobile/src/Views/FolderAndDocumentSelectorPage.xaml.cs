/*
 * Folder and document picker page registered for FolderAndDocumentSelectorViewModel, whose
 * constructor wires a template selector, a list style, and empty and footer templates onto the
 * list.
 */
using Microsoft.Extensions.DependencyInjection;
using Syncfusion.ListView.XForms;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.ViewModels;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.TemplateSelectors;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;


namespace TelroVo.Legal.Mobile.Views
{
    [WKView("FolderAndDocumentSelector", typeof(FolderAndDocumentSelectorViewModel))]
    public partial class FolderAndDocumentSelectorPage : WKContentPageBase
    {
		public FolderAndDocumentSelectorPage()
		{
			// Must run first, since it creates FoldersAndDocumentsList used below.
			InitializeComponent();
			// The rows are built in code: folders by CreateFolderAndDocumentItem, documents by CreateDocumentItemTemplate.
			Resources.Add("FolderAndDocumentItemTemplate", new FolderAndDocumentTemplateSelector
			{
				PathItemTemplate = new DataTemplate(CreateFolderAndDocumentItem),
				DocumentItemTemplate = CreateDocumentItemTemplate()
			});
			// Refers to the selector added to Resources just above, by the same key.
			ReplaceStyle((typeof(SfListView), "FolderAndDocumentItemStyle"), "FolderAndDocumentItemTemplate");
			// With no items, the list shows this template instead of rows.
			FoldersAndDocumentsList.EmptyViewTemplate = SearchAnywhereItemTemplate;
			FoldersAndDocumentsList.FooterTemplate = SpacerTemplate;
		}
	}
}
