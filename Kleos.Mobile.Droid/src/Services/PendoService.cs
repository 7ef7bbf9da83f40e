/*
 * Sends user and account details to the Pendo SDK: UserInitialize copies fields from PendoUserData
 * into two attribute maps keyed by fixed names and starts a session with them.
 */
using System.Collections.Generic;
using Kleos.Mobile.Models.Pendo;
using Kleos.Mobile.Services;
using TelroVo.Core.Mobile.Abstractions.Models.Remote;
using Sdk.Pendo.IO;
using Android.App;

namespace Kleos.Mobile.Droid.Services
{
    public class PendoService : IPendoService
    {
        public Android.App.Application Application { get;set; }
        public PendoService()
        {
        }

        public void AppInitialize(string appKey)
        {
        }

        /// <summary>
        /// userData must not be null; reading its first field throws otherwise, before any session
        /// starts.
        /// </summary>
        public void UserInitialize(PendoUserData userData, UserInformation user = null)
        {
            var visitorId = userData.VisitorId;
            var accountId = userData.AccountId;

            // Visitor attributes describe the person. Collection initializers call Add, so a key
            // repeated within one dictionary throws ArgumentException at runtime; keep each key
            // unique per map.
            var visitorData = new Dictionary<string, object>()
            {
                { "KleosUserCulture", userData.KleosUserCulture },
                { "KleosUserProfile", userData.KleosUserProfile },
                { "KleosUserProfileID", userData.KleosUserProfileID },
                { "KleosStorageCurrent", userData.KleosStorageCurrent },
                { "KleosStorageAssigned", userData.KleosStorageAssigned.ToString() },
                { "KleosMigrationStatusClassic", userData.KleosMigrationStatusClassic }
            };

            // Account attributes describe the instance and contract; the storage and migration
            // entries repeat the visitor ones so both records carry them. KleosStorageAssigned is
            // sent as a string, while other values keep their own types.
            var accountData = new Dictionary<string, object>()
            {
                { "KleosCountryCode", userData.KleosCountryCode },
                { "KleosEdition", userData.KleosEdition },
                { "KleosDomain", userData.KleosDomain },
                { "KleosMaxLicenses", userData.KleosMaxLicenses },
                { "KleosAssignedLicenses", userData.KleosAssignedLicenses },
                { "KleosShortVersion", userData.KleosShortVersion },
                { "KleosFullVersion", userData.KleosFullVersion },
                { "KleosWebShortVersion", userData.KleosWebShortVersion },
                { "KleosWebFullVersion", userData.KleosWebFullVersion },
                { "KleosInstanceType", userData.KleosInstanceType },
                { "KleosIsTrial", userData.KleosIsTrial },
                { "KleosInstanceId", userData.KleosInstanceId },
                { "KleosInstanceSiteCode", userData.KleosInstanceSiteCode },
                { "KleosContractId", userData.KleosContractId },
                { "KleosContractStart", userData.KleosContractStart },
                { "KleosContractEnd", userData.KleosContractEnd },
                { "KleosStorageCurrent", userData.KleosStorageCurrent },
                { "KleosStorageAssigned", userData.KleosStorageAssigned.ToString() },
                { "KleosMigrationStatusClassic", userData.KleosMigrationStatusClassic }
            };

            // Both IDs come straight from userData, and the SDK receives both maps in this one
            // call.
            Pendo.StartSession(visitorId, accountId, visitorData, accountData);
        }
    }
}
