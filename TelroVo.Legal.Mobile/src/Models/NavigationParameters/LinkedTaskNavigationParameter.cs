using System;
using TelroVo.Legal.Mobile.Models.Task;

namespace TelroVo.Legal.Mobile.Models.NavigationParameters
{
    /// <summary>
    /// the Linked task navigation parameter
    /// </summary>
    public class LinkedTaskNavigationParameter
    {
        /// <summary>
        /// the Linked task
        /// </summary>
        public CalendarLinkedTaskDto LinkedTask { get; }

        /// <summary>
        /// The due date of that linked task
        /// </summary>
        public DateTime DueDate { get; }

        /// <summary>
        /// the case id
        /// </summary>
        public long caseId { get; }

        /// <summary>
        /// If linkedtask is new or not
        /// </summary>
        public bool IsNewLinked { get; }

        /// <summary>
        /// Stays null when the caller gives no selection.
        /// </summary>
        public OfficeMemberComboBoxSelection OfficeMemberComboBoxSelection { get; }

        /// <summary>
        /// Is Manually set Owner
        /// </summary>
        public bool IsManuallySetOwner { get; }

        /// <summary>
        /// Owner selection, the manual-owner flag and the new-linked flag are optional and default
        /// to null, false and false.
        /// </summary>
        public LinkedTaskNavigationParameter(CalendarLinkedTaskDto linkedTask, long caseId, DateTime parentDueDateTask, OfficeMemberComboBoxSelection officeMemberComboBoxSelection = null, bool isManuallySetOwner = false, bool isNewTask = false)
        {
            LinkedTask = linkedTask;
            // The property name matches the parameter name, so "this" is needed to reach the
            // property.
            this.caseId = caseId;
            DueDate = parentDueDateTask;
            OfficeMemberComboBoxSelection = officeMemberComboBoxSelection;
            IsNewLinked = isNewTask;
            IsManuallySetOwner = isManuallySetOwner;
        }
    }
}
