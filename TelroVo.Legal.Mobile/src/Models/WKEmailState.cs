/*
 * Email states: Draft 0, Sent 1, Undelivered 2, Incoming 3.
 */
namespace TelroVo.Legal.Mobile.Models
{
    public enum WKEmailState
    {
       Draft = 0,
       Sent = 1,
       Undelivered = 2,
       Incoming = 3
    }
}
