/*
 * Extends WKEntityDto with identity data: type, first and last name, gender, language id, birth
 * date and place, email and a decimal amount. The language id and birth date are nullable.
 */
using System;
using TelroVo.Core.Mobile.Abstractions.Models;

namespace TelroVo.Legal.Mobile.Models.Identities
{
    public class IdentityDto : WKEntityDto
    {
        public string Type { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Gender { get; set; }
        public int? LanguageID { get; set; }
        public DateTime? BirthDate { get; set; }
        public string Email { get; set; }
        public decimal Amount { get; set; }
        public string BirthLocation { get; set; }
    }
}
