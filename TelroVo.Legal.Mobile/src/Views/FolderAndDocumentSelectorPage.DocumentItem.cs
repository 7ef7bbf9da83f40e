/*
 * Builds the collection-view template that draws each document in the selector as a DocumentItem,
 * bound to that document, with its tap and three-dots actions sent to commands on the page's view
 * model.
 */
using DevExpress.XamarinForms.CollectionView;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Controls;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.Controls;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;
using TelroVo.Core.Mobile.Abstractions.Resources;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class FolderAndDocumentSelectorPage : WKContentPageBase
    {
        private DataTemplate CreateDocumentItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var documentItem = new DocumentItem();
                documentItem.SetValue(Xamarin.Forms.Layout.PaddingProperty, new Thickness(-16d, 0d, -16d, 0d));
                // The "." path binds the row's own binding context, the document, to
                // DocumentProperty.
                documentItem.SetBinding(DocumentItem.DocumentProperty, new Binding("."));
                documentItem.SetValue(DocumentItem.IsVisibleReferenceNameProperty, false);
                // The source is the page, so the command path resolves against the page's
                // BindingContext rather than the row's document.
                documentItem.SetBinding(DocumentItem.TapItemCommandProperty, new Binding("BindingContext.GoToPreviewCommand", source: this));
                documentItem.SetBinding(DocumentItem.TreeDotsCommandProperty, new Binding("BindingContext.OpenMenuDocumentCommand", source: this));
                return documentItem;
            });
        }
    }
}
