/*
 * Wraps a single required, non-nullable identity id as a navigation parameter.
 */
namespace TelroVo.Legal.Mobile.Models.NavigationParameters
{
    public class ShowIdentityParameter
    {
        public long IdentitieId { get; }

        public ShowIdentityParameter(long identitieId)
        {
            IdentitieId = identitieId;
        }
    }
}
