/*
 * Holds an office member selection, either an Identity or an IdentityGroup, plus a selector id.
 */
namespace TelroVo.Legal.Mobile.Models.NavigationParameters
{
    public class OfficeMemberSelectorParameter
    {
        public bool HasMoreList { get; }
        public string IdSelector { get; }
        public Identity SelectedItem { get; }
        public IdentityGroup SelectedGroup { get; }

        /// <summary>
        /// Sets all four values directly, so both selections can be present.
        /// </summary>
        public OfficeMemberSelectorParameter(bool hasMoreList, string idSelector, Identity identity, IdentityGroup identityGroup)
        {
            HasMoreList = hasMoreList;
            IdSelector = idSelector;
            SelectedItem = identity;
            SelectedGroup = identityGroup;
        }

        /// <summary>
        /// Routes by runtime type; null or any other type leaves IdSelector null, and HasMoreList
        /// is always false here.
        /// </summary>
        public OfficeMemberSelectorParameter(string idSelector, object selectedItem)
        {

            if (selectedItem is Identity identity)
            {
                IdSelector = idSelector;
                SelectedItem = identity;
            }

            if (selectedItem is IdentityGroup identityGroup)
            {
                IdSelector = idSelector;
                SelectedGroup = identityGroup;
            }
        }
    }
}
