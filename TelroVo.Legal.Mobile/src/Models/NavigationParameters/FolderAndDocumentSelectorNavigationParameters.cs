/*
 * Read-only options for picking folders and documents within a case: a back label, a folders-only
 * flag and an optional selector id. Only the second constructor also sets a preselected item.
 */
namespace TelroVo.Legal.Mobile.Models.NavigationParameters
{
    public class FolderAndDocumentSelectorNavigationParameters
    {
        #region Properties

        public bool OnlyFolders { get; }

        public string IdSelector { get; }

        public Case Case { get; }

        public FolderAndDocument SelectedItem { get; }

        public string BackLabel { get; }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// SelectedItem stays null with this constructor, and onlyFolders defaults to false.
        /// </summary>
        public FolderAndDocumentSelectorNavigationParameters(Case @case, string backLabel, bool onlyFolders = false, string idSelector = null)
        {
            Case = @case;
            BackLabel = backLabel;
            OnlyFolders = onlyFolders;
            IdSelector = idSelector;
        }


        /// <summary>
        /// onlyFolders has no default here. The selectedItem argument is what tells this overload
        /// apart from the first one.
        /// </summary>
        public FolderAndDocumentSelectorNavigationParameters(Case @case, string backLabel, bool onlyFolders, FolderAndDocument selectedItem, string idSelector = null)
        {
            Case = @case;
            BackLabel = backLabel;
            OnlyFolders = onlyFolders;
            SelectedItem = selectedItem;
            IdSelector = idSelector;
        }
        #endregion
    }
}
