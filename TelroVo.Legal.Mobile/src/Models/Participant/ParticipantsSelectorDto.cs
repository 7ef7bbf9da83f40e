/*
 * Data holder for a participant selector with four sequences. Office members and others are
 * ParticipantOther, active groups are ParticipantGroup, and case parties are ParticipantCase.
 */
using System.Collections.Generic;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Models;

namespace TelroVo.Legal.Mobile.Models.Participant
{
    [WKModel("ParticipantsSelector")]
    public class ParticipantsSelectorDto : WKModelBase
    {
        #region Properties

        public IEnumerable<ParticipantOther> OfficeMembers { get; set; }

        public IEnumerable<ParticipantGroup> ActiveGroups { get; set; }

        public IEnumerable<ParticipantCase> CaseParties { get; set; }

        public IEnumerable<ParticipantOther> Others { get; set; }

        #endregion Properties
    }
}
