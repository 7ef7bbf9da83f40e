/*
 * Turns participants into calendar selector entries. The constructor copies the Member-prefixed
 * fields of one GeneralParticipant onto the identity fields inherited from CommonIdentityBaseDto
 * and onto the three fields declared here, and the static helper maps a whole sequence.
 */
using System.Collections.Generic;
using System.Linq;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Legal.Mobile.Models.Participant;

namespace TelroVo.Legal.Mobile.Models.Calendar
{
    [WKModel("CalendarParticipantSelector")]
    public class CalendarParticipantSelectorDto : CommonIdentityBaseDto
    {
        public CalendarParticipantSelectorDto()
        {
        }

        /// <summary>
        /// Every line here dereferences generalParticipant, so a null argument throws
        /// NullReferenceException.
        /// </summary>
        public CalendarParticipantSelectorDto(GeneralParticipant generalParticipant) 
        {
            Id = generalParticipant.MemberIdentityId;
            FullName = generalParticipant.MemberFullName;
            FirstName = generalParticipant.MemberFirstName;
            MiddleName = generalParticipant.MemberMiddleName;
            LastName = generalParticipant.MemberLastName;
            ColorHex = generalParticipant.MemberColorHex;
            IdentityCode = generalParticipant.MemberIdentityCode;
            OfficeMember = generalParticipant.MemberOfficeMember;
            FullOfficialAddress = generalParticipant.MemberFullOfficialAddress;
        }

        public virtual string IdentityCode { get; set; }
        public virtual bool? OfficeMember { get; set; }
        public virtual string FullOfficialAddress { get; set; }

        /// <summary>
        /// Returns a lazy Select, so each enumeration builds new DTOs from the source as it stands
        /// at that moment. A null source gives an empty array instead of throwing.
        /// </summary>
        public static IEnumerable<CalendarParticipantSelectorDto> ConvertCalendarParticipantsSelectorDto(IEnumerable<GeneralParticipant> generalParticipant)
        {
            return generalParticipant?.Select(it => new CalendarParticipantSelectorDto(it)) ?? new CalendarParticipantSelectorDto[0];
        }
    }
}
