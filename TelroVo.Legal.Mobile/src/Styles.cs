/*
 * Style keys held as constants whose value equals their own name through nameof. The regions only
 * group the source and change nothing at run time, so IdentityItemStyle, which sits outside them,
 * behaves like the rest. Because each value is its identifier, renaming a constant changes the key
 * it supplies.
 */
namespace TelroVo.Legal.Mobile
{
    /// <summary>
    /// style names
    /// </summary>
    public static class Styles
    {
        #region General - Item Styles

        public const string CaseItemStyle = nameof(CaseItemStyle);
        public const string CaseSelectorItemStyle = nameof(CaseSelectorItemStyle);

        public const string HearingItemStyle = nameof(HearingItemStyle);

        public const string HearingCardItemStyle = nameof(HearingCardItemStyle);

        #endregion

        #region General - CardView Styles

        public const string CaseDetailsGeneralCardViewStyle = nameof(CaseDetailsGeneralCardViewStyle);
        public const string CaseDetailsCourtInfoCardViewStyle = nameof(CaseDetailsCourtInfoCardViewStyle);

        public const string SubCaseItemStyle = nameof(SubCaseItemStyle);
        public const string ClientContactItemStyle = nameof(ClientContactItemStyle);

        /// <summary>
        /// Matches the name of the BaseSearchCardViewUI control only in part; the key string is
        /// exactly "BaseSearchCardViewStyle".
        /// </summary>
        public const string BaseSearchCardViewStyle = nameof(BaseSearchCardViewStyle);

        #endregion

        public const string IdentityItemStyle = nameof(IdentityItemStyle);
    }
}
