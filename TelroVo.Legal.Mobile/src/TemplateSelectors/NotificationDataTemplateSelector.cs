/*
 * Maps a Notification to its row template by NotificationType. FollowUp gives
 * FollowUpItemTemplate, while Appointment and Hearing share AppointmentHearingItemTemplate. Other
 * notification types, other objects and null all fall through to EmptyItemTemplate.
 */
namespace TelroVo.Legal.Mobile.TemplateSelectors
{
    using TelroVo.Legal.Mobile.Models;
    using Xamarin.Forms;

    public class NotificationDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate EmptyItemTemplate { get; set; }
        public DataTemplate AppointmentHearingItemTemplate { get; set; }
        public DataTemplate TaskDeadlineItemTemplate { get; set; }
        public DataTemplate FollowUpItemTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            if (item is TelroVo.Legal.Mobile.Models.Notification noticiation)
            {
                switch (noticiation.NotificationType)
                {
                    case NotificationType.FollowUp:
                        return FollowUpItemTemplate;

                    case NotificationType.Appointment:
                        return AppointmentHearingItemTemplate;

                    case NotificationType.Hearing:
                        return AppointmentHearingItemTemplate;

                    default:
                        // Unlisted types break out of the switch instead of returning, so they
                        // reach the shared EmptyItemTemplate fallback below, just like
                        // non-Notification items.
                        break;
                }
            }

            return this.EmptyItemTemplate;
        }
    }
}
