/*
 * Wraps server HTTP endpoints in typed async methods for the mobile client, covering cases,
 * documents and folders, appointments, tasks, timesheets, follow-ups, identities and
 * notifications. Each method builds a relative path under a module prefix and puts its scalar
 * arguments into the query string. It then hands the path, an optional body and the cancellation
 * token to a helper inherited from BaseApiClient, which does the request and returns an
 * ApiResponse, a PaginatedApiResponse or a raw Stream. Some helper calls take a leading name
 * string before the path and others do not, and the generic arguments differ between those two
 * forms. The class declares no fields, so the methods share no state here and need no call order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using TinyHelpers.Extensions;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using TelroVo.Core.Mobile.Abstractions.Services.Remote;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Models.Appointments;
using TelroVo.Legal.Mobile.Models.Calendar;
using TelroVo.Legal.Mobile.Models.Common;
using TelroVo.Legal.Mobile.Models.Documents;
using TelroVo.Legal.Mobile.Models.FollowUps;
using TelroVo.Legal.Mobile.Models.Identities;
using TelroVo.Legal.Mobile.Models.Notifications;
using TelroVo.Legal.Mobile.Models.Participant;
using TelroVo.Legal.Mobile.Models.Settings;
using TelroVo.Legal.Mobile.Models.Task;
using TelroVo.Legal.Mobile.Models.Timesheets;
using Xamarin.Essentials;

namespace TelroVo.Legal.Mobile.Services.Api
{
    /// <summary>
    /// Every member is a short wrapper. Adding an endpoint means picking the inherited helper that
    /// matches the HTTP verb and the reply shape: single value, list, page, stream, or nothing.
    /// </summary>
    public class ApiClient : BaseApiClient
    {
        /// <summary>
        /// Returns a new ApiClient on every call rather than a shared one, so two callers never get
        /// the same object from here.
        /// </summary>
        public static ApiClient GetInstance() => new();

        /// <summary>
        /// The named GetListAsync overload takes the whole collection type as its type argument,
        /// giving ApiResponse&lt;IEnumerable&lt;Case&gt;&gt;. Compare GetCaseLocationsAsync, where
        /// the unnamed overload takes only the element type. No query values are sent.
        /// </summary>
        public Task<ApiResponse<IEnumerable<Models.Case>>> GetRecentCasesAsync(CancellationToken cancellationToken = default)
            => GetListAsync<IEnumerable<Models.Case>>("Case", "CaseModule/RecentCasesPage_GetRecentCases", cancellationToken);

        /// <summary>
        /// Criteria and paging travel in the SearchParameters body, and the reply is one page of
        /// Case items rather than a whole list.
        /// </summary>
        public Task<PaginatedApiResponse<Models.Case>> SearchCasesAsync(SearchParameters input, CancellationToken cancellationToken = default)
            => PostWithPaginatedResultAsync<SearchParameters, Models.Case>("Case", "CommonModule/Search_SearchCases", input, cancellationToken);

        /// <summary>
        /// Case-selector counterpart of GetRecentCasesAsync, with the same name string and result
        /// type but a different endpoint path.
        /// </summary>
        public Task<ApiResponse<IEnumerable<Models.Case>>> SearchCasesSelectorGetRecentCasesAsync(CancellationToken cancellationToken = default)
            => GetListAsync<IEnumerable<Models.Case>>("Case", "CommonModule/Search_CaseSelector_GetRecentCases", cancellationToken);
        
        /// <summary>
        /// Paired with SearchCasesSelectorGetRecentCasesAsync: that call takes no criteria, while
        /// this one pages through matches for the body's SearchParameters.
        /// </summary>
        public Task<PaginatedApiResponse<Models.Case>> SearchCasesSelectorAsync(SearchParameters input, CancellationToken cancellationToken = default)
            => PostWithPaginatedResultAsync<SearchParameters, Models.Case>("Case", "CommonModule/Search_CaseSelector_SearchCases", input, cancellationToken);

        /// <summary>
        /// A bool is interpolated through its ToString, so checkPermissions goes out as True or
        /// False. For example, caseId 42 with true gives
        /// GetCase?caseId=42&amp;checkPermissions=True.
        /// </summary>
        public Task<ApiResponse<Models.Case>> GetCaseAsync(long caseId, bool checkPermissions, CancellationToken cancellationToken = default)
            => GetAsync<Models.Case>("Case", $"CaseModule/CaseOverviewPage_GetCase?caseId={caseId}&checkPermissions={checkPermissions}", cancellationToken);

        /// <summary>
        /// Returns a CaseDetails model rather than Case, from the detail-page endpoint and under
        /// its own name string.
        /// </summary>
        public Task<ApiResponse<Models.CaseDetails>> GetCaseDetailsAsync(long caseId, CancellationToken cancellationToken = default)
            => GetAsync<Models.CaseDetails>("CaseDetails", $"CaseModule/CaseDetailPage_GetCaseDetails?caseId={caseId}", cancellationToken);

        public Task<ApiResponse<IEnumerable<Models.Case>>> GetSubCasesAsync(long caseId, Guid groupId, CancellationToken cancellationToken = default)
            => GetListAsync<IEnumerable<Models.Case>>("Case", $"CaseModule/CaseDetailPage_GetSubCases?caseId={caseId}&groupId={groupId}", cancellationToken);

        /// <summary>
        /// POST with no body: the case id travels only in the query string, and the reply is a
        /// plain ApiResponse with no payload.
        /// </summary>
        public Task<ApiResponse> SetAsRecentCaseAsync(long caseId, CancellationToken cancellationToken = default)
            => PostAsync($"CaseModule/CaseOverviewPage_SetAsRecentCase?caseId={caseId}", cancellationToken);

        /// <summary>
        /// All three arguments go into the query string and the body is a null object, so nothing
        /// is serialized into the request body. The two strings are placed into the query text as
        /// given, and the answer is read as ApiResponse&lt;bool&gt;.
        /// </summary>
        public Task<ApiResponse<bool>> IsObjectAuthorizedAsync(long entityId, string authorizationArea, string operation, CancellationToken cancellationToken = default)
            => PostWithResultAsync<object, bool>($"CommonModule/Authorizations_IsObjectAuthorized?entityId={entityId}&authorizationArea={authorizationArea}&operation={operation}", null, cancellationToken);

        /// <summary>
        /// Returns the case's hearings as Appointment models, the same type the appointment search
        /// methods page through.
        /// </summary>
        public Task<ApiResponse<IEnumerable<Models.Appointment>>> GetHearingsAsync(long caseId, CancellationToken cancellationToken = default)
            => GetListAsync<IEnumerable<Models.Appointment>>("Appointment", $"CaseModule/CaseOverviewPage_GetHearings?caseId={caseId}", cancellationToken);

        /// <summary>
        /// The case id is fixed in the query, while search text and paging come from the body. The
        /// same caseId can therefore be paged repeatedly with different SearchParameters.
        /// </summary>
        public Task<PaginatedApiResponse<CaseNote>> SearchCaseNotesAsync(long caseId, SearchParameters input, CancellationToken cancellationToken = default)
            => PostWithPaginatedResultAsync<SearchParameters, CaseNote>("CaseNote", $"CaseModule/CaseOverviewPage_SearchCaseNotes?caseId={caseId}", input, cancellationToken);

        /// <summary>
        /// Uses the FolderAndDocument name string although the item type is Document, the same
        /// pairing as GetDocumentInfoAsync and SearchAllDocumentsAsync.
        /// </summary>
        public Task<PaginatedApiResponse<Models.Document>> SearchDocumentsAsync(long caseId, SearchParameters input, CancellationToken cancellationToken = default)
            => PostWithPaginatedResultAsync<SearchParameters, Models.Document>("FolderAndDocument", $"CaseModule/CaseOverviewPage_SearchCaseDocuments?caseId={caseId}", input, cancellationToken);

        /// <summary>
        /// removeEmptyFolders defaults to false and is sent as True or False in the query; the
        /// search criteria stay in the body.
        /// </summary>
        public Task<PaginatedApiResponse<Models.FolderAndDocument>> SearchFoldersAndDocumentsAsync(SearchParameters input, bool removeEmptyFolders = false, CancellationToken cancellationToken = default)
            => PostWithPaginatedResultAsync<SearchParameters, Models.FolderAndDocument>("FolderAndDocument", $"CommonModule/Search_SearchFoldersAndDocuments?removeEmptyFolders={removeEmptyFolders}", input, cancellationToken);

        /// <summary>
        /// Folder-only counterpart of SearchFoldersAndDocumentsAsync, with no removeEmptyFolders
        /// switch in its path.
        /// </summary>
        public Task<PaginatedApiResponse<Models.FolderAndDocument>> SearchFoldersAsync(SearchParameters input, CancellationToken cancellationToken = default)
            => PostWithPaginatedResultAsync<SearchParameters, Models.FolderAndDocument>("FolderAndDocument", "CommonModule/Search_SearchFolders", input, cancellationToken);

        /// <summary>
        /// Pages upcoming appointments for one case. SearchCaseAppointmentsAsync further down uses
        /// a different path and takes its arguments in the opposite order, input first and then
        /// caseId.
        /// </summary>
        public Task<PaginatedApiResponse<Models.Appointment>> SearchUpcomingAppointmentsAsync(long caseId, SearchParameters input, CancellationToken cancellationToken = default)
            => PostWithPaginatedResultAsync<SearchParameters, Models.Appointment>("Appointment", $"CaseModule/CaseOverviewPage_SearchUpcomingAppointments?caseId={caseId}", input, cancellationToken);

        /// <summary>
        /// Client contacts of one case are paged as User items under the User name string.
        /// </summary>
        public Task<PaginatedApiResponse<User>> SearchClientContactsAsync(long caseId, SearchParameters input, CancellationToken cancellationToken = default)
            => PostWithPaginatedResultAsync<SearchParameters, User>("User", $"CaseModule/CaseOverviewPage_SearchClientContacts?caseId={caseId}", input, cancellationToken);

        /// <summary>
        /// Pages IdentityParty items, not the Identity type returned by the general identity
        /// searches further down.
        /// </summary>
        public Task<PaginatedApiResponse<IdentityParty>> SearchExternalPartiesAsync(long caseId, SearchParameters input, CancellationToken cancellationToken = default)
            => PostWithPaginatedResultAsync<SearchParameters, IdentityParty>("IdentityParty", $"CaseModule/CaseOverviewPage_SearchExternalParties?caseId={caseId}", input, cancellationToken);

        /// <summary>
        /// Reads only a document's metadata as a Document model; the file content comes from
        /// GetDocumentAsync instead.
        /// </summary>
        public Task<ApiResponse<Models.Document>> GetDocumentInfoAsync(long docId, CancellationToken cancellationToken = default)
            => GetAsync<Models.Document>("FolderAndDocument", $"DocumentModule/DocumentsCommon_GetDocumentInfo?docId={docId}", cancellationToken);

        /// <summary>
        /// Returns the properties as a DocumentPropertiesForm under its own name string.
        /// </summary>
        public Task<ApiResponse<DocumentPropertiesForm>> GetDocumentPropertiesAsync(long docId, CancellationToken cancellationToken = default)
            => GetAsync<DocumentPropertiesForm>("DocumentPropertiesForm", $"DocumentModule/DocumentsCommon_GetDocumentProperties?docId={docId}", cancellationToken);

        /// <summary>
        /// Accepts DocumentPropertiesBase, so any subtype of it can be passed. The update goes out
        /// as PUT and returns no payload.
        /// </summary>
        public Task<ApiResponse> UpdateDocumentPropertiesAsync(DocumentPropertiesBase documentProperties, CancellationToken cancellationToken = default)
            => PutAsync("DocumentModule/DocumentsCommon_UpdateDocumentProperties", documentProperties, cancellationToken);

        /// <summary>
        /// Reads the case's financial overview endpoint into CaseFinancialOverview, under the
        /// TimesheetOverview name string.
        /// </summary>
        public Task<ApiResponse<CaseFinancialOverview>> GetTimesheetOverviewAsync(long caseId, CancellationToken cancellationToken = default)
            => GetAsync<CaseFinancialOverview>("TimesheetOverview", $"CaseModule/CaseOverviewPage_GetFinancialOverview?caseId={caseId}", cancellationToken);

        /// <summary>
        /// This method and SearchTasksDeadlinesWithCaseAsync post to the same Search_SearchTasks
        /// path. They differ only in the name string and the item type the page is read into:
        /// Appointment here, SearchTask there.
        /// </summary>
        public Task<PaginatedApiResponse<Models.Appointment>> SearchTasksDeadlinesAsync(SearchParameters input, CancellationToken cancellationToken = default)
            => PostWithPaginatedResultAsync<SearchParameters, Models.Appointment>("Appointment", "CommonModule/Search_SearchTasks", input, cancellationToken);
        /// <summary>
        /// Reads the same endpoint's reply as SearchTask items under the SearchTask name string.
        /// </summary>
        public Task<PaginatedApiResponse<SearchTask>> SearchTasksDeadlinesWithCaseAsync(SearchParameters input, CancellationToken cancellationToken = default)
            => PostWithPaginatedResultAsync<SearchParameters, SearchTask>("SearchTask", "CommonModule/Search_SearchTasks", input, cancellationToken);

        /// <summary>
        /// Returns the document content as a Stream with no ApiResponse wrapper around it, and this
        /// method does not dispose that stream.
        /// </summary>
        public Task<Stream> GetDocumentAsync(long documentId, CancellationToken cancellationToken = default)
            => GetStreamAsync($"DocumentModule/DocumentsCommon_GetDocument?docId={documentId}", cancellationToken);

        /// <summary>
        /// Same shape as GetDocumentAsync, but reads from the preview endpoint for the given
        /// document id.
        /// </summary>
        public Task<Stream> GetPreviewAsync(long documentId, CancellationToken cancellationToken = default)
            => GetStreamAsync($"DocumentModule/DocumentsCommon_GetPreview?docId={documentId}", cancellationToken);


        /// <summary>
        /// SaveNoteAsync and UpdateNoteAsync both POST a NewCaseNote. Only the path, create or
        /// edit, tells the server which action to take.
        /// </summary>
        public Task<ApiResponse> SaveNoteAsync(NewCaseNote note, CancellationToken cancellationToken = default)
            => PostAsync("CaseModule/CaseOverviewPage_CreateCaseNote", note, cancellationToken);

        /// <summary>
        /// The edit also goes out as POST, not PUT as in UpdateDocumentPropertiesAsync and the
        /// appointment, task and timesheet updates.
        /// </summary>
        public Task<ApiResponse> UpdateNoteAsync(NewCaseNote note, CancellationToken cancellationToken = default)
            => PostAsync("CaseModule/CaseOverviewPage_EditCaseNote", note, cancellationToken);

        /// <summary>
        /// Takes FollowUpSearchParameters instead of the shared SearchParameters, so follow-up
        /// criteria use their own body type.
        /// </summary>
        public Task<PaginatedApiResponse<FollowUp>> SearchFollowUpsAsync(FollowUpSearchParameters input, CancellationToken cancellationToken = default)
            => PostWithPaginatedResultAsync<FollowUpSearchParameters, FollowUp>("FollowUp", "DocumentModule/FollowUpPage_SearchFollowUp", input, cancellationToken);

        /// <summary>
        /// documentTypology is sent as the text returned by the GetDescription extension, not its
        /// enum name. A null followUpId interpolates as nothing, giving &amp;followUpId= with an
        /// empty value, while 7 gives &amp;followUpId=7.
        /// </summary>
        public Task<ApiResponse<FollowUpActionList>> GetFollowUpActionsAsync(DocumentTypology documentTypology, long? followUpId = default, CancellationToken cancellationToken = default)
            => GetAsync<FollowUpActionList>("FollowUpActionList",$"DocumentModule/FollowUpForm_GetInitData?documentTypology={documentTypology.GetDescription()}&followUpId={followUpId}", cancellationToken);

        /// <summary>
        /// Posts one FollowUpAction; no payload comes back, so success is read from the ApiResponse
        /// alone.
        /// </summary>
        public Task<ApiResponse> SaveFollowUpAsync(FollowUpAction followUp, CancellationToken cancellationToken = default)
            => PostAsync("DocumentModule/FollowUpForm_SaveFollowUp", followUp, cancellationToken);

        /// <summary>
        /// Sent as DELETE with the id in the query string and no body. The timesheet, task,
        /// appointment and note deletes follow the same pattern.
        /// </summary>
        public Task<ApiResponse> DeleteFollowUpAsync(long followUpId, CancellationToken cancellationToken = default)
            => DeleteAsync($"DocumentModule/FollowUpPage_DeleteFollowUp?followUpId={followUpId}", cancellationToken);

        /// <summary>
        /// Takes int ids where most methods here take long, and sends both timesheetId and caseId
        /// in the query.
        /// </summary>
        public Task<ApiResponse> DeleteTimesheetAsync(int timesheetId, int caseId, CancellationToken cancellationToken = default)
            => DeleteAsync($"TimesheetModule/TimesheetForm_Delete?timesheetId={timesheetId}&caseId={caseId}", cancellationToken);

        public Task<ApiResponse> DeleteTaskAsync(long id, CancellationToken cancellationToken = default)
            => DeleteAsync($"TaskModule/TaskForm_Delete?id={id}", cancellationToken);

        public Task<ApiResponse> DeleteAppointmentAsync(long appointmentId, CancellationToken cancellationToken = default)
            => DeleteAsync($"CalendarModule/AppointmentForm_Delete?appointmentId={appointmentId}", cancellationToken);

        /// <summary>
        /// Completing a follow-up is a bodyless POST keyed by id, whereas SetTaskCompletedAsync
        /// below sends a CompleteTaskDto body.
        /// </summary>
        public Task<ApiResponse> SetFollowUpAsCompletedAsync(long followUpId, CancellationToken cancellationToken = default)
            => PostAsync($"DocumentModule/FollowUpPage_SetFollowUpAsCompleted?followUpId={followUpId}", cancellationToken);

        public Task<ApiResponse> SetTaskCompletedAsync(CompleteTaskDto completeTaskDto, CancellationToken cancellationToken = default) 
            => PostAsync("TaskModule/TasksPage_SetAsCompleted", completeTaskDto, cancellationToken);

        /// <summary>
        /// Searches identities through the common search path. SearchIdentitiesForFollowUpAsync
        /// uses the identity-selector path instead and can limit results to office members.
        /// </summary>
        public Task<PaginatedApiResponse<Identity>> SearchIdentitiesAsync(SearchParameters input, CancellationToken cancellationToken = default)
            => PostWithPaginatedResultAsync<SearchParameters, Identity>("Identity", "CommonModule/Search_SearchIdentities", input, cancellationToken);

        /// <summary>
        /// onlyOfficeMembers defaults to false and is sent as True or False in the query.
        /// </summary>
        public Task<PaginatedApiResponse<Identity>> SearchIdentitiesForFollowUpAsync(SearchParameters input, bool onlyOfficeMembers = false, CancellationToken cancellationToken = default)
            => PostWithPaginatedResultAsync<SearchParameters, Identity>("Identity", $"IdentityModule/IdenititySelector_SearchIdentities?onlyOfficeMembers={onlyOfficeMembers}", input, cancellationToken);

        /// <summary>
        /// The organizational argument is sent under the query key onlyOfficeMembers, so
        /// organizational set to true yields SearchGroups?onlyOfficeMembers=True.
        /// </summary>
        public Task<PaginatedApiResponse<IdentityGroup>> SearchGroupsAsync(SearchParameters input, bool organizational = false, CancellationToken cancellationToken = default)
            => PostWithPaginatedResultAsync<SearchParameters, IdentityGroup>("IdentityGroup", $"IdentityModule/IdenititySelector_SearchGroups?onlyOfficeMembers={organizational}", input, cancellationToken);

        /// <summary>
        /// Posts GlobalSearchParameters and reads back a single GlobalSearchCount rather than a
        /// page of items.
        /// </summary>
        public Task<ApiResponse<GlobalSearchCount>> GlobalSearchCountByEntityAsync(GlobalSearchParameters input, CancellationToken cancellationToken = default)
            => PostWithResultAsync<GlobalSearchParameters, GlobalSearchCount>("GlobalSearchCount", "CommonModule/Search_GlobalSearchCountByEntity", input, cancellationToken);

        public Task<ApiResponse> DeleteNoteAsync(long noteId, CancellationToken cancellationToken = default)
            => DeleteAsync($"CaseModule/CaseOverviewPage_DeleteCaseNote?noteId={noteId}", cancellationToken);

        public Task<PaginatedApiResponse<Models.Appointment>> SearchCaseAppointmentsAsync(SearchParameters input, long caseId, CancellationToken cancellationToken = default)
            => PostWithPaginatedResultAsync<SearchParameters, Models.Appointment>("Appointment", $"CommonModule/Search_SearchCaseAppointments?caseId={caseId}", input, cancellationToken);

        /// <summary>
        /// Reads one identity as IdentityOverview, a different model from the Identity items the
        /// searches return.
        /// </summary>
        public Task<ApiResponse<IdentityOverview>> GetIdentityAsync(long identityId, CancellationToken cancellationToken = default)
            => GetAsync<IdentityOverview>("IdentityOverview", $"IdentityModule/IdentityForm_GetIdentity?identityId={identityId}", cancellationToken);

        /// <summary>
        /// Appointment search with no caseId in the path, unlike SearchCaseAppointmentsAsync and
        /// SearchUpcomingAppointmentsAsync.
        /// </summary>
        public Task<PaginatedApiResponse<Models.Appointment>> SearchAllAppointmentsAsync(SearchParameters input, CancellationToken cancellationToken = default)
            => PostWithPaginatedResultAsync<SearchParameters, Models.Appointment>("Appointment", "CommonModule/Search_SearchAppointments", input, cancellationToken);

        /// <summary>
        /// Counterpart of SearchDocumentsAsync with no case id in the path, using the same
        /// FolderAndDocument name string.
        /// </summary>
        public Task<PaginatedApiResponse<Models.Document>> SearchAllDocumentsAsync(SearchParameters input, CancellationToken cancellationToken = default)
            => PostWithPaginatedResultAsync<SearchParameters, Models.Document>("FolderAndDocument", "CommonModule/Search_SearchDocuments", input, cancellationToken);

        /// <summary>
        /// Pages bare DateTime values and, unlike most searches here, passes no leading name string
        /// to the helper.
        /// </summary>
        public Task<PaginatedApiResponse<DateTime>> SearchDaysWithAppointmentsAsync(SearchParameters input, CancellationToken cancellationToken = default)
            => PostWithPaginatedResultAsync<SearchParameters, DateTime>("CommonModule/Search_SearchDaysWithAppointments", input, cancellationToken);

        /// <summary>
        /// Same shape as SearchDaysWithAppointmentsAsync, sent to the timesheet-days endpoint.
        /// </summary>
        public Task<PaginatedApiResponse<DateTime>> SearchDaysWithTimesheetsAsync(SearchParameters input, CancellationToken cancellationToken = default)
            => PostWithPaginatedResultAsync<SearchParameters, DateTime>("CommonModule/Search_SearchDaysWithTimesheets", input, cancellationToken);

        /// <summary>
        /// Reads the reply into ApiResponse&lt;TimesheetPaginatedResult&gt; instead of a
        /// PaginatedApiResponse, so it works on the HttpResponseMessage directly rather than
        /// through a result helper.
        /// </summary>
        public async Task<ApiResponse<TimesheetPaginatedResult>> SearchTimesheetsAsync(TimesheetSearchParameters input, CancellationToken cancellationToken = default)
        {
            // using var keeps the response open until the method returns. The content is awaited
            // on the next line, inside that scope, so the body is read before the response is
            // disposed.
            using var httpResponse = await PostWitHttpResponseMessageAsync<TimesheetSearchParameters>("CommonModule/Search_SearchTimesheets", input, cancellationToken);

            return await httpResponse.GetContentAs<ApiResponse<TimesheetPaginatedResult>>();
        }

        public Task<ApiResponse<CalendarOptionsDto>> GetCalendarGlobalOptionsAsync(CancellationToken cancellationToken = default)
            => GetAsync<CalendarOptionsDto>("CalendarOptions", "CommonModule/Options_GetCalendarGlobalOptions", cancellationToken);

        /// <summary>
        /// filterText is joined by concatenation, so a null value yields an empty "filterText=". The
        /// text is escaped as a query value before it is joined.
        /// </summary>
        public Task<ApiResponse<ParticipantsSelectorDto>> GetCasePartecipantsAsync(string filterText, CancellationToken cancellationToken = default)
            => GetAsync<ParticipantsSelectorDto>("ParticipantsSelector", "IdentityModule/IdenititySelector_GetParticipants?filterText="+ Uri.EscapeDataString(filterText ?? string.Empty), cancellationToken);

        /// <summary>
        /// Overload keyed by case id instead of filter text, with a different endpoint and a
        /// ParticipantsCaseSelectorDto result rather than ParticipantsSelectorDto.
        /// </summary>
        public Task<ApiResponse<ParticipantsCaseSelectorDto>> GetCasePartecipantsAsync(long caseId, CancellationToken cancellationToken = default)
            => GetAsync<ParticipantsCaseSelectorDto>("ParticipantsCaseSelector", $"IdentityModule/IdenititySelector_GetCaseParticipants?caseId={caseId}", cancellationToken);

        /// <summary>
        /// Loads an existing appointment as TinyAppointmentFormDto, while CreateAppointmentAsync
        /// and UpdateAppointmentAsync send AppointmentFormDto.
        /// </summary>
        public Task<ApiResponse<TinyAppointmentFormDto>> GetAppointmentFormAsync(long id, CancellationToken cancellationToken = default)
            => GetAsync<TinyAppointmentFormDto>("TinyAppointmentFormDto", $"CalendarModule/AppointmentForm_Get?id={id}", cancellationToken);

        /// <summary>
        /// Needs both a case id and an identity id, whereas the task variant below takes only
        /// caseId.
        /// </summary>
        public Task<ApiResponse<Identity>> GetAppointmentDefaultOwnerAsync(long caseId, long identityId, CancellationToken cancellationToken = default)
            => GetAsync<Identity>("Identity", $"CalendarModule/AppointmentForm_GetAppointmentDefaultOwner?caseId={caseId}&identityId={identityId}", cancellationToken);

        public Task<ApiResponse<Identity>> GetTaskDefaultOwnerAsync(long caseId, CancellationToken cancellationToken = default)
            => GetAsync<Identity>("Identity", $"TaskModule/TaskForm_GetTaskDefaultOwner?caseId={caseId}", cancellationToken);

        /// <summary>
        /// The unnamed GetListAsync overload takes the element type, so GetListAsync&lt;string&gt;
        /// yields ApiResponse&lt;IEnumerable&lt;string&gt;&gt;. locationRule is placed in the query
        /// as given; a null string interpolates as empty, giving locationRule=.
        /// </summary>
        public Task<ApiResponse<IEnumerable<string>>> GetCaseLocationsAsync(long idCase, string locationRule, CancellationToken cancellationToken = default)
            => GetListAsync<string>($"CalendarModule/AppointmentForm_GetCaseLocations?idCase={idCase}&locationRule={locationRule}", cancellationToken);

        /// <summary>
        /// Takes no query values and reads the extensions as strings; the path sits outside the
        /// module prefixes the other calls use.
        /// </summary>
        public Task<ApiResponse<IEnumerable<string>>> GetForbiddenFileExtensionsAsync(CancellationToken cancellationToken = default)
            => GetListAsync<string>("WKServiceCore/GetForbiddenFileExtensions");

        /// <summary>
        /// POST with a null body and all inputs in the query. id is nullable, so when absent the
        /// path ends in an empty value: category 3 with no id gives ?category=3&amp;id=.
        /// </summary>
        public Task<ApiResponse<InitializeAppointmentDto>> GetInitializeAppointmentAsync(long category, long? id = default, CancellationToken cancellationToken = default)
            => PostWithResultAsync<object, InitializeAppointmentDto>("InitializeAppointment", $"CalendarModule/AppointmentForm_InitializeAppointmentForm?category={category}&id={id}", null, cancellationToken);

        /// <summary>
        /// default for the object body type is null, the same empty body
        /// GetInitializeAppointmentAsync passes. A null idTimesheet leaves timesheetId= empty in
        /// the query.
        /// </summary>
        public Task<ApiResponse<InitializeTimesheetFormDto>> GetInitializeTimesheetAsync(long? idTimesheet, CancellationToken cancellationToken = default)
            => PostWithResultAsync<object, InitializeTimesheetFormDto>("InitializeTimesheetFormDto", $"TimesheetModule/TimesheetForm_InitializeTimesheetForm?timesheetId={idTimesheet}", default, cancellationToken);

        /// <summary>
        /// Reads a stored timesheet into TimesheetFormSaveDto, the same type sent by the create,
        /// update and rate calculation calls.
        /// </summary>
        public Task<ApiResponse<TimesheetFormSaveDto>> GetTimesheetAsync(long idTimesheet, CancellationToken cancellationToken = default)
            => GetAsync<TimesheetFormSaveDto>("TimesheetFormSaveDto", $"TimesheetModule/TimesheetForm_GetTimesheet?id={idTimesheet}", cancellationToken);

        public Task<ApiResponse<TimesheetHoursDto>> GetTimesheetWorkedHoursAsync(DateTime date, CancellationToken cancellationToken = default)
        {
            // This custom format pads month and day to two digits and drops the time of day, so
            // any time on one day gives the same query value. The year, month and day come from
            // the current culture's calendar.
            var dateParameter = date.ToString("yyyy-MM-dd");

            return GetAsync<TimesheetHoursDto>("TimesheetHoursDto", $"TimesheetModule/TimesheetPage_GetTimesheetWorkedHours?date={dateParameter}", cancellationToken);
        }

        /// <summary>
        /// Create uses POST and update uses PUT with the same TimesheetFormSaveDto, and both read
        /// back a ResponseTimesheet.
        /// </summary>
        public Task<ApiResponse<ResponseTimesheet>> TimesheetFormCreateAsync(TimesheetFormSaveDto timesheetFormSaveDto, CancellationToken cancellationToken = default)
            => PostWithResultAsync<TimesheetFormSaveDto, ResponseTimesheet>("TimesheetModule/TimesheetForm_CreateTimesheet", timesheetFormSaveDto, cancellationToken);

        public Task<ApiResponse<ResponseTimesheet>> TimesheetFormUpdateAsync(TimesheetFormSaveDto timesheetFormSaveDto, CancellationToken cancellationToken = default)
            => PutWithResultAsync<TimesheetFormSaveDto, ResponseTimesheet>("TimesheetModule/TimesheetForm_UpdateTimesheet", timesheetFormSaveDto, cancellationToken);

        /// <summary>
        /// caseId is optional, and when null the query reads caseId= with no value. The unnamed
        /// GetListAsync overload is used here, so the type argument is the element type
        /// FeeTableDto.
        /// </summary>
        public Task<ApiResponse<IEnumerable<FeeTableDto>>> GetFeeTablesAsync(long? caseId = default, CancellationToken cancellationToken = default)
            => GetListAsync<FeeTableDto>($"TimesheetModule/TimesheetForm_GetFeeTables?caseId={caseId}", cancellationToken);

        /// <summary>
        /// Reads a single fee table; a null caseId is sent as an empty value, as in
        /// GetFeeTablesAsync.
        /// </summary>
        public Task<ApiResponse<FeeTableDto>> GetFeeTableAsync(long? caseId = default, CancellationToken cancellationToken = default)
            => GetAsync<FeeTableDto>("FeeTableDto", $"TimesheetModule/TimesheetForm_GetFeeTable?caseId={caseId}", cancellationToken);

        /// <summary>
        /// The body and the result are both TimesheetFormSaveDto, so the same model goes out and
        /// comes back from the rate calculation.
        /// </summary>
        public Task<ApiResponse<TimesheetFormSaveDto>> CalculateTimeSheetRatesAsync(TimesheetFormSaveDto timesheetFormSaveDto, CancellationToken cancellationToken = default)
            => PostWithResultAsync<TimesheetFormSaveDto, TimesheetFormSaveDto>("TimesheetFormSaveDto", "TimesheetModule/TimesheetForm_CalculateTimeSheetRates", timesheetFormSaveDto, cancellationToken);

        /// <summary>
        /// Same round trip as CalculateTimeSheetRatesAsync, sent to the billing-item endpoint.
        /// </summary>
        public Task<ApiResponse<TimesheetFormSaveDto>> CalculateBillingItemRatesAsync(TimesheetFormSaveDto timesheetFormSaveDto, CancellationToken cancellationToken = default)
            => PostWithResultAsync<TimesheetFormSaveDto, TimesheetFormSaveDto>("TimesheetFormSaveDto", "TimesheetModule/TimesheetForm_CalculateBillingItemRates", timesheetFormSaveDto, cancellationToken);

        /// <summary>
        /// POST with no body and no query values; the bool comes back wrapped in
        /// ApiResponse&lt;bool&gt;.
        /// </summary>
        public Task<ApiResponse<bool>> IsTimesheetCreationBlockedForArchivedCaseAsync(CancellationToken cancellationToken = default)
            => PostWithResultAsync<object, bool>("TimesheetModule/TimesheetForm_IsTimesheetCreationBlockedForArchivedCase", default, cancellationToken);

        /// <summary>
        /// Same query layout as GetInitializeAppointmentAsync: category is always sent, and id is
        /// left empty when null.
        /// </summary>
        public Task<ApiResponse<InitializeTaskDto>> GetInitializeTaskAsync(long category, long? id = default, CancellationToken cancellationToken = default)
            => PostWithResultAsync<object, InitializeTaskDto>("InitializeTask", $"TaskModule/TaskForm_InitializeTaskForm?category={category}&id={id}", null, cancellationToken);

        public Task<ApiResponse<TaskFormDto>> GetTaskFormAsync(long id, CancellationToken cancellationToken = default)
            => GetAsync<TaskFormDto>("TaskFormDto", $"TaskModule/TaskForm_Get?id={id}", cancellationToken);

        /// <summary>
        /// The id argument is sent under the key typeId, and isGroup goes out as True or False.
        /// </summary>
        public Task<ApiResponse<IEnumerable<CalendarLinkedTaskDto>>> GetDefaultLinkedTaskAsync(long id, long ownerId, bool isGroup, CancellationToken cancellationToken = default) 
            => GetListAsync<IEnumerable<CalendarLinkedTaskDto>>("CalendarLinkedTask", $"TaskModule/TaskForm_GetDefaultLinkedTasks?typeId={id}&ownerId={ownerId}&isGroup={isGroup}", cancellationToken);

        /// <summary>
        /// Posts the TaskFormDto and reads an int back inside ApiResponse&lt;int&gt;, as
        /// CreateAppointmentAsync below also does.
        /// </summary>
        public Task<ApiResponse<int>> TaskFormCreateAsync(TaskFormDto taskFormDto, CancellationToken cancellationToken = default) 
            => PostWithResultAsync<TaskFormDto, int>("TaskModule/TaskForm_Create", taskFormDto, cancellationToken);

        public Task<ApiResponse<int>> CreateAppointmentAsync(AppointmentFormDto appointmentFormDto, CancellationToken cancellationToken = default)
            => PostWithResultAsync<AppointmentFormDto, int>("CalendarModule/AppointmentForm_Create", appointmentFormDto, cancellationToken);

        /// <summary>
        /// Updates go out as PUT and return no payload, unlike create, which reads back an int.
        /// </summary>
        public Task<ApiResponse> UpdateAppointmentAsync(AppointmentFormDto appointmentFormDto, CancellationToken cancellationToken = default)
            => PutAsync("CalendarModule/AppointmentForm_Update", appointmentFormDto, cancellationToken);

        public Task<ApiResponse> TaskFormUpdateAsync(TaskFormDto taskFormDto, CancellationToken cancellationToken = default)
            => PutAsync("TaskModule/TaskForm_Update", taskFormDto, cancellationToken);

        /// <summary>
        /// Sends the DTO together with a Xamarin.Essentials FileResult through the inherited
        /// UploadAsync helper, and reads the reply as a Document.
        /// </summary>
        public Task<ApiResponse<Models.Document>> UploadDocumentAsync(UploadDocumentDTO inputContent, FileResult fileResult, CancellationToken cancellationToken = default)
            => UploadAsync<UploadDocumentDTO, Models.Document>("DocumentModule/DocumentsCommon_Upload", inputContent, fileResult, cancellationToken);

        /// <summary>
        /// Reads the notification settings as NotificationSettingsDto, the same type
        /// SaveNotificationSettingAsync posts back.
        /// </summary>
        public Task<ApiResponse<NotificationSettingsDto>> GetInitializeNotificationSettingAsync(CancellationToken cancellationToken = default)
            => GetAsync<NotificationSettingsDto>("NotificationSettings", "NotificationModule/MobileNotificationPage_GetNotificationSettings", cancellationToken);

        /// <summary>
        /// The id argument is sent under the query key virtualFolderId.
        /// </summary>
        public Task<ApiResponse<FolderAndDocument>> GetFolderByid(long id, CancellationToken cancellationToken = default)
            => GetAsync<FolderAndDocument>("FolderAndDocument", $"CommonModule/Search_GetFolderById?virtualFolderId={id}", cancellationToken);

        public Task<ApiResponse> SaveNotificationSettingAsync(NotificationSettingsDto notificationSettings, CancellationToken cancellationToken = default)
            => PostAsync("NotificationModule/MobileNotificationPage_SaveNotificationSettings", notificationSettings, cancellationToken);

        /// <summary>
        /// Passes only the cancellation token, by name, so the helper's body parameter is left at
        /// its default.
        /// </summary>
        public Task<ApiResponse<int>> CountPendingNotificationsAsync(CancellationToken cancellationToken = default)
            => PostWithResultAsync<object, int>("NotificationModule/MobileNotificationPage_CountPendingNotifications", cancellationToken: cancellationToken);

        public Task<PaginatedApiResponse<Notification>> SearchNotificationsAsync(SearchParameters input, CancellationToken cancellationToken = default)
            => PostWithPaginatedResultAsync<SearchParameters, Notification>("Notification", "NotificationModule/MobileNotificationPage_SearchPendingNotifications", input, cancellationToken);

        /// <summary>
        /// An enum interpolates as its member name for a defined single value, so the query carries
        /// the AreaNotificationType name rather than its number.
        /// </summary>
        public Task<ApiResponse> DismissAllNotificationAsync(AreaNotificationType area, CancellationToken cancellationToken = default)
            => PostAsync($"NotificationModule/MobileNotificationPage_DismissAllNotification?area={area}", cancellationToken);

        /// <summary>
        /// correlationId is appended by concatenation, so a null value yields correlationId= with
        /// nothing after it.
        /// </summary>
        public Task<ApiResponse> DismissNotificationAsync(string correlationId, CancellationToken cancellationToken = default)
            => PostAsync("NotificationModule/MobileNotificationPage_DismissNotification?correlationId="+ correlationId, cancellationToken);

        /// <summary>
        /// Registers or updates the device from the NotificationDeviceDto body; the reply carries
        /// no payload.
        /// </summary>
        public Task<ApiResponse> FirebaseRegisterOrUpdateDevice(NotificationDeviceDto notificationDeviceDto, CancellationToken cancellationToken = default)
            => PostAsync("NotificationModule/MobileNotificationPage_RegisterOrUpdateDevice", notificationDeviceDto, cancellationToken);

        /// <summary>
        /// POST with no body and no query values, unlike the register call above, which sends a
        /// NotificationDeviceDto.
        /// </summary>
        public Task<ApiResponse> FirebaseUnregisterDevice(CancellationToken cancellationToken = default)
            => PostAsync("NotificationModule/MobileNotificationPage_UnregisterDevice", cancellationToken);
    }
}
