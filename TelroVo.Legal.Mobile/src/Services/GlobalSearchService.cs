/*
 * Runs a global search in two steps per category. GlobalSearchCountAsync asks the API for a count
 * and a temporary id for one category, then stores that id and total in the category's own fields.
 * The category search methods then use the stored id to page through results and feed each page,
 * with its clear flag, into that category's observable collection. Each category keeps its own
 * page counter, id, lock and collection, so the categories only share the authorization service
 * and the API client. The count call must come first; until it succeeds for a category, that
 * category's search clears its collection and returns false.
 */
#nullable disable
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TinyHelpers.Extensions;
using TinyHelpers.Threading;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using TelroVo.Core.Mobile.Abstractions.Services;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Services.Api;

namespace TelroVo.Legal.Mobile.Services
{
    public class GlobalSearchService : WKServiceBase
    {
        /// <summary>
        /// Each search method checks this with its own category key before doing any work, and
        /// returns false without touching its collection when the key is absent.
        /// </summary>
        private readonly IAuthorizationService authorizationService;

        #region Cases

        /// <summary>
        /// Page size sent with every Cases request; the return test of CasesGlobalSearchAsync also
        /// compares against it to decide whether another page may exist.
        /// </summary>
        private readonly int casesItemsPerPage = 25;
        /// <summary>
        /// Zero-based index of the next page to request; a clear resets it to 0 and each completed
        /// load advances it by one.
        /// </summary>
        private int casesCurrentPage = 0;
        /// <summary>
        /// Temporary id returned by the count call for Cases; it stays null until a count for Cases
        /// succeeds.
        /// </summary>
        private string casesGuid = null;

        /// <summary>
        /// Held across reading the page counter, the API call and the increment, so two overlapping
        /// loads cannot request the same page or interleave their collection updates.
        /// </summary>
        private readonly TinyHelpers.Threading.AsyncLock loadCasesLock = new TinyHelpers.Threading.AsyncLock();

        public ObservableCollection<Case> Cases { get; } = new ObservableCollection<Case>();

        #endregion

        #region Identities

        private readonly int identitiesItemsPerPage = 25;
        private int identitiesCurrentPage = 0;
        private string identitiesGuid = null;

        private readonly TinyHelpers.Threading.AsyncLock loadIdentitiesLock = new TinyHelpers.Threading.AsyncLock();

        public ObservableCollection<Identity> Identities { get; } = new ObservableCollection<Identity>();

        #endregion

        #region TasksDeadlines

        private readonly int tasksDeadlinesItemsPerPage = 25;
        private int tasksDeadlinesCurrentPage = 0;
        private string tasksDeadlinesGuid = null;

        private readonly TinyHelpers.Threading.AsyncLock loadTasksDeadlinesLock = new TinyHelpers.Threading.AsyncLock();

        public ObservableCollection<SearchTask> TasksDeadlines { get; } = new ObservableCollection<SearchTask>();

        #endregion

        #region Calendar

        private readonly int calendarItemsPerPage = 25;
        private int calendarCurrentPage = 0;
        private string calendarGuid = null;

        private readonly TinyHelpers.Threading.AsyncLock loadCalendarLock = new TinyHelpers.Threading.AsyncLock();

        public ObservableCollection<Appointment> Appointments { get; } = new ObservableCollection<Appointment>();

        #endregion

        #region Documents

        private readonly int documentItemsPerPage = 25;
        private int documentCurrentPage = 0;
        private string documentGuid = null;

        private readonly TinyHelpers.Threading.AsyncLock loadDocumentLock = new TinyHelpers.Threading.AsyncLock();

        public ObservableCollection<Document> Documents { get; } = new ObservableCollection<Document>();

        #endregion

        /// <summary>
        /// Fallback for a null id in the search methods; it equals the literal they compare
        /// against, so an unset id and that literal take the same early-exit path.
        /// </summary>
        private const string temporaryIdEmpty = "00000000-0000-0000-0000-000000000000";


        public GlobalSearchService(IAuthorizationService authorizationService)
        {
            this.authorizationService = authorizationService;
        }

        /// <summary>
        /// Returns true when the response carries a non-blank TemporaryIds value, false otherwise;
        /// on false, no field changes, so ids from an earlier search stay in place.
        /// </summary>
        public async Task<bool> GlobalSearchCountAsync(GlobalSearchCategory globalSearchCategory, string fullTextFilter, CancellationToken cancellationToken = default)
        {
            var param = new GlobalSearchParameters
            {
                GlobalSearchCategory = globalSearchCategory,
                FullTextFilter = fullTextFilter,
            };

            #region New entities

            var globalSearchResults = await ApiClient
                .GetInstance()
                .GlobalSearchCountByEntityAsync(param, cancellationToken);

            // The null-conditional chain makes a null response or a null Result fall through to
            // return false instead of throwing.
            if (!String.IsNullOrWhiteSpace(globalSearchResults?.Result?.TemporaryIds))
            {
                switch (globalSearchCategory)
                {
                    case GlobalSearchCategory.Cases:
                        casesGuid = globalSearchResults.Result.TemporaryIds;
                        TotalCases = globalSearchResults.Result.Count;
                        break;
                    case GlobalSearchCategory.Identities:
                        identitiesGuid = globalSearchResults.Result.TemporaryIds;
                        TotalIdentities = globalSearchResults.Result.Count;
                        break;
                    case GlobalSearchCategory.Documents:
                        documentGuid = globalSearchResults.Result.TemporaryIds;
                        TotalDocuments = globalSearchResults.Result.Count;
                        break;
                    case GlobalSearchCategory.Calendar:
                        calendarGuid = globalSearchResults.Result.TemporaryIds;
                        TotalAppointments = globalSearchResults.Result.Count;
                        break;
                    case GlobalSearchCategory.TasksAndDeadlines:
                        tasksDeadlinesGuid = globalSearchResults.Result.TemporaryIds;
                        TotalTasksDeadlines = globalSearchResults.Result.Count;
                        break;
                    // These categories store nothing here but still make the method return true,
                    // because the id check has already passed.
                    case GlobalSearchCategory.Timesheets:
                        break;
                    case GlobalSearchCategory.CasesSuggestion:
                        break;
                    case GlobalSearchCategory.IdentitiesSuggestion:
                        break;
                }

                return true;
            }

            #endregion

            return false;
        }

        #region Cases

        private int totalCases;
        /// <summary>
        /// Set first from the count call, then overwritten by the TotalCount of every page that
        /// CasesGlobalSearchAsync loads.
        /// </summary>
        public int TotalCases
        {
            get { return totalCases; }
            set { totalCases = value; }
        }

        /// <summary>
        /// Returns true only when the page came back full and the server total exceeds one page.
        /// With a total of 60, pages 0 and 1 hold 25 items and return true, and page 2 holds 10 and
        /// returns false. With a total of exactly 25, the first page is full, but 25 is not greater
        /// than 25, so it returns false.
        /// </summary>
        public async Task<bool> CasesGlobalSearchAsync(bool clear = false, CancellationToken cancellationToken = default)
        {
            // don't load items when user can't view them
            if (!authorizationService.Contains("Case"))
            {
                return false;
            }

            // These checks run before the lock is taken, so a missing permission or id never waits
            // behind a load in progress.
            if (casesGuid.GetValueOrDefault(temporaryIdEmpty) == "00000000-0000-0000-0000-000000000000")
            {
                Cases.Clear();
                return false;
            }

            using AsyncLock @lock = await loadCasesLock.LockAsync();

            // Resetting under the lock keeps a clearing call from racing with an append that is
            // still running.
            if (clear)
            {
                casesCurrentPage = 0;
            }

            var parameters = new Dictionary<string, string> { { "GlobalSearchGuid", casesGuid } };

            // The current page is sent, and the counter advances only once that page has loaded.
            // After a clear, calls send pages 0, 1, 2 and so on.
            var searchParameters = new SearchParameters(casesCurrentPage, casesItemsPerPage, additionalParams: parameters);

            // If the API call throws, the increment below is skipped, so the next call asks for
            // the same page again.
            var resultpaginated = (await ApiClient.GetInstance().SearchCasesAsync(searchParameters, cancellationToken)).GetPaginatedResult();
            casesCurrentPage++;

            // The clear flag is passed along with the whole paginated result, so a clearing call
            // and an appending call take the same path.
            Cases.UpdateWith(resultpaginated, clear);
            TotalCases = resultpaginated.TotalCount;

            return resultpaginated.Items.Count() == casesItemsPerPage && resultpaginated.TotalCount > casesItemsPerPage;
        }
        #endregion

        #region Identities

        private int totalIdentities;
        public int TotalIdentities
        {
            get { return totalIdentities; }
            set { totalIdentities = value; }
        }

        /// <summary>
        /// Works like CasesGlobalSearchAsync under the "Identities" permission key, including the
        /// rule that the page must be full and the total must exceed one page.
        /// </summary>
        public async Task<bool> IdentitiesGlobalSearchAsync(bool clear = false, CancellationToken cancellationToken = default)
        {
            // don't load items when user can't view them
            if (!authorizationService.Contains("Identities"))
            {
                return false;
            }

            if (identitiesGuid.GetValueOrDefault(temporaryIdEmpty) == "00000000-0000-0000-0000-000000000000")
            {
                Identities.Clear();
                return false;
            }

            using AsyncLock @lock = await loadIdentitiesLock.LockAsync();

            if (clear)
            {
                identitiesCurrentPage = 0;
            }

            // The stored temporary id is the only filter sent; the search terms stay on the server
            // side under that id.
            var parameters = new Dictionary<string, string> { { "GlobalSearchGuid", identitiesGuid } };

            var searchParameters = new SearchParameters(identitiesCurrentPage, identitiesItemsPerPage, additionalParams: parameters);

            var resultpaginated = (await ApiClient.GetInstance().SearchIdentitiesAsync(searchParameters, cancellationToken)).GetPaginatedResult();
            identitiesCurrentPage++;

            Identities.UpdateWith(resultpaginated, clear);
            TotalIdentities = resultpaginated.TotalCount;

            return resultpaginated.Items.Count() == identitiesItemsPerPage && resultpaginated.TotalCount > identitiesItemsPerPage;
        }

        #endregion

        #region TasksDeadlines

        private int totalTasksDeadlines;
        public int TotalTasksDeadlines
        {
            get { return totalTasksDeadlines; }
            set { totalTasksDeadlines = value; }
        }

        /// <summary>
        /// Pages through tasks and deadlines with the newest due date first; the return rule is the
        /// same as for Cases.
        /// </summary>
        public async Task<bool> TasksDeadlinesGlobalSearchAsync(bool clear = false, CancellationToken cancellationToken = default)
        {
            // don't load items when user can't view them
            if (!authorizationService.Contains("TasksAndDeadlines"))
            {
                return false;
            }

            if (tasksDeadlinesGuid.GetValueOrDefault(temporaryIdEmpty) == "00000000-0000-0000-0000-000000000000")
            {
                TasksDeadlines.Clear();
                return false;
            }

            using AsyncLock @lock = await loadTasksDeadlinesLock.LockAsync();

            if (clear)
            {
                tasksDeadlinesCurrentPage = 0;
            }

            var parameters = new Dictionary<string, string> { { "GlobalSearchGuid", tasksDeadlinesGuid } };

            // A fixed sort is sent on every page, so the page boundaries stay consistent from one
            // call to the next.
            var sorts = new List<SortCondition>();
            sorts.Add(new SortCondition("DueDate", SortOrder.Descending, false));

            var searchParameters = new SearchParameters(tasksDeadlinesCurrentPage, tasksDeadlinesItemsPerPage, sort: sorts, additionalParams: parameters);

            var resultpaginated = (await ApiClient.GetInstance().SearchTasksDeadlinesWithCaseAsync(searchParameters, cancellationToken)).GetPaginatedResult();
            tasksDeadlinesCurrentPage++;

            TasksDeadlines.UpdateWith(resultpaginated, clear);
            TotalTasksDeadlines = resultpaginated.TotalCount;

            return resultpaginated.Items.Count() == tasksDeadlinesItemsPerPage && resultpaginated.TotalCount > tasksDeadlinesItemsPerPage;
        }

        #endregion

        #region Calendar

        private int totalAppointments;
        public int TotalAppointments
        {
            get { return totalAppointments; }
            set { totalAppointments = value; }
        }

        /// <summary>
        /// Unlike Cases, this returns true whenever the page has any item. With a total of 50,
        /// pages 0 and 1 each return true, and a third call fetches an empty page 2 and returns
        /// false.
        /// </summary>
        public async Task<bool> CalendarGlobalSearchAsync(bool clear = false, CancellationToken cancellationToken = default)
        {
            // don't load items when user can't view them
            if (!authorizationService.Contains("AppointmentAndHearings"))
            {
                return false;
            }

            if (calendarGuid.GetValueOrDefault(temporaryIdEmpty) == "00000000-0000-0000-0000-000000000000")
            {
                Appointments.Clear();
                return false;
            }

            using AsyncLock @lock = await loadCalendarLock.LockAsync();

            if (clear)
            {
                calendarCurrentPage = 0;
            }

            var parameters = new Dictionary<string, string> { { "GlobalSearchGuid", calendarGuid } };

            var sorts = new List<SortCondition>();
            // Sorted by start time, newest first, for every page.
            sorts.Add(new SortCondition("StartingDateTime", SortOrder.Descending, false));

            var searchParameters = new SearchParameters(calendarCurrentPage, calendarItemsPerPage, sort: sorts, additionalParams: parameters);

            var resultpaginated = (await ApiClient.GetInstance().SearchAllAppointmentsAsync(searchParameters, cancellationToken)).GetPaginatedResult();
            calendarCurrentPage++;

            // Only the items are passed here, not the paginated result as in Cases; the clear flag
            // still decides the mode.
            Appointments.UpdateWith(resultpaginated.Items, clear);
            TotalAppointments = resultpaginated.TotalCount;

            // A full last page still reports true, so callers make one extra request to get an
            // empty page before they stop.
            return resultpaginated.Items.Any();
        }

        #endregion Calendar

        #region Documents

        private int totalDocuments;
        public int TotalDocuments
        {
            get { return totalDocuments; }
            set { totalDocuments = value; }
        }

        /// <summary>
        /// Pages through documents, most recently modified first, and uses the same any-items
        /// return rule as CalendarGlobalSearchAsync.
        /// </summary>
        public async Task<bool> DocumentGlobalSearchAsync(bool clear = false, CancellationToken cancellationToken = default)
        {
            // don't load items when user can't view them
            if (!authorizationService.Contains("Documents"))
            {
                return false;
            }

            // When no document search id is stored, the list is emptied so results from an earlier
            // search do not stay visible.
            if (documentGuid.GetValueOrDefault(temporaryIdEmpty) == "00000000-0000-0000-0000-000000000000")
            {
                Documents.Clear();
                return false;
            }

            using AsyncLock @lock = await loadDocumentLock.LockAsync();

            if (clear)
            {
                documentCurrentPage = 0;
            }

            var sorts = new List<SortCondition>();
            sorts.Add(new SortCondition("LastModifiedDate", SortOrder.Descending, false));

            var parameters = new Dictionary<string, string> { { "GlobalSearchGuid", documentGuid } };

            var searchParameters = new SearchParameters(documentCurrentPage, documentItemsPerPage, sort: sorts, additionalParams: parameters);

            var resultpaginated = (await ApiClient.GetInstance().SearchAllDocumentsAsync(searchParameters, cancellationToken)).GetPaginatedResult();
            // Advanced only after the request completes, under the lock, so a failed request
            // leaves the counter on the same page for a retry.
            documentCurrentPage++;

            Documents.UpdateWith(resultpaginated.Items, clear);
            TotalDocuments = resultpaginated.TotalCount;

            return resultpaginated.Items.Any();
        }
        #endregion

    }
}
