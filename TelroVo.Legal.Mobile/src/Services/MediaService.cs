namespace TelroVo.Legal.Mobile.Services
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using TelroVo.Core.Mobile.Abstractions.Helpers;
    using TelroVo.Core.Mobile.Abstractions.Services;
    using TelroVo.Legal.Mobile.Services.Api;
    using TinyHelpers.Extensions;
    using Xamarin.Essentials;

    /// <summary>
    /// Takes the file to upload from the camera, the gallery or the file system, and checks it
    /// against the server's forbidden extensions and the user's size limit.
    /// </summary>
    public class MediaService : WKServiceBase
    {
        public Task<FileResult> CapturePhotoAsync()
        {
            return MediaPicker.CapturePhotoAsync();
        }

        public Task<FileResult> PickPhotoAsync()
        {
            return MediaPicker.PickPhotoAsync();
        }

        public Task<FileResult> PickFileAsync()
        {
            return FilePicker.PickAsync();
        }

        /// <summary>
        /// True unless the server lists the file's extension as forbidden; the comparison ignores
        /// case and the leading dot.
        /// </summary>
        public async Task<bool> CheckExtensionAsync(string fileName)
        {
            var extension = System.IO.Path.GetExtension(fileName)?.TrimStart('.');
            var forbidden = (await ApiClient.GetInstance().GetForbiddenFileExtensionsAsync()).Result ?? Enumerable.Empty<string>();

            return !forbidden.Any(item => item?.TrimStart('.').EqualsIgnoreCase(extension) == true);
        }

        /// <summary>
        /// True when the file is no larger than the given number of megabytes.
        /// </summary>
        public async Task<bool> CheckSizeAsync(int maxSizeMB, FileResult file)
        {
            using var stream = await file.OpenReadAsync();
            return stream.Length <= (long)maxSizeMB * Utilities.MEGABYTE;
        }
    }
}
