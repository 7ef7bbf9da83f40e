/*
 * Holds the editable properties of a document: id, title, extension, typology, description, case
 * and folder links, advancement-status and type ids, flags for knowledge base, history, read-only,
 * check-out, case editing and invoice relation, the owner id, and the versioning mode with the
 * current version. WKVersion holds that version as separate major and minor numbers.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Models;

namespace TelroVo.Legal.Mobile.Models.Documents
{
    [WKModel("DocumentPropertiesBase")]
    public class DocumentPropertiesBase : WKModelBase
    {
        public int ID { get; set; }

        public string Title { get; set; }

        public string Extension { get; set; }

        public DocumentTypology Typology { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// CaseId and OwnerId are nullable while FolderId is not, so a missing folder reads as 0
        /// rather than null.
        /// </summary>
        public int? CaseId { get; set; }

        public int FolderId { get; set; }

        public bool? KnowledgeBase { get; set; }

        public int? AdvancementStatusId { get; set; }

        public int? DocumentTypeId { get; set; }

        public bool HistoryEnabled { get; set; }

        public bool? ReadOnly { get; set; }

        public bool CheckedOut { get; set; }

        public bool IsCaseEditingEnabled { get; set; }

        public bool IsInvoiceReleated { get; set; }

        /// <summary>
        /// IdOwner
        /// </summary>
        public int? OwnerId { get; set; }

        public WKVersioningMode VersioningMode { get; set; }
        public WKVersion CurrentVersion { get; set; }
    }

    public class WKVersion : TelroVo.Core.Mobile.Abstractions.Models.WKEntityBase
    {
        public int Minor { get; set; }
        public int Major { get; set; }
    }
}
