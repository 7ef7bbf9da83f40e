/*
 * Represents one follow-up as a list item, with its action, its performer and creator, the
 * assignment date, an assigned-to-me flag, the priority, the document and the case.
 */
using System;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Models.Common;

namespace TelroVo.Legal.Mobile.Models.FollowUps
{
    [WKModel("FollowUp")]
    public class FollowUp : ListItemBase
    {
        public long Id { get; set; }
        public string ActionDescription { get; set; }
        public long ActionId { get; set; }
        public User Performer { get; set; }
        public User Creator { get; set; }
        public DateTime AssignmentDate { get; set; }
        public bool AssignedToMe { get; set; }

        /// <summary>
        /// Status is the only property here that goes through SetProperty with its own name, so
        /// after construction it alone takes the base class's change handling; the others are plain
        /// auto-properties.
        /// </summary>
        private FollowUpStatus status;
        public FollowUpStatus Status
        {
            get => status;
            set => SetProperty(ref status, value, nameof(Status));
        }

        public FollowUpPriority Priority { get; set; }
        public Document Document { get; set; }
        public Case Case { get; set; }        
    }
}
