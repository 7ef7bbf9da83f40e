/*
 * Separate type from Calendar.CourtType despite equal values; convert by cast.
 */
namespace TelroVo.Legal.Mobile.Models
{
    public enum CourtType
        {
            Undefined = 0,
            TGI = 1,
            CA = 2
        }
}
