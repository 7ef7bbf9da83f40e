/*
 * Simple id and name pair describing one task priority option.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Models;

namespace TelroVo.Legal.Mobile.Models.Task
{
    [WKModel("TaskPriority")]
    public class TaskPriorityDto : WKModelBase
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
