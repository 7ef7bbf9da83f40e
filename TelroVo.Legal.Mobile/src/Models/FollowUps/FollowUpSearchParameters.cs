using System.Collections.Generic;
using TelroVo.Core.Mobile.Abstractions.Services.Remote;

namespace TelroVo.Legal.Mobile.Models.FollowUps
{
    /// <summary>
    /// Search parameters for WorkItem queries.
    /// </summary>
    public class FollowUpSearchParameters : SearchParameters
    {
        /// <summary>
        /// Gets or sets WorkItemStatusFilter.
        /// </summary>
        public FollowUpStatusFilter StatusFilter { get; set; }

        /// <summary>
        /// Gets or sets WorkItemUrgentFilter.
        /// </summary>
        public FollowUpUrgentFilter UrgentFilter { get; set; }

        /// <summary>
        /// Gets or sets WorkItemCategoryFilter.
        /// </summary>
        public FollowUpCategoryFilter CategoryFilter { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FollowUpSearchParameters"/> class.
        /// </summary>
        /// <param name="currentPage">Current Page.</param>
        /// <param name="offset">Offset.</param>
        /// <param name="statusFilter">WorkItemStatusFilter.</param>
        /// <param name="urgentFilter">WorkItemUrgentFilter.</param>
        /// <param name="categoryFilter">WorkItemCategoryFilter.</param>
        /// <param name="fullTextFilter">Full Text filter.</param>
        /// <param name="sortConditions">Sorting conditions.</param>
        public FollowUpSearchParameters(int currentPage, int offset, FollowUpStatusFilter statusFilter = FollowUpStatusFilter.AllStatuses, FollowUpUrgentFilter urgentFilter = FollowUpUrgentFilter.All, FollowUpCategoryFilter categoryFilter = FollowUpCategoryFilter.All, string fullTextFilter = null, IList<SortCondition> sortConditions = null)
            : base(currentPage, offset, fullTextFilter, sortConditions, null)
        {
            // The defaults leave every filter open, so new FollowUpSearchParameters(page, offset)
            // applies only paging. The base always receives null as its fifth argument.
            StatusFilter = statusFilter;
            UrgentFilter = urgentFilter;
            CategoryFilter = categoryFilter;
        }
    }
}
