/*
 * Gives the translated title of a server message box from its message type, using a translation
 * service resolved once at construction. Types 1 to 3 select the error, warning and info title
 * keys. A value that is not an int returns null without calling the service.
 */
using System;
using System.Globalization;
using TelroVo.Core.Mobile.Abstractions;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using Xamarin.Forms;

namespace Kleos.Mobile.Converters
{
    public class BoxServerMessageToTitleConverter : IValueConverter
    {
        private readonly ITranslationService translationService;

        public BoxServerMessageToTitleConverter()
        {
            this.translationService = ServiceHost.Services.Resolve<ITranslationService>();
        }

        #region Implemantation of IValueConverter

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is int)
            {
                int messageType = (int)value;

                string key = messageType switch
                {
                    1 => "General.Server.ErrorTitle",
                    2 => "General.Server.WarningTitle",
                    3 => "General.Server.InfoTitle",
                    _ => null,
                };

                // For an int outside 1 to 3 the key is null and is still passed to GetString, so
                // the result then depends on how the translation service handles a null key.
                return this.translationService.GetString(key);
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
