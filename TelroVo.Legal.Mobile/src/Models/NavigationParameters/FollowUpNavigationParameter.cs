using TelroVo.Legal.Mobile.Models.FollowUps;

namespace TelroVo.Legal.Mobile.Models.NavigationParameters
{
    /// <summary>
    /// The Follow up navigation paramter
    /// </summary>
    public class FollowUpNavigationParameter
    {
        /// <summary>
        /// The id of the <see cref="FollowUp"/> to work on
        /// </summary>
        public long? FollowUpId { get; }

        /// <summary>
        /// The document of <see cref="FollowUp"/> to work on
        /// </summary>
        public Document Document { get; }

        /// <summary>
        /// The case of <see cref="FollowUp"/> to work on
        /// </summary>
        public Case Case { get; }

        /// <summary>
        /// If followUp is on readonly mode or not
        /// </summary>
        public bool OnlyPreview { get; }

        /// <summary>
        /// Builds the parameter from a document; the follow-up id is read from the document, so a
        /// null document throws here.
        /// </summary>
        public FollowUpNavigationParameter(Document document, Case @case, bool onlyPreview = false)
        {
            FollowUpId = document.FollowUpId;
            Document = document;
            Case = @case;
            OnlyPreview = onlyPreview;
        }

        /// <summary>
        /// Builds the parameter from an existing follow-up, taking its document and case; a null
        /// follow-up throws.
        /// </summary>
        public FollowUpNavigationParameter(FollowUp followUp, bool onlyPreview = false)
        {
            FollowUpId = followUp.Id;
            Document = followUp.Document;
            Case = followUp.Case;
            OnlyPreview = onlyPreview;
        }
    }
}
