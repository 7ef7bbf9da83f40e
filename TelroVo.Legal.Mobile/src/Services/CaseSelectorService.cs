/*
 * Loads cases for a case picker in two independent ways, each with its own async lock and
 * observable collection. SearchCasesSelectorAsync pages through a full-text case search, keeping a
 * page counter between calls that the clear flag resets. LoadRecentCasesAsync fetches the
 * recent-cases list in one request, optionally drops archived cases, and always passes true for
 * clear. Each method also records a count alongside its collection.
 */
namespace TelroVo.Legal.Mobile.Services
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Text.Json;
    using Microsoft.Extensions.Logging;
    using Microsoft.Toolkit.Mvvm.Messaging;
    using TelroVo.Core.Mobile.Abstractions.Extensions;
    using TelroVo.Core.Mobile.Abstractions.Services;
    using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
    using TelroVo.Core.Mobile.Abstractions.Services.Remote;
    using TelroVo.Legal.Mobile.Models;
    using TelroVo.Legal.Mobile.Services.Api;
    using Xamarin.Essentials;
    using TinyHelpers.Threading;


    public class CaseSelectorService : WKServiceBase
    {
        private readonly ITranslationService translationService;
        private readonly IAuthorizationService authorizationService;
        private readonly ShareService shareService;

        public int TotalRecentCases { get; set; }

        public ObservableCollection<Case> RecentCases { get; } = new ObservableCollection<Case>();

        private readonly AsyncLock loadRecentCasesLock = new AsyncLock();

        private int caseSelectorsCurrentPage;
        /// <summary>
        /// Read from the base class on every access, so the page size follows any change to
        /// ItemsForPagination.
        /// </summary>
        private int casesSelectorItemsForPage => base.ItemsForPagination;

        public int TotalCasesSelector { get; set; }

        public ObservableCollection<Case> CasesSelector { get; } = new ObservableCollection<Case>();

        private readonly AsyncLock loadCasesSelectorLock = new AsyncLock();

        public CaseSelectorService(ITranslationService translationService, ShareService shareService, IAuthorizationService authorizationService)
        {
            this.translationService = translationService;
            this.shareService = shareService;
            this.authorizationService = authorizationService;

        }

        public async Task<Boolean> SearchCasesSelectorAsync(string fullTextFilter, Boolean onlyActive, Boolean clear = false)
        {
            // Serializes searches so concurrent calls cannot request the same page or interleave
            // updates to CasesSelector.
            using (await loadCasesSelectorLock.LockAsync())
            {
                if (clear)
                {
                    caseSelectorsCurrentPage = 0;
                }
                // Post-increment sends the current page and advances the counter. After clear,
                // page 0 is requested and the next call without clear asks for page 1.
                var searchParameters = new SearchParameters(caseSelectorsCurrentPage++, casesSelectorItemsForPage, onlyActive, fullTextFilter);

                var result = (await ApiClient.GetInstance().SearchCasesSelectorAsync(searchParameters)).GetPaginatedResult<TelroVo.Legal.Mobile.Models.Case>();
                CasesSelector.UpdateWith(result, clear);
                TotalCasesSelector = result.TotalCount;
                // True only if this page returned items, so an empty page signals the end of
                // paging.
                return result.Items.Any();
            }
        }

        public async Task LoadRecentCasesAsync(Boolean onlyActive)
        {
            // A separate lock from the search, so a recent-cases load and a selector search can
            // run at the same time.
            using (await loadRecentCasesLock.LockAsync())
            {
                var response = await (ApiClient.GetInstance().SearchCasesSelectorGetRecentCasesAsync());
                // The filter only applies when a result exists and only active cases are wanted.
                // Where is lazy, so archived cases are skipped when the sequence is enumerated.
                if (response?.Result != null && onlyActive)
                    response.Result = response.Result.Where(it => it.IsArchived == false);
                RecentCases.UpdateWith(response, true);
                // Counted from the collection after the update, so the total reflects the filtered
                // list rather than a server count.
                TotalRecentCases = RecentCases.Count();
            }
        }
    }
}
