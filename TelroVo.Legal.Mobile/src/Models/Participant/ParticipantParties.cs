/*
 * Groups participant parties under one type: a type id, a type name and the ParticipantParty
 * identities belonging to it, plus its own long Id.
 */
using System.Collections.Generic;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Models.Common;

namespace TelroVo.Legal.Mobile.Models.Participant
{
    [WKModel("ParticipantParties")]
    public class ParticipantParties : ListItemBase
    {
        #region Properties
        public long TypeId { get; set; }

        public string TypeName { get; set; }

        public IEnumerable<ParticipantParty> Identities { get; set; }

        public long Id { get; set; }
        #endregion Properties
    }
}
