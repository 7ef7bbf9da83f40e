/*
 * Groups device-specific operations behind one interface: opening PDFs and app settings, authority
 * addresses, device id, permission checks and requests, notification registration, and image
 * detection and rotation.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace TelroVo.Core.Mobile.Abstractions.Services.Interfaces
{
    public interface IPlatformService
    {
        Task OpenPdfAsync(string fileName);
        Task OpenAppSettingsAsync();
        string AuthorityUri { get; }
        string AuthorityAlternateUri { get; }
        bool EnableAlternateEnv { get; }
        string GetDeviceId();
        bool IsDocumentOpen { get; set; }
        Task<PermissionStatus> CheckStatusAsync();
        /// <summary>
        /// The resulting PermissionStatus is passed to the callback, since the returned Task
        /// carries no value.
        /// </summary>
        Task RequestAsync(Action<PermissionStatus> completionAction);
        bool registeredForNotifications();
        bool IsImage(Stream stream);
        byte[] RotateImage(byte[] imageData, float degree);
    }
}
