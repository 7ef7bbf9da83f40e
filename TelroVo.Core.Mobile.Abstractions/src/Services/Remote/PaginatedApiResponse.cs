using System.Collections.Generic;

namespace TelroVo.Core.Mobile.Abstractions.Services.Remote
{
    /// <summary>
    /// One page of a search: the items of the page and the count of all matches
    /// </summary>
    public class PaginatedResult<T>
    {
        public IEnumerable<T> Items { get; set; }

        public int TotalCount { get; set; }
    }

    /// <summary>
    /// API response whose result is one page of a search
    /// </summary>
    public class PaginatedApiResponse<T> : ApiResponse<PaginatedResult<T>>
    {
    }
}
