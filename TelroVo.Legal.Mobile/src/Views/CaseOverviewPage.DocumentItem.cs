/*
 * Builds a data template that renders each document as a DocumentItem and routes its tap and
 * three-dot actions to commands on the page's view model.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Controls;
using TelroVo.Core.Mobile.Abstractions.Views;

using TelroVo.Legal.Mobile.Controls;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Essentials;
using TelroVo.Core.Mobile.Abstractions.Extensions;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class CaseOverviewPage : WKContentPageBase
    {
            #region Constructors


            #endregion

            #region Templates

            private DataTemplate CreateDocumentItemTemplate()
            {
                // The factory runs once per realized item, so each item gets its own DocumentItem
                // and bindings.
                return new DataTemplate(() =>
                {
                    var documentItem = new DocumentItem
                    {
                        AutomationId = "CaseOverviewPage_DocumentItem"
                    };
                    // "." binds the item's own binding context, the document object itself.
                    documentItem.SetBinding(DocumentItem.DocumentProperty, new Binding("."));
                    documentItem.SetValue(DocumentItem.IsVisibleReferenceNameProperty, false);
                    // Using the page as the binding source makes the path resolve against the
                    // page's view model instead of the document.
                    documentItem.SetBinding(DocumentItem.TapItemCommandProperty, new Binding("BindingContext.GoToPreviewCommand", source: this));
                    documentItem.SetBinding(DocumentItem.TreeDotsCommandProperty, new Binding("BindingContext.OpenMenuDocumentCommand", source: this));
                    return documentItem;
                });
            }

            #endregion
    }
}
