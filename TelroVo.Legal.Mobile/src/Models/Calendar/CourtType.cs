/*
 * Court kinds; Undefined is 0, so an unset field holds Undefined.
 */
namespace TelroVo.Legal.Mobile.Models.Calendar
{
    public enum CourtType
    {
        Undefined = 0,
        TGI = 1,
        CA = 2
    }
}
