/*
 * Bundles a document's properties with full case, owner identity and folder objects, so one
 * payload carries the ids in DocumentPropertiesBase next to those objects.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Models;

namespace TelroVo.Legal.Mobile.Models.Documents
{
    [WKModel("DocumentPropertiesForm")]
    public class DocumentPropertiesForm : WKModelBase
    {
        public DocumentPropertiesBase DocumentProperties { get; set; }

        public Case Case { get; set; }

        public Identity Owner { get; set; }

        public FolderAndDocument Folder { get; set; }
    }
}
