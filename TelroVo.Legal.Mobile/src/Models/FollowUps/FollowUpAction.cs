/*
 * Holds the data for acting on a follow-up: the action id and description, a comment, the
 * performer as both an object and an id, the document id, urgency, status, a cache key and an
 * email flag. FollowUpActionList pairs one of these with a list of actions.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Models;

namespace TelroVo.Legal.Mobile.Models.FollowUps
{
    [WKModel("FollowUpAction")]
    public class FollowUpAction : WKModelBase
    {
        public long Id { get; set; }
        public string ActionDescription { get; set; }
        public long ActionId { get; set; }
        public string Comment { get; set; }
        public User Performer { get; set; }
        public long PerformerId { get; set; }
        public long DocumentId { get; set; }
        public bool Urgent { get; set; }
        public FollowUpStatus Status { get; set; }

        public string CacheKey { get; set; }

        public bool IsEmailFollowUp { get; set; }

    }
}
