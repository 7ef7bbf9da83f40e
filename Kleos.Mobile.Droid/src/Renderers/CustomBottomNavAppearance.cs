using Xamarin.Forms.Platform.Android;

namespace Kleos.Mobile.Droid.Renderers
{
    /// <summary>
    /// The bottom bar's look for each shell item, as ShellCustomRenderer asks for it.
    /// </summary>
    public class CustomBottomNavAppearance : IShellBottomNavViewAppearanceTracker
    {
    }
}
