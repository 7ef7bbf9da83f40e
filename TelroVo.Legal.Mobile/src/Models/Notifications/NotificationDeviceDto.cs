/*
 * Plain data record for a device: its id, token, platform and platform version, plus a numeric Id.
 */
namespace TelroVo.Legal.Mobile.Models.Notifications
{
    public class NotificationDeviceDto
    {
        public string DeviceId { get; set; }
        public string Token { get; set; }
        public NotificatoinDevicePlatform Platform { get; set; }
        public string PlatformVersion { get; set; }
        public int Id { get; set; }
    }
}
