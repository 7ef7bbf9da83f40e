/*
 * Data holder for a case participant selector: parties and office members, both grouped by type as
 * ParticipantParties.
 */
using System.Collections.Generic;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Models;

namespace TelroVo.Legal.Mobile.Models.Participant
{
    [WKModel("ParticipantsCaseSelector")]
    public class ParticipantsCaseSelectorDto : WKModelBase
    {
        #region Properties

        public IEnumerable<ParticipantParties> Parties { get; set; }

        public IEnumerable<ParticipantParties> OfficeMembers { get; set; }

        #endregion
    }
}
