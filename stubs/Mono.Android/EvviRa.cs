// Stand-in for the PDF viewer SDK's Java classes that the EvviRa binding (012) wraps and that no file
// of 012 or 003 defines: the global entry point, the viewer activity's configuration and intent
// builder, bookmarks, and the enums and values that PdfConfiguration names. No viewer runs here: the
// configuration holds the settings made, and the intent names the activity, the documents and the
// configuration for the device to show.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;
using EvviRa.Configuration.Activity;
using EvviRa.Configuration.Page;
using Uri = Android.Net.Uri;

namespace EvviRa
{
    public static class EvviRaGlobal
    {
        /// <summary>Whether the viewer can read the document: the context's content resolver opens it.</summary>
        public static bool IsOpenableUri(Context context, Uri uri)
        {
            try
            {
                using (context.ContentResolver.OpenInputStream(uri))
                {
                    return true;
                }
            }
            catch (System.Exception e) when (e is IOException || e is System.UnauthorizedAccessException)
            {
                return false;
            }
        }
    }
}

namespace EvviRa.Configuration.Activity
{
    /// <summary>The viewer activity's settings, in the order they were made.</summary>
    public sealed class PdfActivityConfiguration : Java.Lang.Object, IParcelable
    {
        private readonly string settings;

        private PdfActivityConfiguration(string settings) => this.settings = settings;

        public override string ToString() => "{" + settings + "}";

        public sealed class Builder : Java.Lang.Object
        {
            private readonly Dictionary<string, object> settings = new Dictionary<string, object>();

            public Builder(Context context)
            {
            }

            public Builder ScrollDirection(PageScrollDirection direction) => Set("scrollDirection", direction);

            public Builder FitMode(PageFitMode mode) => Set("fitMode", mode);

            public Builder Title(string title) => Set("title", title);

            public Builder DisableAnnotationEditing() => Set("annotationEditing", false);

            public Builder DisableBookmarkEditing() => Set("bookmarkEditing", false);

            public Builder DisableDocumentInfoView() => Set("documentInfoView", false);

            public Builder ShowPageNumberOverlay() => Set("pageNumberOverlay", true);

            public Builder ShowThumbnailGrid() => Set("thumbnailGrid", true);

            public PdfActivityConfiguration Build() => new PdfActivityConfiguration(string.Join(", ", settings.Select(setting => setting.Key + "=" + setting.Value)));

            private Builder Set(string name, object value)
            {
                settings[name] = value;
                return this;
            }
        }
    }
}

namespace EvviRa.UI
{
    /// <summary>The viewer activity: the phone stand-in shows the documents and configuration its intent gives it.</summary>
    public class PdfActivity : AndroidX.AppCompat.App.AppCompatActivity
    {
        protected internal override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            System.Console.WriteLine($"[pdf viewer] {Intent?.Extras}");
        }
    }

    /// <summary>The intent that starts the viewer activity on documents.</summary>
    public sealed class PdfActivityIntentBuilder : Java.Lang.Object
    {
        private readonly Context context;
        private readonly Uri[] uris;
        private PdfActivityConfiguration configuration;
        private Java.Lang.Class activityClass;

        private PdfActivityIntentBuilder(Context context, Uri[] uris)
        {
            this.context = context;
            this.uris = uris;
        }

        public static PdfActivityIntentBuilder FromUri(Context context, Uri[] uris) => new PdfActivityIntentBuilder(context, uris);

        public PdfActivityIntentBuilder Configuration(PdfActivityConfiguration configuration)
        {
            this.configuration = configuration;
            return this;
        }

        public PdfActivityIntentBuilder ActivityClass(Java.Lang.Class activityClass)
        {
            this.activityClass = activityClass;
            return this;
        }

        public Intent Build() => new Intent(context, activityClass).PutExtra("uris", uris).PutExtra("configuration", configuration);
    }
}

namespace EvviRa.UI.SpecialMode.Controller
{
    public sealed class AnnotationTool : Java.Lang.Enum
    {
    }
}

namespace EvviRa.Annotations
{
    public sealed class AnnotationType : Java.Lang.Enum
    {
    }
}

namespace EvviRa.Bookmarks
{
    public class Bookmark : Java.Lang.Object
    {
    }

    public interface IBookmarkProvider : IJavaObject
    {
        IList<Bookmark> Bookmarks { get; }

        ReactiveX.Observable BookmarksAsync { get; }

        bool HasUnsavedChanges { get; }

        bool AddBookmark(Bookmark p0);

        ReactiveX.Completable AddBookmarkAsync(Bookmark p0);

        void AddBookmarkListener(IBookmarkProviderBookmarkListener p0);

        bool RemoveBookmark(Bookmark p0);

        ReactiveX.Completable RemoveBookmarkAsync(Bookmark p0);

        void RemoveBookmarkListener(IBookmarkProviderBookmarkListener p0);
    }

    public interface IBookmarkProviderBookmarkListener : IJavaObject
    {
        void OnBookmarksChanged(IList<Bookmark> p0);
    }
}

namespace EvviRa.Configuration.Annotations
{
    public sealed class AnnotationReplyFeatures : Java.Lang.Enum
    {
    }
}

namespace EvviRa.Configuration.Forms
{
    public sealed class SignaturePickerOrientation : Java.Lang.Enum
    {
    }
}

namespace EvviRa.Configuration.Page
{
    public sealed class PageFitMode : Java.Lang.Enum
    {
        private PageFitMode(string name) : base(name)
        {
        }

        public static PageFitMode FitToWidth { get; } = new PageFitMode("FIT_TO_WIDTH");
    }

    public sealed class PageLayoutMode : Java.Lang.Enum
    {
    }

    public sealed class PageScrollDirection : Java.Lang.Enum
    {
        private PageScrollDirection(string name) : base(name)
        {
        }

        public static PageScrollDirection Vertical { get; } = new PageScrollDirection("VERTICAL");
    }

    public sealed class PageScrollMode : Java.Lang.Enum
    {
    }
}

namespace EvviRa.Configuration.Signatures
{
    public interface ISignatureColorOptions : IJavaObject
    {
    }

    public sealed class SignatureCertificateSelectionMode : Java.Lang.Enum
    {
    }

    public sealed class SignatureCreationMode : Java.Lang.Enum
    {
    }

    public sealed class SignatureSavingStrategy : Java.Lang.Enum
    {
    }
}

namespace EvviRa.Configuration.Theming
{
    public sealed class ThemeMode : Java.Lang.Enum
    {
    }
}

namespace EvviRa.Signatures
{
    public class SignatureAppearance : Java.Lang.Object
    {
    }
}

namespace EvviRa.Utils
{
    public class Size : Java.Lang.Object
    {
    }
}
