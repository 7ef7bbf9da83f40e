// Stand-in for Xamarin.Essentials' files, pickers, launcher, share and the phone's composers. The
// device has no camera, gallery, dialer or other apps: a pick is answered through Pickers.Answer
// (set by the device console or a test), and what would open another app is shown on the console.
using System;
using System.IO;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Picks go through Pickers.Answer and throw FeatureNotSupportedException when none is set.
    /// Opening, sharing, dialling, texting and maps only print a console line. OpenReadAsync opens
    /// the file path directly.
    /// </summary>
    public class FeatureNotSupportedException : NotSupportedException
    {
        public FeatureNotSupportedException(string message) : base(message)
        {
        }
    }

    public class PermissionException : UnauthorizedAccessException
    {
        public PermissionException(string message) : base(message)
        {
        }
    }

    public abstract class FileBase
    {
        protected FileBase(string fullPath)
        {
            FullPath = fullPath;
            FileName = Path.GetFileName(fullPath);
        }

        public string FullPath { get; }
        public string FileName { get; set; }
        public string ContentType { get; set; }

        public Task<Stream> OpenReadAsync() => Task.FromResult<Stream>(File.OpenRead(FullPath));
    }

    public class FileResult : FileBase
    {
        public FileResult(string fullPath) : base(fullPath)
        {
        }
    }

    public class ReadOnlyFile : FileBase
    {
        public ReadOnlyFile(string fullPath) : base(fullPath)
        {
        }
    }

    public class ShareFile : FileBase
    {
        public ShareFile(string fullPath) : base(fullPath)
        {
        }
    }

    public static class Pickers
    {
        /// <summary>Answers a pick ("camera", "gallery" or "file") with a file's path, or null when cancelled.</summary>
        public static Func<string, Task<string>> Answer { get; set; }

        internal static async Task<FileResult> PickAsync(string source)
        {
            if (Answer == null)
            {
                throw new FeatureNotSupportedException($"No {source} on this device");
            }
            var path = await Answer(source);
            return path == null ? null : new FileResult(path);
        }
    }

    public static class MediaPicker
    {
        public static Task<FileResult> CapturePhotoAsync() => Pickers.PickAsync("camera");

        public static Task<FileResult> PickPhotoAsync() => Pickers.PickAsync("gallery");
    }

    public static class FilePicker
    {
        public static Task<FileResult> PickAsync() => Pickers.PickAsync("file");
    }

    public class OpenFileRequest
    {
        public string Title { get; set; }
        public ReadOnlyFile File { get; set; }
    }

    public class ShareFileRequest
    {
        public string Title { get; set; }
        public ShareFile File { get; set; }
    }

    public static class Launcher
    {
        public static Task<bool> OpenAsync(string uri) => Show($"open {uri}");

        public static Task<bool> OpenAsync(Uri uri) => Show($"open {uri}");

        public static Task<bool> OpenAsync(OpenFileRequest request) => Show($"open file {request.File.FullPath} \"{request.Title}\"");

        /// <summary>
        /// Every launch only writes to the console and reports true, so no caller ever sees a
        /// failure to open.
        /// </summary>
        internal static Task<bool> Show(string what)
        {
            Console.WriteLine($"[launcher] {what}");
            return Task.FromResult(true);
        }
    }

    public static class Share
    {
        public static Task RequestAsync(ShareFileRequest request)
        {
            Console.WriteLine($"[share] {request.File.FullPath} \"{request.Title}\"");
            return Task.CompletedTask;
        }
    }

    public static class PhoneDialer
    {
        public static void Open(string number) => Launcher.Show($"dial {number}");
    }

    public class SmsMessage
    {
        public SmsMessage(string body, string recipient)
        {
            Body = body;
            Recipient = recipient;
        }

        public string Body { get; }
        public string Recipient { get; }
    }

    public static class Sms
    {
        public static Task ComposeAsync(SmsMessage message) => Launcher.Show($"sms {message.Recipient} \"{message.Body}\"");
    }

    public class Placemark
    {
        public string Thoroughfare { get; set; }
    }

    public class MapLaunchOptions
    {
        public string Name { get; set; }
    }

    public static class Map
    {
        public static Task OpenAsync(Placemark placemark, MapLaunchOptions options) => Launcher.Show($"map {placemark?.Thoroughfare} ({options?.Name})");
    }
}
