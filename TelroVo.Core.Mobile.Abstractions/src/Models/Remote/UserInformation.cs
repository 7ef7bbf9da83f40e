/*
 * Holds the signed-in user's account data as read from JSON, with several properties mapped to
 * differently named fields. ColorHex and Initials are derived: the color falls back to the app's
 * AccentColor resource, and the initials come from the first and last names. Mobile size limits
 * and the biometric timeout are looked up by name in ProfileProperties and parsed. When a setting
 * is missing or can't be parsed, its fixed default is used.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Serialization;
using TelroVo.Core.Mobile.Abstractions.Helpers;

namespace TelroVo.Core.Mobile.Abstractions.Models.Remote
{
    public class UserInformation
    {
        private string colorHex;

        public long Id { get; set; }

        public long SessionId { get; set; }

        public string CountryCode { get; set; }

        public long CountryId { get; set; }

        public string LawfirmName { get; set; }

        public string UserName { get; set; }

        [JsonPropertyName("emailAccount")]
        public string Email { get; set; }
        public string ClientType { get; set; }

        public Guid UserId { get; set; }

        public long TenantId { get; set; }

        public long IdentityId { get; set; }

        public string Domain { get; set; }

        [JsonPropertyName("identityFirstName")]
        public string FirstName { get; set; }

        [JsonPropertyName("identityMiddleName")]
        public string MiddleName { get; set; }

        [JsonPropertyName("identityLastName")]
        public string LastName { get; set; }

        [JsonPropertyName("identityColorHex")]
        public string ColorHex {
            // Blank stored values fall back to the AccentColor resource on every read, so the
            // resources must be loaded; serializing this object writes the fallback color too.
            get => string.IsNullOrWhiteSpace(colorHex) ? Utilities.GetColorFromStyleKey("AccentColor").ToHex() : colorHex;
            set => colorHex = value;
        }

        public string UICulture { get; set; }

        public long IdentityLanguageID { get; set; }

        public string GroupCode { get; set; }

        public string CurrencyCode { get; set; }

        public string CurrencySign { get; set; }

        public string CompositeUserName { get; set; }

        public object SupportUser { get; set; }

        public IEnumerable<string> Claims { get; set; }

        public string Initials {
            // MiddleName is ignored, for example "Ada" and "Lovelace" give "AL".
            get => Utilities.GetInitials(FirstName, LastName);
        }

        public IEnumerable<ProfileProperty> ProfileProperties { get; set; }


        /// <summary>
        /// Defaults are 40, 20 and 40 for the three size limits; the settings are parsed as whole
        /// numbers.
        /// </summary>
        public int GetMobileMaxSizeMBImportSingleFile() => GetValue("MobileMaxSizeMBImportSingleFile", 40);


        public int GetMobileMaxSizeMBPreviewFile() => GetValue("MobileMaxSizeMBPreviewFile", 20);


        public int GetMobileMaxSizeMBShareFile() => GetValue("MobileMaxSizeMBShareFile", 40);


        /// <summary>
        /// The double literal selects the double overload of GetValue, so fractional minutes such
        /// as "2,5" are accepted.
        /// </summary>
        public double GetBiometricsTimeout() => GetValue("MobileBiometricDefaultTimeoutMinutes", 5.0);


        private int GetValue(string fieldName, int defaultValue)
        {
            try
            {
                // Names match exactly and case-sensitively, and the first of any duplicates wins;
                // a property with a null Name throws in the lambda, which is caught and gives the
                // default.
                var parameter = ProfileProperties?.FirstOrDefault(it => it.Name.Equals(fieldName));
                // int.TryParse uses the current culture; an unparseable value keeps the default.
                if (!string.IsNullOrWhiteSpace(parameter?.Value) && int.TryParse(parameter.Value, out var parsed))
                    defaultValue = parsed;
            }
            catch { }

            return defaultValue;
        }

        private double GetValue(string fieldName, double defaultValue)
        {
            try
            {
                var parameter = ProfileProperties?.FirstOrDefault(it => it.Name.Equals(fieldName));
                // A comma is turned into a dot and parsed with the invariant culture, so "2,5" and
                // "2.5" both give 2.5.
                if (!string.IsNullOrWhiteSpace(parameter?.Value) && double.TryParse(parameter.Value.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture, out var parsed))
                    defaultValue = parsed;
            }
            catch { }

            return defaultValue;
        }
    }
}
