/*
 * Read-only pair of a text content and a selected case. The constructor sets both without checks,
 * so either may be null.
 */
namespace TelroVo.Legal.Mobile.Models.NavigationParameters
{
    public class CaseNoteNavigationParameters
    {
        #region Properties

        public string Content { get; }

        public Case SelectedItem { get; }

        #endregion Properties

        #region Constructors

        public CaseNoteNavigationParameters(string content, Case selectedItem)
        {
            Content = content;
            SelectedItem = selectedItem;
        }
        #endregion
    }
}
