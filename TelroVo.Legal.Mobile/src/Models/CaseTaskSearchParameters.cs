/*
 * Search parameters for case tasks. They add category, status and date-range filters, plus owner
 * and case ids, to the base paging and sort settings; the advanced-filter dictionary is always
 * passed to the base as null.
 */
using System;
using System.Collections.Generic;

namespace TelroVo.Legal.Mobile.Models
{
    public class CaseTaskSearchParameters : SearchParameters
    {
        public TaskCategoryFilter Category { get; set; }

        public StatusFilterTask Status { get; set; }

        public DateTime? DateFrom { get; set; }

        public DateTime? DateTo { get; set; }

        /// <summary>
        /// Category and status default to All, and the dates, owner and case stay null unless
        /// given.
        /// </summary>
        public CaseTaskSearchParameters(
         int currentPage,
         int itemsForPage,
         TaskCategoryFilter categoryFilter = TaskCategoryFilter.All,
         StatusFilterTask statusFilter = StatusFilterTask.All,
         string fullTextFilter = null,
         IList<SortCondition> sortConditions = null,
         long? ownerId = null,
         long? caseId = null,
         DateTime? from = null,
         DateTime? to = null) : base(currentPage, itemsForPage, fullTextFilter, sortConditions, null)
        {
            this.Category = categoryFilter;
            this.Status = statusFilter;
            this.DateFrom = from;
            this.DateTo = to;
            this.FullTextFilter = fullTextFilter;
            this.OwnerId = ownerId;
            this.CaseId = caseId;
        }
    }
}
