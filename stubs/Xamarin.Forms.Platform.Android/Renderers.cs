// Stand-in for the renderer base classes of Xamarin.Forms.Platform.Android that a head derives its
// renderers from, and for ExportRenderer, with which a head names the renderer of a kind of view. A
// renderer holds its Forms element and its native control; Headless.RendererType finds the renderer
// an assembly exports for an element's type.
using System;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Widget;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type elementType, Type rendererType) : base(elementType, rendererType)
        {
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }

        public TElement NewElement { get; }
    }

    public abstract class ViewRenderer<TView, TNativeView> : global::Android.Views.View where TView : View where TNativeView : global::Android.Views.View
    {
        protected ViewRenderer(Context context) : base(context)
        {
        }

        public TView Element { get; private set; }

        public TNativeView Control { get; private set; }

        /// <summary>Gives the renderer its element (what Forms does when the element is shown).</summary>
        public void SetElement(VisualElement element)
        {
            var oldElement = Element;
            Element = (TView)element;
            OnElementChanged(new ElementChangedEventArgs<TView>(oldElement, Element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TView> e)
        {
        }

        protected void SetNativeControl(TNativeView control) => Control = control;
    }

    public class LabelRenderer : ViewRenderer<Label, TextView>
    {
        public LabelRenderer(Context context) : base(context)
        {
        }

        /// <summary>Makes the text view when the first label is set.</summary>
        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);
            if (Control == null && e.NewElement != null)
            {
                SetNativeControl(new TextView(Context));
            }
        }
    }

    public class WebViewRenderer : ViewRenderer<WebView, global::Android.Webkit.WebView>
    {
        public WebViewRenderer(Context context) : base(context)
        {
        }
    }

    public interface IShellBottomNavViewAppearanceTracker
    {
    }

    public interface IShellItemRenderer
    {
    }

    public interface IShellContext
    {
    }

    public class ShellItemRenderer : IShellItemRenderer
    {
        public ShellItemRenderer(IShellContext shellContext)
        {
        }
    }

    /// <summary>
    /// The shell's renderer. The headless device shows the shell's current page itself
    /// (Headless.Children), so it asks for no item renderer or bottom bar tracker: the base gives none.
    /// </summary>
    public class ShellRenderer : IShellContext
    {
        public ShellRenderer(Context context)
        {
        }

        protected virtual IShellBottomNavViewAppearanceTracker CreateBottomNavViewAppearanceTracker(ShellItem shellItem) => null;

        protected virtual IShellItemRenderer CreateShellItemRenderer(ShellItem shellItem) => null;
    }

    public static partial class Headless
    {
        /// <summary>The renderer type the assembly exports for the element type or its nearest base type, or null.</summary>
        public static Type RendererType(Type elementType, Assembly assembly)
        {
            var exports = assembly.GetCustomAttributesData().Where(export => export.AttributeType == typeof(ExportRendererAttribute)).ToList();
            for (var type = elementType; type != null; type = type.BaseType)
            {
                var export = exports.FirstOrDefault(candidate => (Type)candidate.ConstructorArguments[0].Value == type);
                if (export != null)
                {
                    return (Type)export.ConstructorArguments[1].Value;
                }
            }
            return null;
        }
    }
}
