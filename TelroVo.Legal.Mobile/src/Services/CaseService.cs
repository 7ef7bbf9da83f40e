/*
 * Loads a case and its related lists from the remote API through ApiClient.GetInstance() and keeps
 * each list in a public ObservableCollection with a matching total, which bound views read after a
 * search call. Paged searches share one pattern: take that list's AsyncLock, reset its page
 * counter when clear is true, request the current page while post-incrementing the counter, pass
 * the result and clear to UpdateWith, and store the server's TotalCount. The "recent" variants
 * always request page 0 with three items. Many searches first check a named permission through the
 * authorization service and return false, or leave state untouched, when it is missing. Documents
 * are downloaded into the cache directory before they are shared, opened or previewed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using TelroVo.Core.Mobile.Abstractions.Models.Common;
using TelroVo.Core.Mobile.Abstractions.Services;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Core.Mobile.Abstractions.Services.Remote;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Services.Api;
using TinyHelpers.Extensions;
using TinyHelpers.Threading;
using Xamarin.Essentials;
using Device = Xamarin.Forms.Device;

namespace TelroVo.Legal.Mobile.Services
{
    /// <summary>
    /// One instance keeps per-list page counters and collections across calls, so successive
    /// searches on the same list continue from where the previous one stopped until a call passes
    /// clear.
    /// </summary>
    [WKService(ServiceLifetime.Scoped)]
    public class CaseService : WKServiceBase
    {
        #region Attributes

        /// <summary>
        /// Used only to look up the localized title shown when sharing a document.
        /// </summary>
        private readonly ITranslationService translationService;
        /// <summary>
        /// Holds the permission names checked before loading hearings, documents, parties,
        /// appointments, tasks and the financial overview.
        /// </summary>
        private readonly IAuthorizationService authorizationService;
        /// <summary>
        /// Receives the cached file path and title when a document is shared.
        /// </summary>
        private readonly ShareService shareService;

        #endregion

        #region Cases Properties
        /// <summary>
        /// Zero-based page that the next SearchCasesAsync call requests; it advances after every
        /// request and returns to 0 when clear is true. Open cases keep their own counter, so the
        /// two lists page independently.
        /// </summary>
        private int casesCurrentPage = 0;
        private int casesOpenCurrentPage = 0;

        /// <summary>
        /// Page size comes from the base class on every read, so all full-size lists share the same
        /// paging.
        /// </summary>
        private int casesItemsForPage => ItemsForPagination;

        /// <summary>
        /// Holds the server total after SearchCasesAsync, but the local collection count after
        /// LoadRecentCasesAsync.
        /// </summary>
        public int TotalCases { get; set; } = 0;

        public int TotalCasesOpen { get; set; } = 0;

        /// <summary>
        /// Filled both by SearchCasesAsync and by LoadRecentCasesAsync, so whichever ran last
        /// decides its contents.
        /// </summary>
        public ObservableCollection<Case> Cases { get; } = new ObservableCollection<Case>();

        public ObservableCollection<Case> CasesOpen { get; } = new ObservableCollection<Case>();

        /// <summary>
        /// Refilled as a whole by every GetSubCaseDetailsAsync call.
        /// </summary>
        public ObservableCollection<Case> SubCases { get; } = new ObservableCollection<Case>();

        /// <summary>
        /// Each lock serializes calls for one list, so overlapping requests cannot read the same
        /// page counter or write the same collection at once.
        /// </summary>
        private readonly AsyncLock loadCasesLock = new AsyncLock();
        private readonly AsyncLock loadCasesOpenLock = new AsyncLock();
        private readonly AsyncLock loadRecentCasesLock = new AsyncLock();

        #endregion

        #region Hearings Properties

        public ObservableCollection<Appointment> Hearings { get; } = new ObservableCollection<Appointment>();
        /// <summary>
        /// -1 means no hearing is selected; ResetHearings restores it and
        /// UpdateSelectedHearingsAsync sets it to a position in Hearings.
        /// </summary>
        public int HearingSelectedIndex { get; set; } = -1;

        #endregion

        #region Notes Properties

        private int notesCurrentPage = 0;
        private int notesItemsForPage => ItemsForPagination;
        public int TotalNotes { get; set; } = 0;
        public int TotalRecentNotes { get; set; } = 0;
        public ObservableCollection<CaseNote> Notes { get; } = new ObservableCollection<CaseNote>();
        private readonly AsyncLock loadNotesLock = new AsyncLock();

        /// <summary>
        /// Only read here and never advanced, so recent notes always come from the first page.
        /// </summary>
        private int recentNotesCurrentPage = 0;
        /// <summary>
        /// Overview panels show at most three recent notes.
        /// </summary>
        private readonly int recentNotesItemsForPage = 3;
        public ObservableCollection<CaseNote> RecentNotes { get; } = new ObservableCollection<CaseNote>();
        private readonly AsyncLock loadRecentNotesLock = new AsyncLock();
        #endregion

        #region Documents Properties

        private int documentsCurrentPage = 0;
        /// <summary>
        /// Fixed at 0, so recent documents are always the first page of three, newest first.
        /// </summary>
        private readonly int recentDocumentsCurrentPage = 0;

        private int documentsItemsForPage => ItemsForPagination;
        public int TotalDocuments { get; set; } = 0;
        public int TotalRecentDocuments { get; set; } = 0;

        public ObservableCollection<Document> Documents { get; } = new ObservableCollection<Document>();
        public readonly AsyncLock loadDocumentsLock = new AsyncLock();

        private readonly int recentDocumentsItemsForPage = 3;
        public ObservableCollection<Document> RecentDocuments { get; } = new ObservableCollection<Document>();
        #endregion

        #region ClientContacts Properties

        private readonly int recentClientContactsCurrentPage = 0;

        /// <summary>
        /// Replaced as a whole on each permitted SearchClientContactsAsync call; it stays null
        /// until the first such call.
        /// </summary>
        public IEnumerable<RootTreeViewItemBase<IdentityParty>> ClientContacts { get; set; }
        public int TotalClientContacts { get; set; } = 0;

        private readonly AsyncLock loadClientContactsLock = new AsyncLock();

        private readonly int recentClientContactsItemsForPage = 3;
        public int TotalRecentClientContacts { get; set; } = 0;
        public ObservableCollection<User> RecentClientContacts { get; } = new ObservableCollection<User>();
        private readonly AsyncLock loadRecentClientContactsLock = new AsyncLock();
        #endregion

        #region Upcoming Appointments Properties

        private int upcomingAppointmentsCurrentPage = 0;
        private readonly int recentUpcomingAppointmentsCurrentPage = 0;
        private int upcomingAppointmentsItemsForPage => ItemsForPagination;
        public int TotalUpcomingAppointments { get; set; } = 0;
        public int TotalRecentUpcomingAppointments { get; set; } = 0;

        public ObservableCollection<Appointment> UpcomingAppointments { get; } = new ObservableCollection<Appointment>();
        private readonly AsyncLock loadUpcomingAppointmentsLock = new AsyncLock();

        private readonly int recentUpcomingAppointmentsItemsForPage = 3;
        public ObservableCollection<Appointment> RecentUpcomingAppointments { get; } = new ObservableCollection<Appointment>();
        private readonly AsyncLock loadRecentUpcomingAppointmentsLock = new AsyncLock();
        #endregion

        #region TasksDeadlines Properties

        /// <summary>
        /// Page counter for tasks scoped to one case; the general list below pages independently
        /// with its own counter and lock.
        /// </summary>
        private int tasksDeadlinesCurrentPage = 0;

        private int tasksDeadlinesGeneralCurrentPage = 0;
        private readonly int recentTasksDeadlinesCurrentPage = 0;

        private int tasksDeadlinesItemsForPage => ItemsForPagination;
        public int TotalTasksDeadlines { get; set; } = 0;

        private int tasksDeadlinesGeneralItemsForPage => ItemsForPagination;
        public int TasksDeadlinesGeneralTotalCount { get; set; } = 0;
        public int TotalRecentTasksDeadlines { get; set; } = 0;

        public ObservableCollection<Appointment> TasksDeadlines { get; } = new ObservableCollection<Appointment>();
        private readonly AsyncLock loadTasksDeadlinesLock = new AsyncLock();
        public ObservableCollection<SearchTask> TasksDeadlinesGeneral { get; } = new ObservableCollection<SearchTask>();
        private readonly AsyncLock loadTasksDeadlinesGeneralLock = new AsyncLock();

        /// <summary>
        /// Recent tasks are limited to three and always read from page 0.
        /// </summary>
        private readonly int recentTasksDeadlinesItemsForPage = 3;
        public ObservableCollection<Appointment> RecentTasksDeadlines { get; } = new ObservableCollection<Appointment>();
        #endregion

        #region OfficeMembers

        /// <summary>
        /// Office members and general identities keep separate counters, so paging one search never
        /// moves the other.
        /// </summary>
        private int officeMembersCurrentPage = 0;

        private int officeMembersItemsForPage => ItemsForPagination;
        public int TotalOfficeMembers { get; set; } = 0;

        private readonly AsyncLock loadOfficeMembersLock = new AsyncLock();
        public ObservableCollection<Identity> OfficeMembers { get; } = new ObservableCollection<Identity>();

        #endregion

        #region Identities

        private int identitiesCurrentPage = 0;

        private int identitiesItemsForPage => ItemsForPagination;
        public int TotalIdentities { get; set; } = 0;

        private readonly AsyncLock loadIdentitiesLock = new AsyncLock();
        public ObservableCollection<Identity> Identities { get; } = new ObservableCollection<Identity>();

        #endregion

        #region Identity Groups

        /// <summary>
        /// Page counter for group searches, reset by SearchGroupsAsync when clear is true.
        /// </summary>
        private int identitiesGroupCurrentPage = 0;

        private int identityGroupsItemsForPage => ItemsForPagination;
        public int TotalIdentityGroups { get; set; } = 0;


        private readonly AsyncLock loadIdentityGroupsLock = new AsyncLock();
        public ObservableCollection<IdentityGroup> IdentityGroups { get; } = new ObservableCollection<IdentityGroup>();

        #endregion


        #region Constructors

        /// <summary>
        /// Stores the injected services; remote calls go through the static ApiClient instance
        /// rather than an injected client.
        /// </summary>
        public CaseService(ITranslationService translationService, ShareService shareService, IAuthorizationService authorizationService)
        {
            this.translationService = translationService;
            this.shareService = shareService;
            this.authorizationService = authorizationService;
        }

        #endregion

        #region Methods Cases
        /// <summary>
        /// Loads the next page of all cases, not only open ones, matching fullTextFilter, and
        /// returns whether that page held any items.
        /// </summary>
        public async Task<bool> SearchCasesAsync(string fullTextFilter, bool clear = false)
        {
            using (await loadCasesLock.LockAsync())
            {
                // The reset happens inside the lock, so a concurrent page load cannot advance the
                // counter between the reset and the request.
                if (clear)
                {
                    casesCurrentPage = 0;
                }

                // Post-increment sends the current value and then advances it: after clear the
                // request asks for page 0 and the counter becomes 1, so the next call without
                // clear asks for page 1.
                var searchParameters = new CaseSearchParameters(showOpenCases: false, currentPage: casesCurrentPage++, itemsForPage: casesItemsForPage, fullTextFilter);

                var cases = (await ApiClient.GetInstance().SearchCasesAsync(searchParameters)).GetPaginatedResult<Case>();
                Cases.UpdateWith(cases, clear);
                TotalCases = cases.TotalCount;

                // True for any non-empty page. With 45 matches and 20 per page, pages 0, 1 and 2
                // return true (20, 20 and 5 items) and page 3 returns false.
                return cases.Items.Any();
            }
        }

        public async Task<bool> SearchCasesOpenAsync(string fullTextFilter, bool clear = false)
        {
            // The using declaration holds the lock until the method returns, including across the
            // awaited request.
            using var lockOpen = await loadCasesOpenLock.LockAsync();

            if (clear)
            {
                casesOpenCurrentPage = 0;
            }

            var searchParameters = new CaseSearchParameters(showOpenCases: true, currentPage: casesOpenCurrentPage++, itemsForPage: casesItemsForPage, fullTextFilter);

            var cases = (await ApiClient.GetInstance().SearchCasesAsync(searchParameters)).GetPaginatedResult<Case>();
            CasesOpen.UpdateWith(cases, clear);
            TotalCasesOpen = cases.TotalCount;

            return cases.Items.Any();
        }

        /// <summary>
        /// Fills the shared Cases collection from the recent-cases endpoint without paging and
        /// without touching casesCurrentPage.
        /// </summary>
        public async Task LoadRecentCasesAsync(bool clear = false)
        {
            using (await loadRecentCasesLock.LockAsync())
            {
                var response = await ApiClient.GetInstance().GetRecentCasesAsync();
                Cases.UpdateWith(response, clear);
                // The count is taken after UpdateWith, so it reflects what is in the collection
                // rather than a server total.
                TotalCases = Cases.Count;
            }
        }

        /// <summary>
        /// checkPermissions is passed straight to the API; the result is returned without touching
        /// any local list.
        /// </summary>
        public async Task<Case> GetCaseAsync(long caseId, bool checkPermissions = true)
        {
            var response = await ApiClient.GetInstance().GetCaseAsync(caseId, checkPermissions);
            return response.Result;
        }

        public async Task<CaseDetails> GetCaseDetailsAsync(long caseId)
        {
            var response = await ApiClient.GetInstance().GetCaseDetailsAsync(caseId);
            return response.Result;
        }

        /// <summary>
        /// Returns nothing; it refills SubCases with the subcases for caseId and groupId, passing
        /// true to UpdateWith.
        /// </summary>
        public async Task GetSubCaseDetailsAsync(long caseId, Guid groupId)
        {

            var response = await ApiClient.GetInstance().GetSubCasesAsync(caseId, groupId);
            SubCases.UpdateWith(response, true);
        }

        public void ResetHearings()
        {
            HearingSelectedIndex = -1;
            Hearings.Clear();
        }

        /// <summary>
        /// Loads the hearings of a case only when the AppointmentAndHearings permission is present;
        /// any exception is logged and swallowed, so callers never see a failure.
        /// </summary>
        public async Task GetHearingsAsync(long caseId, bool clear)
        {
            try
            {
                if (authorizationService.Contains("AppointmentAndHearings"))
                {
                    // The request runs before the reset, so the previous hearings stay visible
                    // while it is awaited.
                    var response = await ApiClient.GetInstance().GetHearingsAsync(caseId);

                    if (clear)
                    {
                        // ResetHearings also sets HearingSelectedIndex back to -1, so a fresh load
                        // never keeps a stale selection.
                        ResetHearings();
                    }

                    // A null or empty result skips the update, so with clear set the list stays
                    // empty after the reset; without clear the previous hearings remain.
                    if (response?.Result?.Any() ?? false)
                    {
                        Hearings.UpdateWith(response, clear);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "Unexpected error while trying to get hearings index");
            }
        }

        /// <summary>
        /// Selects the next upcoming hearing or, when none is left, the most recent past one;
        /// nothing happens when Hearings is empty.
        /// </summary>
        public async Task UpdateSelectedHearingsAsync()
        {
            if (Hearings?.Any() ?? false)
            {
                try
                {
                    // Waits half a second before reading Hearings and picking the selection.
                    await Task.Delay(500);
                    // Sorting is applied only to a copy for the search. With hearings yesterday,
                    // tomorrow and next week, tomorrow is picked as the earliest one still after
                    // DateTime.Now.
                    var currentAppointment = Hearings.OrderBy(ot => ot.StartingDateTime).FirstOrDefault(it => it.StartingDateTime > DateTime.Now);
                    if (currentAppointment is not null)
                    {
                        // IndexOf searches the unsorted collection, so the index matches the order
                        // in which the hearings are displayed.
                        HearingSelectedIndex = Hearings.IndexOf(currentAppointment);
                    }
                    else
                    {
                        // Reached only when every hearing is at or before now; the latest of them
                        // is chosen, and the index is left unchanged if none qualifies.
                        var prevAppointment = Hearings.OrderByDescending(ot => ot.StartingDateTime).FirstOrDefault(it => it.StartingDateTime <= DateTime.Now);
                        if (prevAppointment is not null)
                        {
                            HearingSelectedIndex = Hearings.IndexOf(prevAppointment);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogError(ex, "Unexpected error while trying to get hearings index");
                }
            }
        }
        #endregion

        #region Methods Notes

        /// <summary>
        /// Loads the next page of notes for caseId and returns whether another page may exist.
        /// </summary>
        public async Task<bool> SearchNotesAsync(long caseId, bool clear = false)
        {
            if (clear)
            {
                notesCurrentPage = 0;
            }

            using (await loadNotesLock.LockAsync())
            {
                var searchParameters = new SearchParameters(currentPage: notesCurrentPage++, itemsForPage: notesItemsForPage);

                var notes = (await ApiClient.GetInstance().SearchCaseNotesAsync(caseId, searchParameters)).GetPaginatedResult<CaseNote>();
                Notes.UpdateWith(notes, clear);
                TotalNotes = notes.TotalCount;

                // True only when the page was full and the total exceeds one page. With 20 per
                // page and 45 notes, pages 0 and 1 return true and page 2 (5 items) returns false;
                // with exactly 20 notes the first call already returns false.
                return notes.Items.Count() == notesItemsForPage && notes.TotalCount > notesItemsForPage;
            }
        }

        /// <summary>
        /// Always requests the first three notes and returns whether any came back; clear is only
        /// passed on to UpdateWith.
        /// </summary>
        public async Task<bool> SearchRecentsNotesAsync(long caseId, bool clear = false)
        {
            using (await loadRecentNotesLock.LockAsync())
            {
                var searchParameters = new SearchParameters(currentPage: recentNotesCurrentPage, itemsForPage: recentNotesItemsForPage);

                var notes = (await ApiClient.GetInstance().SearchCaseNotesAsync(caseId, searchParameters)).GetPaginatedResult<CaseNote>();
                RecentNotes.UpdateWith(notes, clear);
                TotalRecentNotes = notes.TotalCount;

                return notes.Items.Any();
            }
        }

        #endregion

        #region Methods Documents

        /// <summary>
        /// Loads the next page of a case's documents, sorted by title or by last change, and
        /// returns whether another page may exist; without the Documents permission it returns
        /// false and leaves the list and its counter untouched.
        /// </summary>
        public async Task<bool> SearchDocumentsAsync(long caseId, ItemFilter<SortPropertyOrder> propertyOrder, bool clear = false, string searchText = null)
        {
            if (authorizationService.Contains("Documents"))
            {
                if (clear)
                {
                    documentsCurrentPage = 0;
                }

                using (await loadDocumentsLock.LockAsync())
                {
                    // Name sorts by Title ascending; any other value sorts by lastModifiedDate
                    // with the newest first.
                    var sortCondition = (propertyOrder.Value == SortPropertyOrder.Name) ? new SortCondition("Title", SortOrder.Ascending) : new SortCondition("lastModifiedDate", SortOrder.Descending);

                    var searchParameters = new SearchParameters(currentPage: documentsCurrentPage++, itemsForPage: documentsItemsForPage,
                        searchText: searchText, new List<SortCondition>() { sortCondition });

                    var documents = (await ApiClient.GetInstance().SearchDocumentsAsync(caseId, searchParameters)).GetPaginatedResult<Document>();
                    Documents.UpdateWith(documents, clear);
                    TotalDocuments = documents.TotalCount;

                    // Same full-page rule as notes: 20 per page with 45 documents gives true,
                    // true, then false on the third page.
                    return documents.Items.Count() == documentsItemsForPage && documents.TotalCount > documentsItemsForPage;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Loads the three most recently changed documents of a case; false when the Documents
        /// permission is missing or no document is returned.
        /// </summary>
        public async Task<bool> SearchRecentsDocumentsAsync(long caseId, bool clear = false)
        {
            if (authorizationService.Contains("Documents"))
            {
                // Holds the same lock as SearchRecentsNotesAsync, so the recent notes and recent
                // documents loads run one after the other.
                using (await loadRecentNotesLock.LockAsync())
                {
                    var sortCondition = new SortCondition("lastModifiedDate", SortOrder.Descending);
                    var searchParameters = new SearchParameters(currentPage: recentDocumentsCurrentPage, itemsForPage: recentDocumentsItemsForPage, sort: new List<SortCondition>() { sortCondition });

                    var documents = (await ApiClient.GetInstance().SearchDocumentsAsync(caseId, searchParameters)).GetPaginatedResult<Document>();
                    RecentDocuments.UpdateWith(documents, clear);
                    TotalRecentDocuments = documents.TotalCount;

                    return documents.Items.Any();
                }
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region Methods ClientContacts

        /// <summary>
        /// Builds a two-level tree of the case's external parties when the ViewCaseParties
        /// permission is present; there is no paging, and ClientContacts is replaced on every
        /// permitted call.
        /// </summary>
        public async Task SearchClientContactsAsync(long caseId, bool clear = false)
        {
            if (authorizationService.Contains("ViewCaseParties"))
            {
                using (await loadClientContactsLock.LockAsync())
                {
                    // Requests page 0 with the remaining parameters left at their defaults.
                    var searchParameters = new SearchParameters() { CurrentPage = 0 };

                    var clientContactsList = (await ApiClient.GetInstance().SearchExternalPartiesAsync(caseId, searchParameters)).GetPaginatedResult<IdentityParty>();

                    // Groups parties by PartyTypeName and sorts each group by LastName. For
                    // example, two clients and one opposing party give two root items, each
                    // holding its own sorted parties.
                    ClientContacts = clientContactsList.Items.GroupBy(x => x.PartyTypeName,
                                    (rootName, subList) => new
                                    {
                                        RootName = rootName,
                                        SubList = subList.OrderBy(x => x.LastName).ToList(),
                                    })
                                    .Select(sel => new RootTreeViewItemBase<IdentityParty>(sel.RootName, sel.SubList)).ToList();

                    // Flags the edges of the tree: the first root gets IsFirstItem, and the
                    // deepest last entry under the last root gets IsLastItem.
                    if (ClientContacts.Count() > 0)
                    {
                        ClientContacts.First().IsFirstItem = true;

                        var root = ClientContacts.LastOrDefault();

                        if (root is not null)
                        {
                            if (root.Nodes != null && root.Nodes.Any())
                            {
                                // If this last node has children, its last child is flagged;
                                // otherwise the node itself is flagged. A root with no nodes is
                                // flagged directly.
                                var items = root.Nodes.LastOrDefault();

                                if (items.Nodes != null && items.Nodes.Any())
                                {
                                    items.Nodes.LastOrDefault().IsLastItem = true;
                                }
                                else
                                {
                                    items.IsLastItem = true;
                                }
                            }
                            else
                            {
                                root.IsLastItem = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads the first three client contacts of a case with no permission check and returns
        /// whether any came back.
        /// </summary>
        public async Task<bool> SearchRecentClientContactsAsync(long caseId, bool clear = false)
        {
            using (await loadRecentClientContactsLock.LockAsync())
            {
                var searchParameters = new SearchParameters(currentPage: recentClientContactsCurrentPage, itemsForPage: recentClientContactsItemsForPage);

                var clientContactsList = (await ApiClient.GetInstance().SearchClientContactsAsync(caseId, searchParameters)).GetPaginatedResult<User>();
                RecentClientContacts.UpdateWith(clientContactsList, clear);
                TotalRecentClientContacts = clientContactsList.TotalCount;

                return clientContactsList.Items.Any();
            }
        }
        #endregion

        #region Methods Upcoming Appointments

        /// <summary>
        /// Loads the next page of a case's upcoming appointments when
        /// CaseOverviewUpcomingAppointments is granted; it returns true for any non-empty page and
        /// false when the permission is missing.
        /// </summary>
        public async Task<bool> SearchUpcomingAppointmentsAsync(long caseId, bool clear = false)
        {
            if (authorizationService.Contains("CaseOverviewUpcomingAppointments"))
            {
                if (clear)
                {
                    upcomingAppointmentsCurrentPage = 0;
                }

                using (await loadUpcomingAppointmentsLock.LockAsync())
                {
                    var searchParameters = new SearchParameters(currentPage:upcomingAppointmentsCurrentPage++, itemsForPage:upcomingAppointmentsItemsForPage);

                    var upcomingList = (await ApiClient.GetInstance().SearchUpcomingAppointmentsAsync(caseId, searchParameters)).GetPaginatedResult<Appointment>();
                    UpcomingAppointments.UpdateWith(upcomingList, clear);
                    TotalUpcomingAppointments = upcomingList.TotalCount;

                    return upcomingList.Items.Any();
                }
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Same permission as the full list, but always page 0 with three items, under its own lock
        /// and collection.
        /// </summary>
        public async Task<bool> SearchRecentUpcomingAppointmentsAsync(long caseId, bool clear = false)
        {
            if (authorizationService.Contains("CaseOverviewUpcomingAppointments"))
            {

                using (await loadRecentUpcomingAppointmentsLock.LockAsync())
                {
                    var searchParameters = new SearchParameters(currentPage:recentUpcomingAppointmentsCurrentPage, itemsForPage:recentUpcomingAppointmentsItemsForPage);

                    var recentUpcomingList = (await ApiClient.GetInstance().SearchUpcomingAppointmentsAsync(caseId, searchParameters)).GetPaginatedResult<Appointment>();
                    RecentUpcomingAppointments.UpdateWith(recentUpcomingList, clear);
                    TotalRecentUpcomingAppointments = recentUpcomingList.TotalCount;

                    return recentUpcomingList.Items.Any();
                }
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region Methods TasksDeadlines

        /// <summary>
        /// Loads the next page of tasks and deadlines, filtered by category and status, under the
        /// AppointmentAndHearings permission; caseId may be null and is passed as is to the search
        /// parameters.
        /// </summary>
        public async Task<bool> SearchTasksDeadlinesAsync(long? caseId, ItemFilter<TaskCategoryFilter> filterCategoryTask, ItemFilter<StatusFilterTask> filterStatusTask, bool clear = false)
        {
            if (authorizationService.Contains("AppointmentAndHearings"))
            {
                if (clear)
                {
                    tasksDeadlinesCurrentPage = 0;
                }

                using (await loadTasksDeadlinesLock.LockAsync())
                {
                    var searchParameters = new CaseTaskSearchParameters(currentPage: tasksDeadlinesCurrentPage++, tasksDeadlinesItemsForPage, filterCategoryTask.Value, filterStatusTask.Value, caseId: caseId);

                    var tasksDeadlinesList = (await ApiClient.GetInstance().SearchTasksDeadlinesAsync(searchParameters)).GetPaginatedResult<Appointment>();
                    TasksDeadlines.UpdateWith(tasksDeadlinesList, clear);
                    TotalTasksDeadlines = tasksDeadlinesList.TotalCount;

                    // Uses the full-page rule, so false means the last page has been reached or
                    // the results fit into a single page.
                    return tasksDeadlinesList.Items.Count() == tasksDeadlinesItemsForPage && tasksDeadlinesList.TotalCount > tasksDeadlinesItemsForPage;
                }
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Searches tasks across cases for ownerId and searchText under the TasksAndDeadlines
        /// permission, with the latest due dates first.
        /// </summary>
        public async Task<bool> SearchTasksDeadlinesGeneralAsync(long? ownerId, ItemFilter<TaskCategoryFilter> filterCategoryTask, ItemFilter<StatusFilterTask> filterStatusTask, string searchText, bool clear = false)
        {
            if (authorizationService.Contains("TasksAndDeadlines"))
            {
                if (clear)
                {
                    tasksDeadlinesGeneralCurrentPage = 0;
                }

                using (await loadTasksDeadlinesGeneralLock.LockAsync())
                {
                    var sortCondition = new List<SortCondition>();
                    sortCondition.Add(new SortCondition("DueDate", SortOrder.Descending));

                    // Post-increment as in the other searches: after clear the request asks for
                    // page 0 and the next call asks for page 1.
                    var searchParameters = new CaseTaskSearchParameters(currentPage: tasksDeadlinesGeneralCurrentPage++, tasksDeadlinesGeneralItemsForPage, filterCategoryTask.Value, filterStatusTask.Value, searchText, sortCondition, ownerId: ownerId);

                    var tasksDeadlinesList = (await ApiClient.GetInstance().SearchTasksDeadlinesWithCaseAsync(searchParameters)).GetPaginatedResult<SearchTask>();
                    TasksDeadlinesGeneral.UpdateWith(tasksDeadlinesList, clear);
                    TasksDeadlinesGeneralTotalCount = tasksDeadlinesList.TotalCount;

                    return tasksDeadlinesList.Items.Count() == tasksDeadlinesGeneralItemsForPage && tasksDeadlinesList.TotalCount > tasksDeadlinesGeneralItemsForPage;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Loads three tasks for the case overview using default-constructed filters and no lock;
        /// false when CaseOverviewTasksAndDeadlines is missing or nothing is returned.
        /// </summary>
        public async Task<bool> SearchRecentTasksDeadlinesAsync(long caseId, bool clear = false)
        {
            if (authorizationService.Contains("CaseOverviewTasksAndDeadlines"))
            {
                var filterTaskCategory = new TaskCategoryFilter();
                var filterStatusTask = new StatusFilterTask();
                var searchParameters = new CaseTaskSearchParameters(currentPage:recentTasksDeadlinesCurrentPage, itemsForPage:recentTasksDeadlinesItemsForPage, filterTaskCategory, filterStatusTask, caseId: caseId);

                var recentTasksDeadlinesList = (await ApiClient.GetInstance().SearchTasksDeadlinesAsync(searchParameters)).GetPaginatedResult<Appointment>();
                RecentTasksDeadlines.UpdateWith(recentTasksDeadlinesList, clear);
                TotalRecentTasksDeadlines = recentTasksDeadlinesList.TotalCount;

                return recentTasksDeadlinesList.Items.Any();
            }

            return false;

        }
        #endregion

        #region Method CaseDetails

        /// <summary>
        /// Creates a note from caseId and content and returns the API response as is; no local note
        /// list is refreshed.
        /// </summary>
        public async Task<ApiResponse> SaveNoteAsync(long caseId, string content)
        {
            return await ApiClient.GetInstance().SaveNoteAsync(new NewCaseNote() { CaseId = caseId, Content = content });
        }

        /// <summary>
        /// Same payload as SaveNoteAsync plus the note id, which selects the note to update.
        /// </summary>
        public async Task<ApiResponse> UpdateNoteAsync(long caseId, string content, long id)
        {
            return await ApiClient.GetInstance().UpdateNoteAsync(new NewCaseNote() { CaseId = caseId, Content = content, Id = id });
        }

        public async Task<ApiResponse> DeleteNoteAsync(long noteId)
        {
            return await ApiClient.GetInstance().DeleteNoteAsync(noteId);
        }

        /// <summary>
        /// Downloads the document to a cache file first, then shares that path under the localized
        /// General.Share title.
        /// </summary>
        public async Task ShareDocumentAsync(Document document)
        {
            var filePath = await SaveDocumentAsync(document);

            var title = translationService.GetString("General.Share");
            await shareService.ShareAsync(title, filePath);
        }

        /// <summary>
        /// Downloads to the cache, then asks the platform through Xamarin.Essentials to open the
        /// file, showing the document title.
        /// </summary>
        public async Task OpenDocumentAsync(Document document)
        {
            var filePath = await SaveDocumentAsync(document);

            await Launcher.OpenAsync(new OpenFileRequest
            {
                File = new ReadOnlyFile(filePath),
                Title = document.Title
            });
        }

        /// <summary>
        /// Fetches the original content and saves it with the document's own extension, returning
        /// the cache path.
        /// </summary>
        private async Task<string> SaveDocumentAsync(Document document)
        {
            var content = await ApiClient.GetInstance().GetDocumentAsync(document.Id);
            var typology = document.Typology;
            var extension = document.Extension;

            return await SaveFileAsync(document, extension, content);
        }

        /// <summary>
        /// PDFs are saved from the original file and other types from the server preview; either
        /// way the file gets a .pdf extension and its path is returned.
        /// </summary>
        public async Task<string> SavePreviewAsync(Document document)
        {
            Stream content;

            if (document.Extension.EqualsIgnoreCase(".pdf"))
            {
                content = await ApiClient.GetInstance().GetDocumentAsync(document.Id);
            }
            else
            {
                content = await ApiClient.GetInstance().GetPreviewAsync(document.Id);
            }

            return await SaveFileAsync(document, ".pdf", content);
        }

        private static async Task<string> SaveFileAsync(Document document, string extension, Stream content)
        {
            var maxCharacter = 255;
            // Limits names to 255 characters. A 300-character title with ".pdf" keeps 251 title
            // characters, giving 255; a 100-character title is kept whole.
            var count = document.TitleAndExtension.Length > maxCharacter ? maxCharacter - extension.Length : document.Title.Length;

            var fileName = GetSafeFileName(document.Title[0..count], extension);

            // On iOS, a cached file whose name matches in any letter case is deleted first; a
            // failed delete is ignored and the write below still runs.
            if (Device.RuntimePlatform == Device.iOS)
            {
                var cutPath = Directory.EnumerateFiles(FileSystem.CacheDirectory).FirstOrDefault(f => Path.GetFileName(f).EqualsIgnoreCase(fileName));

                if (cutPath is not null)
                {
                    try
                    {
                        File.Delete(cutPath);
                    }
                    catch
                    {
                    }
                }
            }

            // The file goes into the app cache directory, and File.Create overwrites any file
            // already at that path.
            var path = Path.Combine(FileSystem.CacheDirectory, fileName);

            using FileStream outputStream = File.Create(path);
            // Copies from the stream's current position to its end.
            await content.CopyToAsync(outputStream);
            // Closing here flushes the data before the path is returned; the later dispose by the
            // using declaration has no further effect.
            outputStream.Close();

            return path;
        }

        /// <summary>
        /// Replaces every character that Path.GetInvalidFileNameChars reports for the running
        /// platform with '_', then appends the extension without checking it. For example, "Report
        /// 1/2" with ".pdf" becomes "Report 1_2.pdf".
        /// </summary>
        private static string GetSafeFileName(string unsafeFileName, string extension)
        {
            char[] safeChars = Path.GetInvalidFileNameChars();
            char[] fileNameChars = unsafeFileName.ToCharArray();

            for (var i = 0; i < fileNameChars.Length; i++)
            {
                char c = fileNameChars[i];
                if (safeChars.Contains(c))
                {
                    fileNameChars[i] = '_';
                }
            }

            return new string(fileNameChars) + extension;
        }

        /// <summary>
        /// Returns the case's financial overview, or null when CaseOverviewFinancialOverview is
        /// missing, so callers must handle null.
        /// </summary>
        public async Task<CaseFinancialOverview> GetTimesheetOverviewAsync(long caseId)
        {
            if (authorizationService.Contains("CaseOverviewFinancialOverview"))
            {
                var response = await ApiClient.GetInstance().GetTimesheetOverviewAsync(caseId);

                return response.Result;
            }

            return null;
        }
        #endregion

        #region Methods OfficeMembers

        /// <summary>
        /// Pages through office members sorted by last name, always passing true for the
        /// office-only flag, and returns true for any non-empty page.
        /// </summary>
        public async Task<bool> SearchIdentitiesOnlyOfficeMembersAsync(string fullTextFilter, bool clear = false)
        {
            using (await loadOfficeMembersLock.LockAsync())
            {
                if (clear)
                {
                    officeMembersCurrentPage = 0;
                }

                var sortCondition = new SortCondition("LastName", SortOrder.Ascending);

                var searchParameters = new SearchParameters(currentPage:officeMembersCurrentPage++, itemsForPage:officeMembersItemsForPage,
                    searchText:fullTextFilter,
                    sort: new List<SortCondition>() { sortCondition });

                var officeUsers = (await ApiClient.GetInstance().SearchIdentitiesForFollowUpAsync(searchParameters, true)).GetPaginatedResult<Identity>();
                OfficeMembers.UpdateWith(officeUsers, clear);
                TotalOfficeMembers = officeUsers.TotalCount;

                return officeUsers.Items.Any();
            }
        }

        #endregion

        #region Methods Identities

        /// <summary>
        /// Same search as office members, but the caller chooses the office-only flag, and results
        /// go to a separate collection with its own counter.
        /// </summary>
        public async Task<bool> SearchIdentitiesAsync(string fullTextFilter, bool onlyOfficeMembers, bool clear = false)
        {
            using (await loadIdentitiesLock.LockAsync())
            {
                if (clear)
                {
                    identitiesCurrentPage = 0;
                }

                var sortCondition = new SortCondition("LastName", SortOrder.Ascending);

                var searchParameters = new SearchParameters(currentPage: identitiesCurrentPage++, identitiesItemsForPage,
                    searchText: fullTextFilter,
                    sort: new List<SortCondition>() { sortCondition });

                var identities = (await ApiClient.GetInstance().SearchIdentitiesForFollowUpAsync(searchParameters, onlyOfficeMembers)).GetPaginatedResult<Identity>();
                Identities.UpdateWith(identities, clear);
                TotalIdentities = identities.TotalCount;

                return identities.Items.Any();
            }
        }
        #endregion

        #region Methods Identity Groups
        /// <summary>
        /// Pages through groups sorted by name; the organizational flag is passed to the API, and
        /// the method returns true for any non-empty page.
        /// </summary>
        public async Task<bool> SearchGroupsAsync(string fullTextFilter, bool organizational, bool clear = false)
        {
            using (await loadIdentityGroupsLock.LockAsync())
            {
                if (clear)
                {
                    identitiesGroupCurrentPage = 0;
                }

                var sortCondition = new SortCondition("Name", SortOrder.Ascending);

                var searchParameters = new SearchParameters(currentPage: identitiesGroupCurrentPage++, identityGroupsItemsForPage,
                    searchText: fullTextFilter,
                    sort: new List<SortCondition>() { sortCondition });

                var identityGroups = (await ApiClient.GetInstance().SearchGroupsAsync(searchParameters, organizational)).GetPaginatedResult<IdentityGroup>();
                IdentityGroups.UpdateWith(identityGroups, clear);
                TotalIdentityGroups = identityGroups.TotalCount;

                return identityGroups.Items.Any();
            }
        }
        #endregion


        /// <summary>
        /// Passes the completion request straight to the API without refreshing any task list held
        /// here.
        /// </summary>
        public async Task<ApiResponse> SetTaskCompletedAsync(CompleteTaskDto completeTaskDto)
        {
            return await ApiClient.GetInstance().SetTaskCompletedAsync(completeTaskDto);
        }

        /// <summary>
        /// Passes the case id to the API and returns its response; Cases is not reloaded here.
        /// </summary>
        public async Task<ApiResponse> SetAsRecentCaseAsync(long id)
        {
            return await ApiClient.GetInstance().SetAsRecentCaseAsync(id);
        }
    }
}
