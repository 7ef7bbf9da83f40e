/*
 * Forces every label this renderer draws on Android to lay out left to right and align to the left
 * edge, whatever the device's layout direction.
 */
using Android.Content;
using Android.Views;
using Kleos.Mobile.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using LabelRenderer = Xamarin.Forms.Platform.Android.LabelRenderer;

namespace Kleos.Mobile.Droid.Renderers
{
    public class LeftToRightLabelRenderer : LabelRenderer
    {
        public LeftToRightLabelRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            // Must run first, because the base call creates the native view that Control refers
            // to.
            base.OnElementChanged(e);

            Control.TextDirection = TextDirection.Ltr;
            Control.Gravity = GravityFlags.Left;
        }
    }
}
