/*
 * Plain data holder for one entry in an OptionDto's OptionValues list, pairing a string value with
 * an identity's id and name parts.
 */
using TelroVo.Core.Mobile.Abstractions.Models;

namespace TelroVo.Legal.Mobile.Models.Timesheets
{
    public class OptionValueDto : Core.Mobile.Abstractions.Models.WKModelBase
    {
        public string Value { get; set; }
        public int IdentityId { get; set; }
        public string IdentityFirstName { get; set; }
        public string IdentityMiddleName { get; set; }
        public string IdentityLastName { get; set; }
        public string IdentityFullName { get; set; }
        /// <summary>
        /// Non-nullable, so it reads 0 whenever it is never assigned.
        /// </summary>
        public int ParentId { get; set; }
    }
}
