/*
 * Holds the name parts, full name, color hex and long id shared by identity-style DTOs;
 * CalendarParticipantSelectorDto adds the identity code, office membership and official address.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Models;

namespace TelroVo.Legal.Mobile.Models.Calendar
{
    [WKModel("CommonIdentityBase")]
    public class CommonIdentityBaseDto : WKModelBase
    {
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string FullName { get; set; }
        public string ColorHex { get; set; }
        public long Id { get; set; }
    }
}
