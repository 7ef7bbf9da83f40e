/*
 * Supplies Android-specific behavior to shared code: identity settings read from the bundled
 * appsettings.json asset, a read-only PDF viewer, the app's system settings screen, device and
 * notification queries, and image helpers. The settings values are read lazily on first access and
 * cached in private fields, so later reads skip the asset. IsDocumentOpen is shared state that
 * OpenPdfAsync sets before launching the viewer activity.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Net;
using Android.Provider;
using AndroidX.Core.App;
using Java.IO;
using EvviRa;
using EvviRa.Configuration.Activity;
using EvviRa.Configuration.Page;
using EvviRa.UI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Text.Json;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using Xamarin.Essentials;
using Platform = Xamarin.Essentials.Platform;
using static Android.Provider.Telephony;

namespace Kleos.Mobile.Droid.Services
{
    public class PlatformService : IPlatformService
    {
        /// <summary>
        /// Caches for the settings values; null means not yet loaded.
        /// </summary>
        private string authorityUri;
        private string authorityAlternateUri;
        private bool? enablAlternateEnv;

        public bool IsDocumentOpen { get; set; }

        /// <summary>
        /// Loaded on first read from IdentitySettings.AuthorityUri. If loading throws, the field
        /// stays null and the next read tries again.
        /// </summary>
        public string AuthorityUri
        {
            get
            {
                if (this.authorityUri == null)
                    this.authorityUri = LoadAuthorityUri("AuthorityUri");

                return authorityUri;
            }
        }

        public string AuthorityAlternateUri
        {
            get
            {
                if (this.authorityAlternateUri == null)
                    this.authorityAlternateUri = LoadAuthorityUri("AuthorityAlternateUri");

                return authorityAlternateUri;
            }
        }

        /// <summary>
        /// Read from IdentitySettings.EnableAlternateEnv as a JSON string such as "true" parsed
        /// with bool.Parse; a JSON boolean value makes GetString throw, which also ends as false.
        /// </summary>
        public bool EnableAlternateEnv
        {
            get
            {
                try
                {
                    if (this.enablAlternateEnv != null)
                        return (bool)this.enablAlternateEnv;

                    var assets = Android.App.Application.Context.Assets;

                    using (Stream stream = assets.Open("appsettings.json"))
                    using (JsonDocument doc = JsonDocument.Parse(stream))
                    {
                        JsonElement root = doc.RootElement;

                        string authString = root
                            .GetProperty("IdentitySettings")
                            .GetProperty("EnableAlternateEnv")
                            .GetString();

                        this.enablAlternateEnv = bool.Parse(authString);
                    }
                }
                catch
                {
                    // Any failure (missing asset, missing key, non-string value or text bool.Parse
                    // rejects) is cached as false, so the asset is not read again.
                    this.enablAlternateEnv = false;
                }

                return (bool)this.enablAlternateEnv;
            }
        }

        /// <summary>
        /// Unlike EnableAlternateEnv, this has no fallback: a missing asset or key throws to the
        /// caller, and a null value throws at EndsWith.
        /// </summary>
        private string LoadAuthorityUri(string settingsKey)
        {
            AssetManager assets = Android.App.Application.Context.Assets;

            using (Stream stream = assets.Open("appsettings.json"))
            using (JsonDocument doc = JsonDocument.Parse(stream))
            {
                JsonElement root = doc.RootElement;

                string authString = root
                    .GetProperty("IdentitySettings")
                    .GetProperty(settingsKey)
                    .GetString();

                // Guarantees a trailing slash so callers can append paths: "abc" becomes "abc/",
                // while "abc/" is left as is.
                if (!authString.EndsWith("/"))
                    authString += "/";

                return authString;
            }
        }

        /// <summary>
        /// Opens the file read-only in CustomPDFActivity and returns at once without waiting for
        /// the viewer to close. Throws ApplicationException if EvviRa cannot open the uri.
        /// </summary>
        public Task OpenPdfAsync(string fileName)
        {
            // Prefers the foreground activity and falls back to the application context when none
            // is tracked.
            var context = Platform.CurrentActivity ?? global::Android.App.Application.Context;

            var input = new Java.IO.File(fileName);

            // Builds a file-scheme uri over the local path, so fileName must be a path the viewer
            // can read directly.
            var uri = Android.Net.Uri.FromFile(input);

            if (EvviRaGlobal.IsOpenableUri(context, uri) == false)
                throw new global::System.ApplicationException();

            var pdfConfiguration = new PdfActivityConfiguration.Builder(context)
                                        .ScrollDirection(PageScrollDirection.Vertical)
                                        .DisableAnnotationEditing()
                                        .ShowPageNumberOverlay()
                                        .DisableBookmarkEditing()
                                        .DisableDocumentInfoView()
                                        .ShowThumbnailGrid()
                                        .FitMode(PageFitMode.FitToWidth)
                                        .Title(input.Name)
                                        .Build();

            // Set before the activity launches; this class never sets it back to false.
            this.IsDocumentOpen = true;

            var intent = PdfActivityIntentBuilder.FromUri(context, new[] { uri })
                            .Configuration(pdfConfiguration)
                            .ActivityClass(Java.Lang.Class.FromType(typeof(CustomPDFActivity)))
                            .Build();

            context.StartActivity(intent);

            return Task.CompletedTask;
        }

        public Task OpenAppSettingsAsync()
        {
            //https://stackoverflow.com/questions/26308840/open-app-permission-screen

            var intent = new Intent("android.settings.APPLICATION_DETAILS_SETTINGS");
            // NewTask is required because the activity is started from the application context
            // rather than from an activity.
            intent.AddFlags(ActivityFlags.NewTask);

            string uriString = "com.telrovo.lrs.kleosnext";
            // A package-scheme uri naming the app by its fixed package id, which tells the
            // settings screen which app's details to show.
            Android.Net.Uri uri = Android.Net.Uri.FromParts("package", uriString, null);

            intent.SetData(uri);
            Android.App.Application.Context.StartActivity(intent);
            return Task.CompletedTask;
        }

        public Task<PermissionStatus> CheckStatusAsync()
        {
            return Task.FromResult(PermissionStatus.Granted);
        }

        public Task RequestAsync(Action<PermissionStatus> completionAction)
        {
            return Task.CompletedTask;
        }

        public string GetDeviceId()
        {
            // Reads the Settings.Secure AndroidId value through the application's content
            // resolver.
            string id = Android.Provider.Settings.Secure.GetString(Android.App.Application.Context.ContentResolver, Android.Provider.Settings.Secure.AndroidId);
            return id;
        }

        public bool registeredForNotifications()
        {
            // Reports whether the user allows this app's notifications at the system level; no
            // push registration is checked.
            NotificationManagerCompat notificationManagerCompat = NotificationManagerCompat.From(Android.App.Application.Context);
            var isNotificationEnabled = notificationManagerCompat.AreNotificationsEnabled();
            return isNotificationEnabled;
        }

        public byte[] RotateImage(byte[] fileData, float degree)
        {
            Bitmap bitmap = BitmapFactory.DecodeByteArray(fileData, 0, fileData.Length);
            Android.Graphics.Matrix matrix = new Android.Graphics.Matrix();
            // CreateBitmap sizes the result to the rotated bounds, so turning a 400x300 image by
            // 90 degrees yields 300x400; the true argument enables filtering.
            matrix.PostRotate(degree);
            bitmap = Bitmap.CreateBitmap(bitmap, 0, 0, bitmap.Width, bitmap.Height, matrix, true);
            {
                using (MemoryStream memStream = new MemoryStream())
                {
                    // Output is always JPEG at quality 100, whatever format fileData held.
                    bitmap.Compress(Bitmap.CompressFormat.Jpeg, 100, memStream);
                    return memStream.ToArray();
                }
            }
        }

        public bool IsImage(Stream stream)
        {
            // Rewinds first, so the stream must support seeking; the position is left after the
            // bytes read, not restored.
            stream.Seek(0, SeekOrigin.Begin);

            // Signatures are kept as two-digit uppercase hex strings to match the ToString("X2")
            // output below.
            var jpg = new List<string> { "FF", "D8" };
            var bmp = new List<string> { "42", "4D" };
            var gif = new List<string> { "47", "49", "46" };
            var png = new List<string> { "89", "50", "4E", "47", "0D", "0A", "1A", "0A" };
            var imgTypes = new List<List<string>> { jpg, bmp, gif, png };

            List<string> bytesIterated = new List<string>();

            // Reads at most 8 bytes, the length of the longest signature, testing after each byte
            // so short signatures return early: a matching two-entry list returns true after the
            // second read.
            for (int i = 0; i < 8; i++)
            {
                // At end of stream ReadByte returns -1, which formats as "FFFFFFFF" and equals no
                // entry, so a stream shorter than every signature falls through to false.
                string bit = stream.ReadByte().ToString("X2");
                bytesIterated.Add(bit);

                // A signature is tested only once enough bytes are read, against the prefix of the
                // same length.
                bool isImage = imgTypes.Any(img => img.Count <= bytesIterated.Count && img.SequenceEqual(bytesIterated.Take(img.Count)));
                if (isImage)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
