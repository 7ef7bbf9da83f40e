/*
 * Gives the translated caption of a contact entry by mapping its ContactType to a
 * "Case.Identities.*" translation key. The key is looked up through a translation service resolved
 * once when the converter is constructed. Each of the nine listed contact types has its own key.
 */
using System;
using System.Globalization;
using TelroVo.Core.Mobile.Abstractions;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Legal.Mobile.Models.Identities;
using Xamarin.Forms;

namespace Kleos.Mobile.Converters
{
    public class ContactTypeToTitleConverter : IValueConverter
    {
        private readonly ITranslationService translationService;

        public ContactTypeToTitleConverter()
        {
            this.translationService = ServiceHost.Services.Resolve<ITranslationService>();
        }

        #region Implementation of IValueConverter

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The key stays null for a value that is not a ContactType, or for a contact type with
            // no case below. The lookup at the end then falls back to the Generic key.
            string key = null;
            if (value is ContactType)
            {
                var item = (ContactType)value;

                switch (item)
                {
                    case ContactType.Address:
                        key = "Case.Identities.Address";
                        break;

                    case ContactType.Generic:
                        key = "Case.Identities.Generic";
                        break;

                    case ContactType.Email:
                        key = "Case.Identities.Email";
                        break;

                    case ContactType.Telephone:
                        key = "Case.Identities.Telephone";
                        break;

                    case ContactType.MobilePhone:
                        key = "Case.Identities.MobilePhone";
                        break;

                    case ContactType.Fax:
                        key = "Case.Identities.Fax";
                        break;

                    case ContactType.Skype:
                        key = "Case.Identities.Skype";
                        break;

                    case ContactType.Messenger:
                        key = "Case.Identities.Messenger";
                        break;

                    case ContactType.Website:
                        key = "Case.Identities.Website";
                        break;
                }
            }

            // Because of this fallback, GetString always receives a non-null key. Generic contacts
            // and unrecognised values show the same caption.
            return this.translationService.GetString(key ?? "Case.Identities.Generic");
        }

        /// <summary>
        /// Only one-way use is supported; converting back throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
