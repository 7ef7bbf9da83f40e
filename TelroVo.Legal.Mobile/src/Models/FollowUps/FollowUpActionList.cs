/*
 * Pairs one follow-up action with a sequence of SingleAction entries, each an id and a name.
 */
using System.Collections.Generic;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Models;

namespace TelroVo.Legal.Mobile.Models.FollowUps
{
    [WKModel("FollowUpActionList")]
    public class FollowUpActionList : WKModelBase
    {
        public IEnumerable<SingleAction> Actions { get; set; }

        public FollowUpAction FollowUp { get; set; }
    }
}
