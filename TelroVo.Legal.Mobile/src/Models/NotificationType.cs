/*
 * Notification kinds numbered 0 to 3; Unknow is first, so unset values read as Unknow. Display
 * names repeat the member name after NotificationType.
 */
using System.ComponentModel.DataAnnotations;

namespace TelroVo.Legal.Mobile.Models
{
    public enum NotificationType
    {
        [Display(Name = "NotificationType.Unknow")]
        Unknow,
        [Display(Name = "NotificationType.FollowUp")]
        FollowUp,
        [Display(Name = "NotificationType.Appointment")]
        Appointment,
        [Display(Name = "NotificationType.Hearing")]
        Hearing
    }
}
