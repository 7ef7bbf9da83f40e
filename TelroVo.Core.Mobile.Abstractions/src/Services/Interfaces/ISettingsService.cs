/*
 * Describes stored app settings: credentials with state, environment service address and minimum
 * version, Pendo keys per platform, idle time, biometric timeout and flag, login flag, a case
 * filter index and the logged authority.
 */
using System;
namespace TelroVo.Core.Mobile.Abstractions.Services.Interfaces
{
    public interface ISettingsService
    {
        string AccessToken { get; }
        string RefreshToken { get; }
        string State { get; }
        string MinimumVersion { get; }
        string ServiceUri { get; }
        string PendoAndroidApiKey { get; }
        string PendoiOSApiKey { get; }
        DateTime IdleDateTime { get; set; }
        double BiometricsTimeoutMinutes { get; set; }
        /// <summary>
        /// Both SaveCredentials overloads take the access and refresh tokens, and this one also
        /// takes the state value.
        /// </summary>
        void SaveCredentials(string state, string accessToken, string refreshToken);
        void SaveCredentials(string accessToken, string refreshToken);
        void SaveEnvironmentSettings(string serviceUri, string minimumVersion);
        void SavePendoSettings(string pendoAndroidApiKey, string pendoiOSApiKey);
        /// <summary>
        /// ClearCredentials has no counterpart for environment or Pendo settings.
        /// </summary>
        void ClearCredentials();
        bool IsLogged { get; }
        bool IsBiometricEnabled { get; set; }
        int CaseFilterIndex { get; set; }
        string LoggedAuthority { get; set; }
    }
}
