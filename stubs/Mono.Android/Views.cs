// Stand-in for Android.Views, Android.Widget, Android.Webkit, Android.Graphics and Android.Util of
// Mono.Android, and the Material components the head imports. Views hold their settings (nothing is
// drawn); bitmaps are decoded, rotated and encoded with Skia, as on Android; log lines go to the console.
using System.IO;
using Android.Content;
using SkiaSharp;

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        public View(Context context) => Context = context;

        public Context Context { get; }
    }

    public enum TextDirection
    {
        Ltr = 3,
    }

    [System.Flags]
    public enum GravityFlags
    {
        Left = 3,
    }
}

namespace Android.Widget
{
    public class TextView : Android.Views.View
    {
        public TextView(Context context) : base(context)
        {
        }

        public Android.Views.TextDirection TextDirection { get; set; }

        public Android.Views.GravityFlags Gravity { get; set; }
    }
}

namespace Android.Webkit
{
    public class WebView : Android.Views.View
    {
        public WebView(Context context) : base(context)
        {
        }

        /// <summary>The address of the page shown.</summary>
        public string Url { get; set; }

        /// <summary>The title of the page shown.</summary>
        public string Title { get; set; }
    }

    public sealed class CookieManager : Java.Lang.Object
    {
        private CookieManager()
        {
        }

        public static CookieManager Instance { get; } = new CookieManager();

        /// <summary>The cookies the web views keep, for every site.</summary>
        public System.Net.CookieContainer Cookies { get; private set; } = new System.Net.CookieContainer();

        public void RemoveAllCookie()
        {
            Cookies = new System.Net.CookieContainer();
            System.Console.WriteLine("[webview] all cookies removed");
        }
    }
}

namespace Android.Graphics
{
    public sealed class Bitmap : Java.Lang.Object
    {
        private readonly SKBitmap bitmap;

        internal Bitmap(SKBitmap bitmap) => this.bitmap = bitmap;

        public int Width => bitmap.Width;

        public int Height => bitmap.Height;

        /// <summary>The given part of the source drawn through the matrix, on a bitmap just large enough to hold it.</summary>
        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height, Matrix m, bool filter)
        {
            var bounds = m.Value.MapRect(SKRect.Create(width, height));
            var result = new SKBitmap((int)System.Math.Round(bounds.Width), (int)System.Math.Round(bounds.Height));
            using (var canvas = new SKCanvas(result))
            {
                canvas.Translate(-bounds.Left, -bounds.Top);
                canvas.Concat(m.Value);
                canvas.DrawBitmap(source.bitmap, SKRect.Create(x, y, width, height), SKRect.Create(width, height));
            }

            return new Bitmap(result);
        }

        public bool Compress(CompressFormat format, int quality, Stream stream) => bitmap.Encode(stream, format.Format, quality);

        public sealed class CompressFormat : Java.Lang.Enum
        {
            private CompressFormat(string name, SKEncodedImageFormat format) : base(name) => Format = format;

            public static CompressFormat Jpeg { get; } = new CompressFormat("JPEG", SKEncodedImageFormat.Jpeg);

            internal SKEncodedImageFormat Format { get; }
        }
    }

    public sealed class Matrix : Java.Lang.Object
    {
        internal SKMatrix Value { get; private set; } = SKMatrix.Identity;

        public bool PostRotate(float degrees)
        {
            Value = Value.PostConcat(SKMatrix.CreateRotationDegrees(degrees));
            return true;
        }
    }

    public static class BitmapFactory
    {
        /// <summary>The decoded image, or null when the bytes are not one.</summary>
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            var bitmap = SKBitmap.Decode(new MemoryStream(data, offset, length));
            return bitmap == null ? null : new Bitmap(bitmap);
        }
    }
}

namespace Android.Util
{
    public static class Log
    {
        public static void Debug(string tag, string msg) => System.Console.WriteLine($"[log] D/{tag}: {msg}");
    }
}

namespace Google.Android.Material.BottomNavigation
{
    /// <summary>Named by the head's shell renderer imports.</summary>
    public class BottomNavigationView : global::Android.Views.View
    {
        public BottomNavigationView(Context context) : base(context)
        {
        }
    }
}

namespace Google.Android.Material.Tabs
{
    /// <summary>Named by the head's shell renderer imports.</summary>
    public class TabLayout : global::Android.Views.View
    {
        public TabLayout(Context context) : base(context)
        {
        }
    }
}
