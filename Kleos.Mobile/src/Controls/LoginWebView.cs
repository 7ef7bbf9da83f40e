using Xamarin.Forms;

namespace Kleos.Mobile.Controls
{
    /// <summary>
    /// Represents a view that can display web content, such as HTML.
    /// </summary>
    public class LoginWebView : WebView
    {
    }
}
