/*
 * Carries a chosen FolderAndDocument and selector id.
 */
namespace TelroVo.Legal.Mobile.Models.NavigationParameters
{
    public class PathSelectorNavigationParameters
    {
        public string IdSelector { get; }
        public FolderAndDocument SelectedItem { get; }

        /// <summary>
        /// Only a FolderAndDocument is kept; any other object or null leaves both properties null,
        /// even a given idSelector.
        /// </summary>
        public PathSelectorNavigationParameters(object selectedItem, string idSelector = null)
        {
            if (selectedItem is FolderAndDocument folderAndDocument)
            {
                IdSelector = idSelector;
                SelectedItem = folderAndDocument;
            }
        }
    }
}
