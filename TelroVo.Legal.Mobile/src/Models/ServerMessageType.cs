/*
 * Server message severity: Error 1, Warning 2, Info 3.
 */
namespace TelroVo.Legal.Mobile.Models
{
    public enum ServerMessageType
    {
        Error = 1,
        Warning = 2,
        Info = 3
    }
}
