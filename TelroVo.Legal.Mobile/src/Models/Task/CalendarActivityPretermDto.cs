using System;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Models;

namespace TelroVo.Legal.Mobile.Models.Task
{
    /// <summary>
    /// Preterm CalendarActivity Dto
    /// </summary>
    [WKModel("CalendarActivityPreterm")]
    public class CalendarActivityPretermDto : WKModelBase
    {   /// <summary>
        /// Gets or sets TaskTypeId
        /// </summary>
        public int? TaskTypeId { get; set; }

        /// <summary>
        /// Gets or sets TaskTypeName
        /// </summary>
        public string TaskTypeName { get; set; }

        /// <summary>
        /// Gets or sets Subject
        /// </summary>
        public string Subject { get; set; }

        /// <summary>
        /// Gets or sets DaysBefore
        /// </summary>
        public int? DaysBefore { get; set; }

        /// <summary>
        /// Gets or sets Reminder
        /// </summary>
        public int? Reminder { get; set; }

        /// <summary>
        /// Gets or sets CreationUserID
        /// </summary>
        public int? CreationUserID { get; set; }

        /// <summary>
        /// Gets or sets DueDate
        /// </summary>
        public DateTime DueDate { get; set; }

        /// <summary>
        /// Gets or sets ColorId
        /// </summary>
        public int? ColorId { get; set; }

        /// <summary>
        /// Gets or sets ColorHex
        /// </summary>
        public string ColorHex { get; set; }

        /// <summary>
        /// Gets or sets Location
        /// </summary>
        public string Location { get; set; }

        /// <summary>
        /// Gets or sets Id
        /// </summary>
        public int Id { get; set; }
    }
}
