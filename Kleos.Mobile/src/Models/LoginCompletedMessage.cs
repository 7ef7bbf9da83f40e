/*
 * Payload-free message type: only the type itself carries meaning to receivers.
 */
namespace Kleos.Mobile.Models
{
    public class LoginCompletedMessage
    {
        public LoginCompletedMessage()
        {
        }
    }
}
