/*
 * Init-only OpenID Connect client values; LogoutPage reads ClientId, Scope, RedirectUri and
 * CallbackScheme from it through IOptions.
 */
namespace Kleos.Mobile.Settings
{
    public class IdentitySettings
    {
        public string RedirectUri { get; init; }
        public string ClientId { get; init; }
        public string Scope { get; init; }
        public string CallbackScheme { get; init; }
        public string SignoutCallbackScheme { get; init; }
    }
}
