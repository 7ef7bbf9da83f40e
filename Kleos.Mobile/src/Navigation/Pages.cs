namespace Kleos.Mobile.Navigation
{
    /// <summary>
    /// A list of route strings for tapping into application pages.
    /// </summary>
    /// <see cref="Xamarin.Forms.Shell"/>
    public static class Pages
    {
        /// <summary>
        /// A route to application's login page.
        /// </summary>
        public const string LoginPage = "login";

        /// <summary>
        /// A route to application's logout page.
        /// </summary>
        public const string LogoutPage = "logout";

        /// <summary>
        /// A route to application's home page.
        /// </summary>
        public const string HomePage = "main";
    }
}
