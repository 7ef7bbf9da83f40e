/*
 * Holds one address of an identity: a type string, street, house number, city, zip code and
 * country, plus a ready-made summary line.
 */
namespace TelroVo.Legal.Mobile.Models.Identities
{
    public class IdentityAddress
    {
        public int Id { get; set; }
        public string Type { get; set; }
        public string Street { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public string ZipCode { get; set; }
        public string HouseNumber { get; set; }
        public string AddressSummary { get; set; }
    }
}
