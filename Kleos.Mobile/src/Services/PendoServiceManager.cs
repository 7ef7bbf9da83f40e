/*
 * Static holder for one shared IPendoService instance, settable from anywhere.
 */
namespace Kleos.Mobile.Services
{
    public class PendoServiceManager
    {
        public static IPendoService Instance { get; set; }
    }
}
