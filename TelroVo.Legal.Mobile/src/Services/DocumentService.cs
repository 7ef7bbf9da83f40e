/*
 * Wraps calls on the ApiClient.GetInstance() singleton for follow-ups, documents and folders, and
 * keeps three paged lists as observable collections with their totals. Each stateful search checks
 * a permission key on the authorization service, may reset its page counter, then under an async
 * lock requests the next page, merges it into its collection, stores the total and reports whether
 * another page may follow. SearchFoldersAndDocumentsAsync and SearchFoldersAsync share one
 * counter, one lock and one collection, so interleaving them advances the same paging. The
 * remaining methods forward a single request and return the response or its Result.
 */
namespace TelroVo.Legal.Mobile.Services
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using TinyHelpers.Threading;
    using TelroVo.Core.Mobile.Abstractions.Extensions;
    using TelroVo.Core.Mobile.Abstractions.Services;
    using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
    using TelroVo.Core.Mobile.Abstractions.Services.Remote;
    using TelroVo.Legal.Mobile.Models;
    using TelroVo.Legal.Mobile.Models.Documents;
    using TelroVo.Legal.Mobile.Models.FollowUps;
    using TelroVo.Legal.Mobile.Services.Api;
    using Xamarin.Essentials;

    /// <summary>
    /// Paging state lives in instance fields, so one instance must be kept across calls for "load
    /// more" to continue where the previous page ended.
    /// </summary>
    public class DocumentService : WKServiceBase
    {
        #region Fields
        private readonly IAuthorizationService authorizationService;
        /// <summary>
        /// Zero-based index of the next page to request; each search advances it by one and resets
        /// it to 0 when called with clear set.
        /// </summary>
        private int followsAssignedToMeCurrentPage;
        private int followsCreateByMeCurrentPage;
        private int foldersAndDocumentCurrentPage;
        #endregion

        #region Properties
        /// <summary>
        /// Page size is read from the base class on every use, so all three lists page by the same
        /// count.
        /// </summary>
        private int followsAssignedToMeItemsForPage => base.ItemsForPagination;
        public int TotalFollowsAssignedToMe { get; set; }
        public ObservableCollection<FollowUp> FollowsAssignedToMe { get; } = new ObservableCollection<FollowUp>();
        /// <summary>
        /// Serializes the build-request, merge and total-update steps of one follow-up list so
        /// overlapping calls take turns rather than interleaving their awaits.
        /// </summary>
        private readonly AsyncLock loadFollowsAssignedToMeLock = new AsyncLock();

        private int followsCreateByMeItemsForPage => base.ItemsForPagination;
        public int TotalFollowsCreateByMe { get; set; }
        public ObservableCollection<FollowUp> FollowsCreateByMe { get; } = new ObservableCollection<FollowUp>();
        private readonly AsyncLock loadFollowsCreateByMeLock = new AsyncLock();

        private int foldersAndDocumentItemsForPage => base.ItemsForPagination;
        public int TotalFoldersAndDocuments { get; set; }
        public ObservableCollection<FolderAndDocument> FoldersAndDocuments { get; } = new ObservableCollection<FolderAndDocument>();
        /// <summary>
        /// One lock guards both folder searches, since they write the same counter and collection.
        /// </summary>
        public readonly AsyncLock loadFoldersAndDocumentsLock = new AsyncLock();
        #endregion

        #region Constructors
        public DocumentService(IAuthorizationService authorizationService)
        {
            this.authorizationService = authorizationService;
        }
        #endregion

        #region Methods

        #region Follow-ups
        /// <summary>
        /// Stateless search: the caller supplies page and size, no sort is sent, no permission is
        /// checked and no collection is touched.
        /// </summary>
        public async Task<PaginatedResult<FollowUp>> SearchFollowUpsAsync(int currentPage, int offset, FollowUpStatusFilter statusFilter, FollowUpUrgentFilter urgentFilter, FollowUpCategoryFilter categoryFilter, string fullTextFilter)
        {
            var followUpSearchParameters = new FollowUpSearchParameters(currentPage, offset, statusFilter, urgentFilter, categoryFilter, fullTextFilter, null);
            var response = await ApiClient.GetInstance().SearchFollowUpsAsync(followUpSearchParameters);

            // The flag passed to GetPaginatedResult is true only when the first page was
            // requested.
            return response.GetPaginatedResult(currentPage == 0);
        }

        /// <summary>
        /// Returns false without any request when the "FollowUp" key is missing; otherwise loads
        /// the next page, newest assignment first, and returns whether more pages are likely.
        /// </summary>
        public async Task<bool> SearchFollowUpsCreateByMeAsync(FollowUpStatusFilter statusFilter, FollowUpUrgentFilter urgentFilter, FollowUpCategoryFilter categoryFilter, string fullTextFilter, bool clear = false)
        {
            if (authorizationService.Contains("FollowUp") == false)
            {
                return false;
            }

            if (clear)
            {
                // The reset happens before the lock is taken.
                followsCreateByMeCurrentPage = 0;
            }

            using (await loadFollowsCreateByMeLock.LockAsync())
            {
                var sortConditions = new List<SortCondition>();
                sortConditions.Add(new SortCondition("AssignmentDate", SortOrder.Descending, false));

                // Post-increment sends the current page and then advances, e.g. counter 0 requests
                // page 0 and leaves 1; the counter is already advanced if the request then throws.
                var followUpSearchParameters = new FollowUpSearchParameters(followsCreateByMeCurrentPage++, followsCreateByMeItemsForPage, statusFilter, urgentFilter, categoryFilter, fullTextFilter, sortConditions);
                var response = await ApiClient.GetInstance().SearchFollowUpsAsync(followUpSearchParameters);
                var paginatedResult = response.GetPaginatedResult();

                // The clear flag is handed on to the merge together with the page.
                FollowsCreateByMe.UpdateWith(paginatedResult, clear);

                TotalFollowsCreateByMe = paginatedResult.TotalCount;

                // With a page size of 20: 20 items and a total of 45 give true, 12 items give
                // false, and a total of exactly 20 gives false. The total is compared with one
                // page size, not with items loaded, so a full last page still returns true and the
                // next call, with zero items, returns false.
                return paginatedResult.Items.Count() == followsCreateByMeItemsForPage && paginatedResult.TotalCount > followsCreateByMeItemsForPage;
            }
        }

        /// <summary>
        /// Same flow as the other follow-up search, but with its own counter, lock, collection and
        /// total.
        /// </summary>
        public async Task<bool> SearchFollowUpsAssignedToMeAsync(FollowUpStatusFilter statusFilter, FollowUpUrgentFilter urgentFilter, FollowUpCategoryFilter categoryFilter, string fullTextFilter, bool clear = false)
        {
            if (authorizationService.Contains("FollowUp") == false)
            {
                return false;
            }

            if (clear)
            {
                followsAssignedToMeCurrentPage = 0;
            }

            using (await loadFollowsAssignedToMeLock.LockAsync())
            {
                var sortConditions = new List<SortCondition>();
                sortConditions.Add(new SortCondition("AssignmentDate", SortOrder.Descending, false));

                var followUpSearchParameters = new FollowUpSearchParameters(followsAssignedToMeCurrentPage++, followsAssignedToMeItemsForPage, statusFilter, urgentFilter, categoryFilter, fullTextFilter, sortConditions);
                var response = await ApiClient.GetInstance().SearchFollowUpsAsync(followUpSearchParameters);
                var paginatedResult = response.GetPaginatedResult();

                FollowsAssignedToMe.UpdateWith(paginatedResult, clear);

                TotalFollowsAssignedToMe = paginatedResult.TotalCount;

                // Same more-pages rule: a full page and a total larger than one page.
                return paginatedResult.Items.Count() == followsAssignedToMeItemsForPage && paginatedResult.TotalCount > followsAssignedToMeItemsForPage;
            }
        }

        /// <summary>
        /// When the response has no Result, a new list holding an empty FollowUpAction is returned,
        /// so callers never receive null from here.
        /// </summary>
        public async Task<FollowUpActionList> GetFollowUpActionsAsync(DocumentTypology documentTypology, long? followUpId = null)
        {
            var result = await ApiClient.GetInstance().GetFollowUpActionsAsync(documentTypology, followUpId);
            var followUpList = result.Result;

            if (followUpList == null)
            {
                followUpList = new FollowUpActionList();
                followUpList.FollowUp = new FollowUpAction();
            }

            return followUpList;
        }

        /// <summary>
        /// These three pass-throughs do no permission check and return the raw ApiResponse for the
        /// caller to inspect.
        /// </summary>
        public async Task<ApiResponse> SaveFollowUpAsync(FollowUpAction followUp)
        {
            return await ApiClient.GetInstance().SaveFollowUpAsync(followUp);
        }

        public async Task<ApiResponse> DeleteFollowUpAsync(long followUpId)
        {
            return await ApiClient.GetInstance().DeleteFollowUpAsync(followUpId);
        }

        public async Task<ApiResponse> SetFollowUpAsCompletedAsync(long followUpId)
        {
            return await ApiClient.GetInstance().SetFollowUpAsCompletedAsync(followUpId);
        }
        #endregion

        #region Document
        /// <summary>
        /// The cancellation token is passed on to the upload.
        /// </summary>
        public async Task<ApiResponse<Document>> UploadDocumentAsync(UploadDocumentDTO inputContent, FileResult fileResult, CancellationToken cancellationToken = default)
        {
            return await ApiClient.GetInstance().UploadDocumentAsync(inputContent, fileResult, cancellationToken);
        }

        /// <summary>
        /// Only Result is returned; the rest of the response is dropped.
        /// </summary>
        public async Task<Document> GetDocumentInfoAsync(long docId)
        {
            var response = await ApiClient.GetInstance().GetDocumentInfoAsync(docId);

            return response.Result;
        }

        public async Task<DocumentPropertiesForm> GetDocumentPropertiesAsync(long docId)
        {
            var response = await ApiClient.GetInstance().GetDocumentPropertiesAsync(docId);
            return response.Result;
        }

        public async Task<ApiResponse> UpdateDocumentPropertiesAsync(DocumentPropertiesBase documentProperties)
        {
            return await ApiClient.GetInstance().UpdateDocumentPropertiesAsync(documentProperties);
        }
        #endregion

        #region Folders & Documents
        /// <summary>
        /// Empties the collection only; the page counter and total keep their values until a search
        /// runs with clear set.
        /// </summary>
        public async Task ClearSearchFolderAndDocumentsAsync()
        {
            FoldersAndDocuments.Clear();
            await Task.CompletedTask;
        }

        /// <summary>
        /// Requires the "Documents" key; otherwise follows the same page, merge and more-pages flow
        /// as the follow-up searches, filtered by case, virtual folder and optional search text.
        /// </summary>
        public async Task<bool> SearchFoldersAndDocumentsAsync(long caseId, long? virtualFolderId, ItemFilter<SortPropertyOrder> propertyOrder, bool clear = false, string searchText = null)
        {
            if (authorizationService.Contains("Documents") == false)
            {
                return false;
            }

            if (clear)
            {
                foldersAndDocumentCurrentPage = 0;
            }

            using (await loadFoldersAndDocumentsLock.LockAsync())
            {
                // Sorting by name is ascending by title; any other choice sorts by
                // "lastModifiedDate" with the newest first.
                var sortCondition = propertyOrder.Value switch
                {
                    SortPropertyOrder.Name => new SortCondition(nameof(FolderAndDocument.Title), SortOrder.Ascending, false),
                    _ => new SortCondition("lastModifiedDate", SortOrder.Descending, false),
                };

                // The single sort condition is attached to the parameters, and the counter
                // advances as the page number is read.
                var searchParameters = new SearchParameters(foldersAndDocumentCurrentPage++, foldersAndDocumentItemsForPage, caseId, virtualFolderId, searchText) { SortConditions = new List<SortCondition> { sortCondition } };
                var response = await ApiClient.GetInstance().SearchFoldersAndDocumentsAsync(searchParameters, true);
                var paginatedResult = response.GetPaginatedResult();
                // Only the items are merged here, together with the clear flag.
                FoldersAndDocuments.UpdateWith(paginatedResult.Items, clear);

                TotalFoldersAndDocuments = paginatedResult.TotalCount;

                // Example with a page size of 20: 20 items and a total of 21 return true; 19 items
                // return false.
                return paginatedResult.Items.Count() == foldersAndDocumentItemsForPage && paginatedResult.TotalCount > foldersAndDocumentItemsForPage;
            }
        }

        /// <summary>
        /// Same as SearchFoldersAndDocumentsAsync but calls the folder-only endpoint; its pages
        /// land in the same collection and advance the same counter.
        /// </summary>
        public async Task<bool> SearchFoldersAsync(long caseId, long? virtualFolderId, ItemFilter<SortPropertyOrder> propertyOrder, bool clear = false, string searchText = null)
        {
            if (authorizationService.Contains("Documents") == false)
            {
                return false;
            }

            if (clear)
            {
                foldersAndDocumentCurrentPage = 0;
            }

            using (await loadFoldersAndDocumentsLock.LockAsync())
            {
                // Sorting by name is ascending by title; any other choice sorts by
                // "lastModifiedDate" with the newest first.
                var sortCondition = propertyOrder.Value switch
                {
                    SortPropertyOrder.Name => new SortCondition(nameof(FolderAndDocument.Title), SortOrder.Ascending, false),
                    _ => new SortCondition("lastModifiedDate", SortOrder.Descending, false),
                };

                var searchParameters = new SearchParameters(foldersAndDocumentCurrentPage++, foldersAndDocumentItemsForPage, caseId, virtualFolderId, searchText) { SortConditions = new List<SortCondition> { sortCondition } };
                var response = await ApiClient.GetInstance().SearchFoldersAsync(searchParameters);
                var paginatedResult = response.GetPaginatedResult();
                FoldersAndDocuments.UpdateWith(paginatedResult.Items, clear);

                TotalFoldersAndDocuments = paginatedResult.TotalCount;

                return paginatedResult.Items.Count() == foldersAndDocumentItemsForPage && paginatedResult.TotalCount > foldersAndDocumentItemsForPage;
            }
        }

        /// <summary>
        /// Asks for page 0 with a size of 1, empty search text and no sort, and returns the first
        /// item or null; null is also returned when the "Documents" key is missing.
        /// </summary>
        public async Task<FolderAndDocument> SearchRootFoldersAsync(long caseId, long folderId = 0)
        {
            if (authorizationService.Contains("Documents"))
            {
                // The folderId defaults to 0 and is sent as the virtual folder id.
                var searchParameters = new SearchParameters(0, 1, caseId, folderId, string.Empty);
                var response = await ApiClient.GetInstance().SearchFoldersAsync(searchParameters);
                var paginatedResult = response.GetPaginatedResult();

                if (paginatedResult.Items.Count() > 0)
                    return paginatedResult.Items.ElementAt(0);
                else
                    return null;
            }

            return null;
        }

        /// <summary>
        /// Returns the full response, so the caller checks success and reads Result itself.
        /// </summary>
        public async Task<ApiResponse<FolderAndDocument>> GetFolderByidAsync(long id)
        {
            return await ApiClient.GetInstance().GetFolderByid(id);
        }
        #endregion

        #endregion
    }
}
