/*
 * Contract for clearing cookies; each implementation decides which cookie store is emptied.
 */
namespace Kleos.Mobile.Services
{
    public interface ICookieService
    {
        void ClearCookies();
    }
}
