/*
 * Read-only options for choosing a case: an only-active flag, a selector id and a preselected
 * case.
 */
namespace TelroVo.Legal.Mobile.Models.NavigationParameters
{
    public class CaseSelectorNavigationParameters
    {
        #region Properties

        public bool OnlyActive { get; }

        public string IdSelector { get; }

        public Case SelectedItem { get; }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// A null onlyActive becomes false. selectedItem is kept only when it is a Case; any other
        /// object leaves SelectedItem null.
        /// </summary>
        public CaseSelectorNavigationParameters(bool? onlyActive = default, string idSelector = null, object selectedItem = null)
        {
            OnlyActive = onlyActive.GetValueOrDefault();
            IdSelector = idSelector;
            if(selectedItem is Case model)
            {
                SelectedItem = model;
            }
        }


        /// <summary>
        /// IdSelector and SelectedItem are set only when selectedItem is a Case. For any other
        /// value, or null, both stay null and OnlyActive is false.
        /// </summary>
        public CaseSelectorNavigationParameters(string idSelector, object selectedItem)
        {
            if (selectedItem is Case model)
            {
                IdSelector = idSelector;
                SelectedItem = model;
            }
        }
        #endregion
    }
}
