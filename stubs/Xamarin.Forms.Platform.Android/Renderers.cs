// Stand-in for the renderer base classes of Xamarin.Forms.Platform.Android that a head derives its
// renderers from, and for ExportRenderer, with which a head names the renderer of a kind of view. A
// renderer holds its Forms element and its native control; Headless.RendererType finds the renderer
// an assembly exports for an element's type. The web view's renderer browses as the phone does.
using System;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Webkit;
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

    /// <summary>A renderer, as the device hands a shown element to it.</summary>
    public interface IVisualElementRenderer
    {
        void SetElement(VisualElement element);
    }

    public abstract class ViewRenderer<TView, TNativeView> : global::Android.Views.View, IVisualElementRenderer where TView : View where TNativeView : global::Android.Views.View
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

    /// <summary>
    /// Loads the web view's source as the phone's browser does: each address is announced to the web
    /// view first (Navigating, which the app may cancel), an address of another scheme than http(s) is
    /// left to the app that owns it, redirects are followed with the web views' cookies, and the page
    /// reached is shown (its address and title) and announced (Navigated).
    /// </summary>
    public class WebViewRenderer : ViewRenderer<WebView, global::Android.Webkit.WebView>
    {
        public WebViewRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<WebView> e)
        {
            base.OnElementChanged(e);
            if (e.OldElement != null)
            {
                e.OldElement.PropertyChanged -= OnElementPropertyChanged;
            }
            if (e.NewElement != null)
            {
                if (Control == null)
                {
                    SetNativeControl(new global::Android.Webkit.WebView(Context));
                }
                e.NewElement.PropertyChanged += OnElementPropertyChanged;
                Load(e.NewElement);
            }
        }

        private void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == WebView.SourceProperty.PropertyName)
            {
                Load((WebView)sender);
            }
        }

        private async void Load(WebView element)
        {
            var source = element.Source;
            var url = (source as UrlWebViewSource)?.Url;
            var controller = (IWebViewController)element;
            try
            {
                for (var redirects = 0; url != null && redirects <= 20; redirects++)
                {
                    var navigating = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, source, url);
                    controller.SendNavigating(navigating);
                    if (navigating.Cancel)
                    {
                        Console.WriteLine($"[webview] {url}: cancelled by the app");
                        return;
                    }
                    if (!url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) && !url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                    {
                        Console.WriteLine($"[webview] {url}: left to the app of its scheme");
                        return;
                    }
                    using var client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = CookieManager.Instance.Cookies });
                    using var response = await client.GetAsync(url);
                    if ((int)response.StatusCode >= 300 && (int)response.StatusCode < 400 && response.Headers.Location != null)
                    {
                        url = new Uri(new Uri(url), response.Headers.Location).ToString();
                        continue;
                    }
                    var page = await response.Content.ReadAsStringAsync();
                    Control.Url = url;
                    Control.Title = Regex.Match(page, "<title>(.*?)</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline) is { Success: true } title ? title.Groups[1].Value.Trim() : url;
                    controller.SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, source, url,
                        response.IsSuccessStatusCode ? WebNavigationResult.Success : WebNavigationResult.Failure));
                    return;
                }
            }
            catch (HttpRequestException ex)
            {
                Console.WriteLine($"[webview] {url}: {ex.Message}");
                controller.SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, source, url, WebNavigationResult.Failure));
            }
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
