/*
 * From a packed string of labels keyed by language, picks the label for the signed-in user's
 * language, falls back to a fixed default key, and capitalizes the first character. Any exception
 * during parsing or lookup yields an empty string. A value that is not a string also yields an
 * empty string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using TelroVo.Core.Mobile.Abstractions;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using Xamarin.Forms;

namespace Kleos.Mobile.Converters
{
    public class NotificationActionToTranslateActionConverter : IValueConverter
    {
        private readonly IIdentityService identityService;

        public NotificationActionToTranslateActionConverter()
        {
            identityService = ServiceHost.Services.Resolve<IIdentityService>();
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                if (value is string stringValue)
                {
                    const string defaultLanguage = "22";
                    var translatesLists = new Dictionary<string, string>();
                    // Entries are separated by '|' and each has the form "key=label". Keys are
                    // matched against the user's IdentityLanguageID converted to text.
                    var notificationTypes = stringValue.Split('|');
                    foreach (var notificationType in notificationTypes)
                    {
                        var types = notificationType.Split('=');
                        // A duplicate key or an entry without '=' throws here and ends in the
                        // empty-string result.
                        translatesLists.Add(types[0], types[1]);
                    }

                    if (notificationTypes.Length > 0)
                    {
                        if (translatesLists.TryGetValue(identityService.User.IdentityLanguageID.ToString(),
                            out var userTranslate))
                        {
                            return userTranslate.FirstCharToUpper();
                        }
                        else
                        {
                            // When the user's language has no entry, the label stored under key
                            // "22" is used instead.
                            translatesLists.TryGetValue(defaultLanguage, out var defaultTranslate);
                            return defaultTranslate.FirstCharToUpper();
                        }
                    }
                    return stringValue.FirstCharToUpper();
                }
            }
            catch (Exception)
            {
            }

            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
