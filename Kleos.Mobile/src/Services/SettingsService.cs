/*
 * Keeps login and app settings. Tokens, State, idle time, biometrics options, case filter and
 * logged authority persist in Xamarin.Essentials Preferences. ServiceUri, MinimumVersion and the
 * Pendo keys are kept only on this instance. IsLogged is derived from the stored access token, so
 * saving credentials marks the app as logged in and ClearCredentials marks it as logged out. The
 * three-argument SaveCredentials sets State and then delegates to the two-argument overload.
 */
using System;
using TelroVo.Core.Mobile.Abstractions;
using TelroVo.Core.Mobile.Abstractions.Services;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using Kleos.Mobile.Settings;
using TelroVo.Legal.Mobile.Models;

using Xamarin.Essentials;
using Xamarin.Forms;

namespace Kleos.Mobile.Services
{
    public class SettingsService : WKServiceBase, ISettingsService
    {
        public string AccessToken
        {
            get => Preferences.Get("AccessToken", default(string));
            private set => Preferences.Set("AccessToken", value);
        }

        public string RefreshToken
        {
            get => Preferences.Get("RefreshToken", default(string));
            private set => Preferences.Set("RefreshToken", value);
        }

        public string State
        {
            get => Preferences.Get("State", default(string));
            set => Preferences.Set("State", value);
        }

        public DateTime IdleDateTime
        {
            get => Preferences.Get("IdleDateTime", default(DateTime));
            set => Preferences.Set("IdleDateTime", value);
        }

        public double BiometricsTimeoutMinutes
        {
            // Five minutes until a value has been saved.
            get => Preferences.Get("BiometricsTimeoutMinutes", defaultValue: 5d);
            set => Preferences.Set("BiometricsTimeoutMinutes", value);
        }

        public bool IsBiometricEnabled
        {
            get => Preferences.Get("IsBiometricEnabled", false);
            set => Preferences.Set("IsBiometricEnabled", value);
        }

        public int CaseFilterIndex
        {
            // Defaults to the Open filter, stored as its int value.
            get => Preferences.Get("CaseFilterIndex", (int)CaseCategoryFilter.Open);
            set => Preferences.Set("CaseFilterIndex", value);
        }

        public string MinimumVersion { get; private set; }

        public string ServiceUri { get; private set; }

        public string PendoAndroidApiKey { get; private set; }

        public string PendoiOSApiKey { get; private set; }


        /// <summary>
        /// A missing or blank token counts as logged out; the token's content is not checked.
        /// </summary>
        public bool IsLogged => !string.IsNullOrWhiteSpace(AccessToken);

        public string LoggedAuthority
        {
            get
            {
                // A stored authority wins. Otherwise the platform service's AuthorityUri is
                // returned without being saved.
                var authority = Preferences.Get("LoggedAuthority", default(string));

                // Fallback on device one
                if (string.IsNullOrWhiteSpace(authority))
                    authority = ServiceHost.Services.Resolve<IPlatformService>().AuthorityUri;

                return authority;
            }
            set => Preferences.Set("LoggedAuthority", value);
        }

        public void SaveCredentials(string state, string accessToken, string refreshToken)
        {
            State = state;
            SaveCredentials(accessToken, refreshToken);
        }

        public void SaveEnvironmentSettings(string serviceUri, string minimumVersion)
        {
            ServiceUri = serviceUri;
            MinimumVersion = minimumVersion;
        }

        public void SavePendoSettings(string pendoAndroidApiKey, string pendoiOSApiKey)
        {
            // Only the key for the running platform is kept; on any other platform neither key is
            // set.
            if (Device.RuntimePlatform == Device.Android)
            {
                PendoAndroidApiKey = pendoAndroidApiKey;
            }
            else if (Device.RuntimePlatform == Device.iOS)
            {
                PendoiOSApiKey = pendoiOSApiKey;
            }
        }

        public void SaveCredentials(string accessToken, string refreshToken)
        {
            AccessToken = accessToken;
            RefreshToken = refreshToken;
        }

        /// <summary>
        /// IsLogged becomes false, and the next SaveEnvironmentSettingsAsync fetches configuration
        /// again. Biometrics, idle time, case filter, authority and Pendo keys are left untouched.
        /// </summary>
        public void ClearCredentials()
        {
            AccessToken = default;
            RefreshToken = default;
            State = default;
            ServiceUri = default;
            MinimumVersion = default;
        }
    }
}
