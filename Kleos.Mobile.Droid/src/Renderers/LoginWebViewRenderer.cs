/*
 * Registers this renderer for every Xamarin.Forms WebView in the app; beyond the base behavior it
 * only keeps the Android context it was built with.
 */
using Android.Content;
using Kleos.Mobile.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(WebView), typeof(LoginWebViewRenderer))]
namespace Kleos.Mobile.Droid.Renderers
{
    public class LoginWebViewRenderer : WebViewRenderer
    {
        private readonly Context _context;

        public LoginWebViewRenderer(Context context) : base(context)
        {
            _context = context;
        }
    }
}
