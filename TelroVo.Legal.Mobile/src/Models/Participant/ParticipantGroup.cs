/*
 * Named group of participants with a type name, a numeric id and a sequence of ParticipantCase
 * members, carried as a list item.
 */
using System.Collections.Generic;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Models.Common;

namespace TelroVo.Legal.Mobile.Models.Participant
{
    [WKModel("ParticipantGroup")]
    public class ParticipantGroup: ListItemBase
    {
        #region Properties

        public string Name { get; set; }

        public string TypeName { get; set; }

        public int Id { get; set; }

        public IEnumerable<ParticipantCase> Members { get; set; }

        #endregion  Properties
    }
}
