/*
 * Extends PendoAdditionalData with visitor and account ids plus culture, site, instance and
 * country fields, all as strings.
 */
namespace Kleos.Mobile.Models.Pendo
{
    public class PendoUserData : PendoAdditionalData
    {
        public string VisitorId { get; set; }
        public string AccountId { get; set; }
        public string KleosUserCulture { get; set; }
        public string KleosInstanceSiteCode { get; set; }
        public string KleosInstanceId { get; set; }
        public string KleosCountryCode { get; set; }
    }
}
