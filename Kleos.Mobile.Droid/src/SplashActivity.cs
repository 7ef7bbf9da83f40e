/*
 * Serves as launcher and share target: it starts MainActivity, sets up the push notification
 * channel and Firebase defaults, and when another app shares a file through ACTION_SEND, copies
 * that file into the cache directory and hands its path to ShareService before finishing. Because
 * of NoHistory it is kept out of the back stack. A share delivered through OnNewIntent skips
 * ShareService and navigates straight to the document form.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Database;
using Android.OS;
using Android.Util;
using Kleos.Mobile.Droid;
using Plugin.FirebasePushNotification;
using System;
using System.IO;
using TelroVo.Core.Mobile.Abstractions;
using TelroVo.Core.Mobile.Abstractions.Navigation;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Models.NavigationParameters;
using TelroVo.Legal.Mobile.Services;
using Xamarin.Essentials;

namespace Kleos.Mobile.Droid
{
    /// <summary>
    /// The intent filter limits incoming shares to these MIME types; apps sharing any other type
    /// will not offer this app as a target.
    /// </summary>
    [Activity(Theme = "@style/SplashTheme", MainLauncher = true, NoHistory = true,
              ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation)]
    [IntentFilter(
    new[] { Intent.ActionSend },
    Categories = new[] { Intent.CategoryDefault },
    DataMimeTypes = new[] { "text/csv",
	                        "text/comma-separated-values",
	                        "text/plain",
	                        "image/jpeg",
	                        "image/png",
	                        "image/bmp",
	                        "audio/mpeg",
	                        "audio/wav",
	                        "audio/x-ms-wma",
	                        "video/mpeg",
	                        "application/msword",
	                        "application/vnd.openxmlformats-officedocument.wordprocessingml.document",
	                        "application/vnd.ms-excel",
	                        "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",
	                        "application/vnd.ms-powerpoint",
	                        "application/vnd.openxmlformats-officedocument.presentationml.presentation",
	                        "application/pdf" ,
                            "application/rtf" })]
    public class SplashActivity : Activity
    {
        internal static readonly string CHANNEL_NAME = "App not active";
        // Equals the literal assigned to the Firebase default channel ID in OnCreate; change both
        // together.
        internal static readonly string CHANNEL_ID = "FirebasePushNotificationChannel";
        internal static readonly int NOTIFICATION_ID = 100;

        // Resolved lazily from ServiceHost the first time OnCreate needs it.
        private ShareService shareService;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            RequestedOrientation = ScreenOrientation.Portrait;
            // Started before any share handling, so the app opens whether or not a file was
            // shared.
            StartActivity(typeof(MainActivity));

            // The channel is created before the Firebase defaults point at it.
            CreateNotificationChannel();
            // Channel settings apply only on API 26 and above, matching the check in
            // CreateNotificationChannel.
            if ((int)Build.VERSION.SdkInt >= 26)
            {
                FirebasePushNotificationManager.DefaultNotificationChannelId = "FirebasePushNotificationChannel";

                FirebasePushNotificationManager.DefaultNotificationChannelName = "General";
            }
            // Passes the launch intent to the push plugin so any notification data it carries is
            // handled.
            FirebasePushNotificationManager.ProcessIntent(this, Intent, true);
            // ClearTop with SingleTop makes a notification tap reuse an existing activity instead
            // of stacking a new one.
            FirebasePushNotificationManager.NotificationActivityFlags = ActivityFlags.ClearTop | ActivityFlags.SingleTop;

            var refreshedToken = CrossFirebasePushNotification.Current.Token;
            Log.Debug("TOKEN", "Refreshed token: " + refreshedToken);
            Console.WriteLine("TOKEN", "Refreshed token: " + refreshedToken);

            if (shareService == null)
            {
                shareService = ServiceHost.Services.Resolve<ShareService>();
            }
            // Null when the launch was not a share or extraction failed; it is passed on anyway,
            // so ShareService receives null on normal launches.
            var filePath = ExtractAndSaveShareFile(Intent);
            shareService.SetShareTargetFilePath(filePath);
            Finish();
        }

        // Runs as async void, so the OS call returns at the first await while navigation
        // continues.
        protected override async void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            var filePath = ExtractAndSaveShareFile(intent);
            // Unlike OnCreate, nothing happens when no file was extracted.
            if (!string.IsNullOrWhiteSpace(filePath))
            {
                NavigationService navigationService = ServiceHost.Services.Resolve<NavigationService>();
                FileResult fileResult = new FileResult(filePath);
                // The form receives the cached copy, not the original content uri.
                DocumentFormNavigationParameters navParameters = new DocumentFormNavigationParameters(fileResult, null, false);
                await navigationService.NavigateToAsync("DocumentForm", navParameters);
            }
        }

        private string ExtractAndSaveShareFile(Intent intent)
        {
            try
            {
                // Only ACTION_SEND with a MIME type qualifies; any other intent returns null.
                if (intent.Action == Intent.ActionSend && intent.Type != null)
                {
                    // For a single selected file
                    var clipData = intent.ClipData;
                    // The shared content is taken from ClipData, and only its first item is used.
                    if (clipData != null && clipData.ItemCount > 0)
                    {
                        ClipData.Item item = clipData.GetItemAt(0);
                        ICursor cursor = ContentResolver.Query(item.Uri, null, null, null, null);
                        // The provider's display name column supplies the name of the saved copy.
                        int nameIndex = cursor.GetColumnIndex("_display_name"); // OpenableColumns.DisplayName
                        cursor.MoveToFirst();
                        string fileName = cursor.GetString(nameIndex);
                        if (!string.IsNullOrWhiteSpace(fileName))
                        {
                            using (Stream shareFileStream = ContentResolver.OpenInputStream(item.Uri))
                            {
                                using (MemoryStream memStream = new MemoryStream())
                                {
                                    // The whole file is buffered in memory before being written.
                                    shareFileStream.CopyTo(memStream);

                                    // GetFileName strips any directory parts so the copy lands
                                    // directly in the cache directory; a later share with the same
                                    // name overwrites it.
                                    string path = System.IO.Path.Combine(FileSystem.CacheDirectory, System.IO.Path.GetFileName(fileName));
                                    System.IO.File.WriteAllBytes(path, memStream.ToArray());
                                    return path;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // Reached for non-share intents, an empty name or any exception, all of which yield
            // null.
            return null;
        }

        void CreateNotificationChannel()
        {
            // Notification channels exist only from API 26; older devices need none.
            if ((int)Build.VERSION.SdkInt < 26)
            {
                return;
            }
            var channel = new NotificationChannel(CHANNEL_ID,
                                                  CHANNEL_NAME,
                                                  NotificationImportance.Default)
            {
                Description = "Firebase Cloud Messages appear in this channel"
            };
            var notificationManager = (NotificationManager)GetSystemService(NotificationService);
            notificationManager.CreateNotificationChannel(channel);
        }
    }
}
