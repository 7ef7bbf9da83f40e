/*
 * Task status option with a name, a long status value and an id that may be null.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Models;

namespace TelroVo.Legal.Mobile.Models.Task
{
    [WKModel("TaskStatusSelector")]
    public class TaskStatusSelectorDto : WKModelBase
    {
        public string Name { get; set; }

        public long Status { get; set; }

        public int? Id { get; set; }
    }
}
