/*
 * Removes every cookie held by the Android WebView cookie manager, so web sessions stored there
 * end.
 */
using Android.Webkit;
using Kleos.Mobile.Services;

namespace Kleos.Mobile.Droid.Services
{
    public class CookieService : ICookieService
    {
        public void ClearCookies()
        {
            CookieManager cookieManager = CookieManager.Instance;
            cookieManager.RemoveAllCookie();
        }
    }
}
