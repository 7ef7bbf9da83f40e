/*
 * Case search parameters that add an open-only flag to the paging, full-text, sort and
 * advanced-filter settings passed to the SearchParameters base.
 */
using System.Collections.Generic;

namespace TelroVo.Legal.Mobile.Models
{
    public class CaseSearchParameters : SearchParameters
    {
        public bool OnlyOpened { get; set; }        

        public CaseSearchParameters(bool showOpenCases, int currentPage, int itemsForPage, string fullTextFilter = null, IList<SortCondition> sortConditions = null, Dictionary<string, string> advancedFilterConditions = null)
            : base(currentPage, itemsForPage, fullTextFilter, sortConditions, advancedFilterConditions)
        {
            this.OnlyOpened = showOpenCases;
        }
    }
}
