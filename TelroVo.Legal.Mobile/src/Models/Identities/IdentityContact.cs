/*
 * Holds one contact value of an identity, with its id and its ContactType.
 */
namespace TelroVo.Legal.Mobile.Models.Identities
{
    public class IdentityContact
    {
        public int Id { get; set; }
        public string Value { get; set; }
        public ContactType ContactTypeKind { get; set; }
    }
}
