/*
 * Identity kind: Neutral is 0 and the default, Legal is 1.
 */
namespace TelroVo.Legal.Mobile.Models
{
    public enum IdentityType
    {
        Neutral,
        Legal
    }
}
