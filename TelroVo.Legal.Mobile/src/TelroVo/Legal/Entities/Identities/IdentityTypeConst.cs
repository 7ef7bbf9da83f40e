/*
 * Defines the natural and legal identity type codes and a shared two-item list pairing each code
 * with its label, built once by the static constructor.
 */
using System.Collections.Generic;
using TelroVo.Legal.Mobile.Models.Common;

namespace TelroVo.Legal.Entities.Identities
{
    public static class IdentityTypeConst
    {
        public const string TYPE_NATURAL = "N";
        public const string TYPE_LEGAL = "L";

        private static readonly IList<CodeDescriptionDto<string>> IdentityTypes;

        static IdentityTypeConst()
        {
            IdentityTypes = new List<CodeDescriptionDto<string>>();

            // These string literals match TYPE_NATURAL and TYPE_LEGAL, so editing a constant
            // leaves the list unchanged.
            CodeDescriptionDto<string> item = new CodeDescriptionDto<string>("N", "Natural");
            IdentityTypes.Add(item);

            item = new CodeDescriptionDto<string>("L", "Legal");
            IdentityTypes.Add(item);
        }

        public static IList<CodeDescriptionDto<string>> GetIdentitiyTypes()
        {
            return IdentityTypes;
        }
    }
}
