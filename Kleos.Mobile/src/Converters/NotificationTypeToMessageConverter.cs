/*
 * Translates a notification's type into a localized label by mapping the type to a translation
 * key. Anything it cannot map, including values that are not a Notification, gives an empty
 * string.
 */
using System;
using System.Globalization;
using TelroVo.Core.Mobile.Abstractions;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Legal.Mobile.Models;
using Xamarin.Forms;

namespace Kleos.Mobile.Converters
{
    public class NotificationTypeToMessageConverter : IValueConverter
    {
        private readonly ITranslationService translationService;

        public NotificationTypeToMessageConverter()
        {
            translationService = ServiceHost.Services.Resolve<ITranslationService>();
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Notification notification)
            {
                // Only FollowUp, Appointment and Hearing have keys. Every other type maps to an
                // empty label and so skips translation.
                var label = notification?.NotificationType switch
                {
                    NotificationType.FollowUp => "NotificationType.FollowUp",
                    NotificationType.Appointment => "NotificationType.Appointment",
                    NotificationType.Hearing => "NotificationType.Hearing",
                    _ => string.Empty
                };

                // A key such as "NotificationType.Hearing" is passed to the translation service,
                // which was resolved once in the constructor.
                if (!string.IsNullOrWhiteSpace(label))
                    return translationService.GetString(label);
            }

            return string.Empty;
        }
        
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
