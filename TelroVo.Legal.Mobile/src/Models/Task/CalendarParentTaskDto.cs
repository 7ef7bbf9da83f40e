using System;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Models;

namespace TelroVo.Legal.Mobile.Models.Task
{
    /// <summary>
    /// Parent task Dto
    /// </summary>
    [WKModel("CalendarParentTask")]
    public class CalendarParentTaskDto : WKModelBase
    {
        /// <summary>
        /// Gets or sets OwnerFullName
        /// </summary>
        public string OwnerFullName { get; set; }

        /// <summary>
        /// Gets or sets OwnerGroupId
        /// </summary>
        public int? OwnerGroupId { get; set; }

        /// <summary>
        /// Gets or sets Subject
        /// </summary>
        public string Subject { get; set; }

        /// <summary>
        /// Gets or sets DueDate
        /// </summary>
        public DateTime? DueDate { get; set; }

        /// <summary>
        /// Gets or sets OwnerId
        /// </summary>
        public int? OwnerId { get; set; }

        /// <summary>
        /// Gets or sets Id
        /// </summary>
        public int Id { get; set; }
    }
}
