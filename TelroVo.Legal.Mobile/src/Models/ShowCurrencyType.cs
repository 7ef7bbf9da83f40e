/*
 * Where the currency is shown: hidden at 0, then right, then left.
 */
namespace TelroVo.Legal.Mobile.Models
{
    public enum ShowCurrencyType
    {
        Hidden = 0,
        Right = 1,
        Left = 2
    }
}
