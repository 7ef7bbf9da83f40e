/*
 * Turns a Notification into a translated title. The notification's type picks a translation key,
 * and the translation service, resolved once when the converter is built, looks it up. Any other
 * input, or a type without a key, yields an empty string.
 */
using System;
using System.Globalization;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Legal.Mobile.Models;
using Xamarin.Forms;

namespace Kleos.Mobile.Converters
{
    public class NotificationTypeToTitleConverter : IValueConverter
    {
        private readonly ITranslationService translationService;

        public NotificationTypeToTitleConverter()
        {
            // The service is fetched once, at construction, from the shared service host, and
            // every Convert call reuses it.
            translationService = TelroVo.Core.Mobile.Abstractions.ServiceHost.Services.Resolve<ITranslationService>();
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Notification notification)
            {
                string translationKey;
                switch (notification?.NotificationType)
                {
                    case NotificationType.FollowUp: translationKey = "NotificationType.FollowUp"; break;
                    case NotificationType.Appointment: translationKey = "NotificationType.Appointment"; break;
                    case NotificationType.Hearing: translationKey = "NotificationType.Hearing"; break;
                    // Types other than these three get an empty key, which skips the lookup below
                    // and returns an empty title.
                    default: translationKey = string.Empty; break;
                }

                if (!string.IsNullOrWhiteSpace(translationKey))
                {
                    return translationService.GetString(translationKey);
                }
            }

            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
