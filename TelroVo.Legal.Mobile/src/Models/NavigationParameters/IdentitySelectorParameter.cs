/*
 * Read-only carrier of a selected Identity and an edit flag.
 */
namespace TelroVo.Legal.Mobile.Models.NavigationParameters
{
    public class IdentitySelectorParameter
    {
        public bool IsEditable { get; }
        public Identity SelectedIdentity { get; }

        /// <summary>
        /// Editing is allowed unless the caller passes false.
        /// </summary>
        public IdentitySelectorParameter(Identity selectedIdentity, bool isEditable = true)
        {
            IsEditable = isEditable;
            SelectedIdentity = selectedIdentity;
        }
    }
}
