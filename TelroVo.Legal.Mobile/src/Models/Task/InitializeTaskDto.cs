using System.Collections.Generic;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Models.Common;
using TelroVo.Legal.Mobile.Models.Calendar;

namespace TelroVo.Legal.Mobile.Models.Task
{
    /// <summary>
    /// Task DTO
    /// </summary>
    [WKModel("InitializeTask")]
    public class InitializeTaskDto : Core.Mobile.Abstractions.Models.WKModelBase
    {   /// <summary>
        /// Gets or sets Task
        /// </summary>
        public TaskFormDto Task { get; set; }

        /// <summary>
        /// Gets or sets TaskOwner
        /// </summary>
        public Identity TaskOwner { get; set; }

        /// <summary>
        /// Gets or sets TaskGroup
        /// </summary>
        public IdentityGroup TaskGroup { get; set; }

        /// <summary>
        /// Gets or sets TaskCase
        /// </summary>
        public Case TaskCase { get; set; }

        /// <summary>
        /// Gets or sets ActiviyTypes
        /// </summary>
        public IEnumerable<CalendarActivityTypeFoldersDto> ActiviyTypes { get; set; }

        /// <summary>
        /// Gets or sets AvailableActiviyTypes
        /// </summary>
        [JsonIgnore]
        public List<CalendarActivityTypeSelectorDto> AvailableActiviyTypes { get; set; }

        /// <summary>
        /// Gets or sets TaskStatuses
        /// </summary>
        public IEnumerable<TaskStatusSelectorDto> TaskStatuses { get; set; }

        /// <summary>
        /// Gets or sets TaskPriorities
        /// </summary>
        public IEnumerable<TaskPriorityDto> TaskPriorities { get; set; }

        /// <summary>
        /// Gets or sets AvailableColors
        /// </summary>
        public IEnumerable<CalendarColorDto> AvailableColors { get; set; }
    }
}
