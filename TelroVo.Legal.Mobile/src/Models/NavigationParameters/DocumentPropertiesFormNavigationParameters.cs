/*
 * Carries one document id set by the constructor. Its public setter lets callers change the id
 * afterwards.
 */
namespace TelroVo.Legal.Mobile.Models.NavigationParameters
{
    public class DocumentPropertiesFormNavigationParameters
    {
        public long docId { get; set; }

        #region Constructors

        public DocumentPropertiesFormNavigationParameters(long docId)
        {
            this.docId = docId;
        }
        #endregion
    }
}
