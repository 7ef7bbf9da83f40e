// Stand-in for Android.Content, Android.Net, Android.OS, Android.Database and Android.Provider of
// Mono.Android: contexts, intents and the content the app reads. No activity is really started: a
// start is shown on the console and queued for the device, which plays the phone. The app's assets are
// the files of the folder the device gives its Application; the phone's content providers are the
// files of this machine.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Database;
using Android.OS;
using Uri = Android.Net.Uri;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string NotificationService = "notification";

        private static readonly ContentResolver contentResolver = new ContentResolver();
        private static readonly NotificationManager notificationManager = new NotificationManager();

        /// <summary>The intents of the activities started, oldest first: the device takes them from here and starts them.</summary>
        public static ConcurrentQueue<Intent> StartedActivities { get; } = new ConcurrentQueue<Intent>();

        /// <summary>The application's assets, whichever context asks.</summary>
        public virtual AssetManager Assets => Application.Context.Assets;

        public ContentResolver ContentResolver => contentResolver;

        public Java.Lang.Object GetSystemService(string name) => name == NotificationService ? notificationManager : null;

        public void StartActivity(Intent intent)
        {
            Console.WriteLine($"[activity] start {intent}");
            StartedActivities.Enqueue(intent);
        }

        public void StartActivity(Type type) => StartActivity(new Intent(this, type));
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionSend = "android.intent.action.SEND";
        public const string CategoryDefault = "android.intent.category.DEFAULT";

        private ActivityFlags flags;

        public Intent(string action) => Action = action;

        public Intent(Context packageContext, Type type) : this(packageContext, Java.Lang.Class.FromType(type))
        {
        }

        public Intent(Context packageContext, Java.Lang.Class cls) => Component = cls == null ? null : new ComponentName(packageContext, cls);

        public string Action { get; }

        public string Type { get; private set; }

        public Uri Data { get; private set; }

        public ClipData ClipData { get; set; }

        public ComponentName Component { get; }

        public Bundle Extras { get; } = new Bundle();

        public Intent AddFlags(ActivityFlags flags)
        {
            this.flags |= flags;
            return this;
        }

        public Intent SetData(Uri data)
        {
            Data = data;
            return this;
        }

        public Intent SetType(string type)
        {
            Type = type;
            return this;
        }

        public Intent PutExtra(string name, IParcelable value)
        {
            Extras.PutParcelable(name, value);
            return this;
        }

        public Intent PutExtra(string name, IParcelable[] value)
        {
            Extras.PutParcelableArray(name, value);
            return this;
        }

        public override string ToString()
        {
            var parts = new[]
            {
                Action == null ? null : "act=" + Action,
                Type == null ? null : "typ=" + Type,
                flags == 0 ? null : $"flg=0x{(int)flags:x}",
                Component == null ? null : "cmp=" + Component.ClassName,
                Data == null ? null : "dat=" + Data,
                ClipData == null ? null : "clip=" + ClipData,
                Extras.IsEmpty ? null : "extras=" + Extras,
            };
            return "Intent { " + string.Join(" ", parts.Where(part => part != null)) + " }";
        }
    }

    public sealed class ComponentName : Java.Lang.Object
    {
        public ComponentName(Context context, Java.Lang.Class cls) => ClassName = cls.Name;

        /// <summary>The full name of the activity's .NET type.</summary>
        public string ClassName { get; }
    }

    public class ClipData : Java.Lang.Object
    {
        private readonly List<Item> items = new List<Item>();

        private ClipData(Item item) => items.Add(item);

        public int ItemCount => items.Count;

        public static ClipData NewRawUri(string label, Uri uri) => new ClipData(new Item(uri));

        public Item GetItemAt(int index) => items[index];

        public override string ToString() => string.Join(",", items.Select(item => item.Uri));

        public class Item : Java.Lang.Object
        {
            public Item(Uri uri) => Uri = uri;

            public Uri Uri { get; }
        }
    }

    /// <summary>Reads a URI's content from the file at its path (the stand-in phone's only provider).</summary>
    public class ContentResolver : Java.Lang.Object
    {
        internal ContentResolver()
        {
        }

        /// <summary>One row: the file's display name.</summary>
        public ICursor Query(Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
            => new Row(new[] { "_display_name" }, new[] { System.IO.Path.GetFileName(uri.Path) });

        public Stream OpenInputStream(Uri uri) => File.OpenRead(uri.Path ?? throw new FileNotFoundException("No content at " + uri));

        private sealed class Row : Java.Lang.Object, ICursor
        {
            private readonly string[] columns;
            private readonly string[] values;
            private bool onRow;

            public Row(string[] columns, string[] values)
            {
                this.columns = columns;
                this.values = values;
            }

            public int GetColumnIndex(string columnName) => Array.IndexOf(columns, columnName);

            public bool MoveToFirst() => onRow = true;

            public string GetString(int columnIndex) => onRow ? values[columnIndex] : throw new InvalidOperationException("The cursor is before its first row");
        }
    }

    [Flags]
    public enum ActivityFlags
    {
        ClearTop = 0x4000000,
        NewTask = 0x10000000,
        SingleTop = 0x20000000,
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Unspecified = -1,
        Portrait = 1,
    }

    public enum LaunchMode
    {
        Multiple = 0,
        SingleTop = 1,
        SingleTask = 2,
    }

    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenSize = 0x400,
    }
}

namespace Android.Content.Res
{
    /// <summary>The app's assets: the files of one folder.</summary>
    public sealed class AssetManager : Java.Lang.Object
    {
        private readonly string folder;

        internal AssetManager(string folder) => this.folder = folder;

        public Stream Open(string fileName) => File.OpenRead(Path.Combine(folder, fileName));
    }
}

namespace Android.Database
{
    public interface ICursor : Android.Runtime.IJavaObject
    {
        int GetColumnIndex(string columnName);

        bool MoveToFirst();

        string GetString(int columnIndex);
    }
}

namespace Android.Net
{
    /// <summary>A URI as scheme, scheme-specific part and fragment, e.g. file:///data/a.pdf or package:com.example.</summary>
    public sealed class Uri : Java.Lang.Object, IParcelable
    {
        private readonly string scheme;
        private readonly string schemeSpecificPart;
        private readonly string fragment;

        private Uri(string scheme, string schemeSpecificPart, string fragment)
        {
            this.scheme = scheme;
            this.schemeSpecificPart = schemeSpecificPart;
            this.fragment = fragment;
        }

        /// <summary>The path of a hierarchical URI (the part after the authority), null for an opaque one.</summary>
        public string Path => !schemeSpecificPart.StartsWith("//") ? null
            : schemeSpecificPart.IndexOf('/', 2) is var slash && slash < 0 ? "" : schemeSpecificPart.Substring(slash);

        public static Uri FromFile(Java.IO.File file) => new Uri("file", "//" + file.AbsolutePath, null);

        public static Uri FromParts(string scheme, string ssp, string fragment) => new Uri(scheme, ssp, fragment);

        public override string ToString() => scheme + ":" + schemeSpecificPart + (fragment == null ? "" : "#" + fragment);
    }
}

namespace Android.OS
{
    /// <summary>Values by key, as an intent's extras or an activity's saved state.</summary>
    public class Bundle : Java.Lang.Object
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public bool IsEmpty => values.Count == 0;

        public void PutParcelable(string key, IParcelable value) => values[key] = value;

        public void PutParcelableArray(string key, IParcelable[] value) => values[key] = value;

        public override string ToString()
            => "Bundle[{" + string.Join(", ", values.Select(pair => pair.Key + "=" + (pair.Value is IParcelable[] array ? "[" + string.Join(", ", array.AsEnumerable()) + "]" : pair.Value))) + "}]";
    }

    public interface IParcelable : Android.Runtime.IJavaObject
    {
    }

    public sealed class Parcel : Java.Lang.Object
    {
    }

    [Flags]
    public enum ParcelableWriteFlags
    {
        None = 0,
    }

    public enum BuildVersionCodes
    {
        R = 30,
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>The stand-in phone runs Android 11.</summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.R;
        }
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public static class Secure
        {
            public const string AndroidId = "android_id";

            /// <summary>The Android id is this machine's own: 16 hex digits drawn from its name.</summary>
            public static string GetString(Android.Content.ContentResolver resolver, string name)
                => name == AndroidId ? Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(Environment.MachineName)), 0, 8).ToLowerInvariant() : null;
        }
    }

    /// <summary>Only imported (using static) by the platform service; none of its members are used.</summary>
    public static class Telephony
    {
    }
}
