/*
 * Plain property bag of account, license, version, contract, user-profile and storage details,
 * with no behavior. License counts and the profile id are nullable ints so they can be left unset.
 * The trial flag and contract dates are held as strings, not as bool or date types.
 */
namespace Kleos.Mobile.Models.Pendo
{
    public class PendoAdditionalData
    {
        public string KleosEdition { get; set; }
        public string KleosDomain { get; set; }
        public int? KleosMaxLicenses { get; set; }
        public int? KleosAssignedLicenses { get; set; }
        public string KleosShortVersion { get; set; }
        public string KleosFullVersion { get; set; }
        public string KleosWebShortVersion { get; set; }
        public string KleosWebFullVersion { get; set; }
        public string KleosInstanceType { get; set; }
        public string KleosIsTrial { get; set; }
        public string KleosContractId { get; set; }
        public string KleosContractStart { get; set; }
        public string KleosContractEnd { get; set; }
        public string KleosUserTitle { get; set; }
        public string KleosUserProfile { get; set; }
        public int? KleosUserProfileID { get; set; }
        public double KleosStorageCurrent { get; set; }
        public decimal KleosStorageAssigned { get; set; }
        public string KleosMigrationStatusClassic { get; set; }
    }
}
