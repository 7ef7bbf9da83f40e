using Xamarin.Forms.Platform.Android;

namespace Kleos.Mobile.Droid.Renderers
{
    /// <summary>
    /// The renderer of a shell item, made by ShellCustomRenderer with itself as the shell context.
    /// </summary>
    public class ShellCustomItemRenderer : ShellItemRenderer
    {
        public ShellCustomItemRenderer(IShellContext shellContext) : base(shellContext)
        {
        }
    }
}
