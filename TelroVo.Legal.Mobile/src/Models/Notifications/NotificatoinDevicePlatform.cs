/*
 * Device platform for notifications: Android is 0, IOS is 1.
 */
namespace TelroVo.Legal.Mobile.Models.Notifications
{
    public enum NotificatoinDevicePlatform
    {
        Android = 0,
        IOS = 1
    }
}
