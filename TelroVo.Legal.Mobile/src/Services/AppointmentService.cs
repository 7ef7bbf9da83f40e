/*
 * Loads appointment data from the remote API into observable collections held on the service
 * instance and rebuilds them in place: a paged case appointment list, a calendar view window, a
 * set of days that have appointments, a day-by-day agenda list and a participant tree. Every
 * request goes through ApiClient.GetInstance(). SearchAsync, SearchCalendarAsync,
 * SearchDaysOfCalendarAsync and SearchCalendarAppointmentsAsync first check the
 * "AppointmentAndHearings" permission and return early without touching state when it is missing.
 * SearchAsync and SearchCalendarAsync share one lock, so they run one at a time. The agenda list
 * is rebuilt under a second lock and gets its data through SearchCalendarAppointmentsAsync. The
 * remaining methods pass form data through, and GetInitializeAppointmentAsync also flattens the
 * activity-type folder tree from the server into a plain list.
 */
namespace TelroVo.Legal.Mobile.Services
{
    using System;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using TinyHelpers.Threading;
    using Xamarin.Forms;
    using Xamarin.CommunityToolkit.ObjectModel;
    using TelroVo.Core.Mobile.Abstractions.Annotations;
    using TelroVo.Core.Mobile.Abstractions.Extensions;
    using TelroVo.Core.Mobile.Abstractions.Models.Common;
    using TelroVo.Core.Mobile.Abstractions.Services;
    using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
    using TelroVo.Legal.Mobile.Services.Api;
    using TelroVo.Core.Mobile.Abstractions.Services.Remote;
    using TelroVo.Legal.Mobile.Models;
    using TelroVo.Legal.Mobile.Models.Appointments;
    using TelroVo.Legal.Mobile.Models.Calendar;
    using TelroVo.Legal.Mobile.Models.Participant;
    using Syncfusion.SfCalendar.XForms;

    /// <summary>
    /// Loaded lists are kept as instance state, and the public collections are filled and trimmed
    /// in place rather than replaced; PartecipantsSelector is the exception, since each participant
    /// load assigns a new collection to it.
    /// </summary>
    [WKService(ServiceLifetime.Singleton)]
    public class AppointmentService : WKServiceBase
    {
        /// <summary>
        /// Page size for SearchAsync, also used to decide whether another page may exist.
        /// </summary>
        private readonly int appointmentsPerPage = 25;
        /// <summary>
        /// Next page index for SearchAsync. It is reset to 0 on a clear search and advanced after
        /// each request, and it is read and changed only under loadAppointmentsLock.
        /// </summary>
        private int currentPage;
        /// <summary>
        /// Page size for the SearchCalendarAsync loop; a page holding at least this many items
        /// triggers another request.
        /// </summary>
        private readonly int appointmentsCalendarPerPage = 100;
        private readonly int appointmentsDatePerPage = 1500;
        /// <summary>
        /// Half-width in days of the SearchCalendarAsync window: for a currentDate of the 10th the
        /// request covers the 4th through the 16th.
        /// </summary>
        private readonly int offset = 6;
        /// <summary>
        /// Half-width in days of the window queried by SearchDaysOfCalendarAsync, so each call
        /// spans 60 days around currentDate.
        /// </summary>
        private readonly int offsetDate = 30;
        /// <summary>
        /// Added to a midnight date to give an inclusive end of that day, e.g. 5 March 00:00
        /// becomes 5 March 23:59:59.
        /// </summary>
        private readonly TimeSpan endDatedayHours = new TimeSpan(23, 59, 59);
        /// <summary>
        /// Page counter for SearchDaysOfCalendarAsync, set back to 0 at the start of every call.
        /// </summary>
        private int currentDatePage;

        private readonly ITranslationService translationService;
        private readonly IAuthorizationService authorizationService;
        /// <summary>
        /// Serializes SearchAsync and SearchCalendarAsync, so two searches never change currentPage
        /// or the calendar view at the same time.
        /// </summary>
        private readonly AsyncLock loadAppointmentsLock = new AsyncLock();
        /// <summary>
        /// Guards the rebuild of AgendaAppointments in SearchAgendaAppointmentsAsync.
        /// </summary>
        private readonly AsyncLock laoditemsLock = new AsyncLock();

        public AppointmentService(IAuthorizationService authorizationService, ITranslationService translationService)
        {
            this.translationService = translationService;
            this.authorizationService = authorizationService;
        }

        #region Properties
        public ObservableCollection<Appointment> Appointments { get; } = new ObservableCollection<Appointment>();

        public int TotalCount { get; set; }

        public ObservableCollection<Appointment> AppointmentsCalendar { get; } = new ObservableCollection<Appointment>();

        /// <summary>
        /// Events for the calendar view, built by SearchCalendarAsync; an Id already in the
        /// collection is not added again.
        /// </summary>
        public ObservableRangeCollection<CalendarAppointment> AppointmentsCalendarView { get; set; } = new ObservableRangeCollection<CalendarAppointment>();

        /// <summary>
        /// Days already marked as having appointments. It is kept in step with AppointmentsDateView
        /// and used to skip days that are already present.
        /// </summary>
        public ObservableRangeCollection<DateTime?> AppointmentsDate { get; } = new ObservableRangeCollection<DateTime?>();

        public CalendarEventCollection AppointmentsDateView { get; set; } = new CalendarEventCollection();

        /// <summary>
        /// Agenda list that mixes one header entry per day with that day's appointments placed
        /// right after it.
        /// </summary>
        public ObservableCollection<AgendaAppointment> AgendaAppointments { get; set; } = new ObservableCollection<AgendaAppointment>();

        public int TotalCountCalendar { get; set; }

        /// <summary>
        /// Two-level participant tree: each root is a section such as case parties or office
        /// members, and each child is a TypeName group of participants.
        /// </summary>
        public IEnumerable<RootTreeViewItemBase<RootTreeViewItemBase<GeneralParticipant>>> PartecipantsSelector { get; set; }

        #endregion

        /// <summary>
        /// Method to Search record
        /// </summary>
        /// <param name="clear"></param>
        /// <param name="fullTextFilter"></param>
        /// <param name="CaseId"></param>
        /// <returns></returns>
        public async Task<bool> SearchAsync(bool clear, string fullTextFilter, long CaseId)
        {
            // Without the permission nothing is fetched and no collection changes; the result is
            // false, the same value returned when no further page exists.
            if (!this.authorizationService.Contains("AppointmentAndHearings"))
            {
                return false;
            }

            // The lock is held across the awaited request, so a second call waits until the first
            // has merged its page.
            using (await this.loadAppointmentsLock.LockAsync())
            {
                if (clear)
                {
                    // A clear search starts again from page 0; otherwise the request continues
                    // from where the last call stopped.
                    this.currentPage = 0;
                }

                var sortConditions = new List<SortCondition>
                {
                    new SortCondition(nameof(Appointment.StartingDateTime), SortOrder.Descending)
                };

                // currentPage++ sends the current index and then advances it, so the next
                // non-clear call requests the following page.
                var parameters = new SearchParameters(this.currentPage++, this.appointmentsPerPage, fullTextFilter, sortConditions, null);
                PaginatedResult<Appointment> appointments = (await ApiClient.GetInstance().SearchCaseAppointmentsAsync(parameters, CaseId)).GetPaginatedResult();
                // The page is merged through UpdateWith with clear passed along, so the same call
                // serves both a fresh search and loading more.
                this.Appointments.UpdateWith(appointments, clear);
                this.TotalCount = appointments.TotalCount;

                // True only when this page was full and the total is above one page. For example,
                // a total of 60 gives true for page 0 (25 items) and page 1 (25 items) and false
                // for page 2 (10 items); a total of exactly 25 gives false at once.
                return appointments.Items.Count() == this.appointmentsPerPage && appointments.TotalCount > this.appointmentsPerPage;
            }
        }

        /// <summary>
        /// Method to Search Calendar
        /// </summary>
        /// <param name="clear"></param>
        /// <param name="currentDate"></param>
        /// <param name="fullTextFilter"></param>
        /// <param name="ownerId"></param>
        /// <returns></returns>
        public async Task SearchCalendarAsync(bool clear, DateTime currentDate, string fullTextFilter, long ownerId)
        {
            if (!this.authorizationService.Contains("AppointmentAndHearings"))
            {
                return;
            }

            using (await this.loadAppointmentsLock.LockAsync())
            {
                if (clear)
                {
                    // Without clear, events from earlier windows stay and new ones are appended.
                    this.AppointmentsCalendarView.Clear();
                }
                // Local page counter, so every call fetches the whole window starting from page 0.
                int currentCalendarPage = 0;
                PaginatedResult<Appointment> appointments = new PaginatedResult<Appointment>();
                // Repeats while a page comes back full: 230 matching items take pages of 100, 100
                // and 30, while a total of exactly 200 needs a third request, which ends the loop
                // by returning fewer items.
                do
                {
                    var sortConditions = new SortCondition(nameof(Appointment.StartingDateTime), SortOrder.Descending);

                    // The window runs from currentDate minus offset days to currentDate plus
                    // offset days and is limited to the given owner; ownerId is narrowed to int
                    // for the Owner list.
                    var paginationClassitems = new SearchAppointmentsParameter()
                    {
                        CurrentPage = currentCalendarPage++,
                        Offset = this.appointmentsCalendarPerPage,
                        FullTextFilter = fullTextFilter,
                        SortConditions = new List<SortCondition> { sortConditions },
                        DatePeriod = new List<DateTime> { currentDate.AddDays(-this.offset), currentDate.AddDays(this.offset) },
                        Owner = new List<int> { (int)ownerId },
                    };
                    appointments = (await ApiClient.GetInstance().SearchAllAppointmentsAsync(paginationClassitems)).GetPaginatedResult();
                    var items = appointments.Items
                    .Where(
                        x =>
                        {
                            var act = x;
                            // Only appointments with both a start and an end are shown, and an Id
                            // already in the view is skipped, so repeated or overlapping windows
                            // do not add the same appointment twice.
                            if (act.EndingDateTime.HasValue)
                                if (act.StartingDateTime.HasValue)
                                    return this.AppointmentsCalendarView != null && !this.AppointmentsCalendarView.Any(y => y.Id == x.Id);
                            return false;
                        })
                    .Select(
                        it =>
                        {
                            var act = it;
                            // The start is moved one minute later and the end one minute earlier,
                            // e.g. 09:00–10:00 becomes 09:01–09:59. The appointment Id is passed
                            // both as the first and the fifth constructor argument.
                            return new CalendarAppointment((int)act.Id, act.StartingDateTime.GetValueOrDefault().AddMinutes(1), act.EndingDateTime.GetValueOrDefault().AddMinutes(-1), act.Subject, (int)act.Id, act.Location, act.ColorHex, act.AllDay.GetValueOrDefault(), act.ActivityTypeIcon, act.TypeCategory, act.Case, act.Case?.ReferenceName);
                        }).ToList();

                    // Added as one batch with an Add notification.
                    this.AppointmentsCalendarView.AddRange(items, NotifyCollectionChangedAction.Add);
                    // Holds the total reported by the last page fetched.
                    this.TotalCountCalendar = appointments.TotalCount;
                } while (appointments.Items.Count() >= this.appointmentsCalendarPerPage);
            }
        }

        /// <summary>
        /// Method to search days of calendar
        /// </summary>
        /// <param name="clear"></param>
        /// <param name="currentDate"></param>
        /// <param name="fullTextFilter"></param>
        /// <param name="ownerId"></param>
        /// <returns></returns>
        public async Task SearchDaysOfCalendarAsync(bool clear, DateTime currentDate, string fullTextFilter, long ownerId)
        {
            if (!this.authorizationService.Contains("AppointmentAndHearings"))
            {
                return;
            }

            if (clear)
            {
                // Both day collections are cleared together so they stay aligned.
                this.AppointmentsDateView.Clear();
                this.AppointmentsDate.Clear();
            }

            this.currentDatePage = 0;
            PaginatedResult<DateTime> resultOfDays = new PaginatedResult<DateTime>();
            do
            {
                // The filters are sent as generic expressions: a Between comparison on datePeriod
                // and an Equal comparison on owner.
                var paginationFilterStartingDate = new ExpressionFilter()
                {
                    PropertyName = "datePeriod",
                    Comparison = Comparison.Between,
                    Operator = BitWiseOperator.OR,
                    Values = new List<object>() { currentDate.AddDays(-this.offsetDate), currentDate.AddDays(this.offsetDate) },
                };

                var paginationFilterOwner = new ExpressionFilter()
                {
                    PropertyName = "owner",
                    Comparison = Comparison.Equal,
                    Operator = BitWiseOperator.OR,
                    Values = new List<object>() { ownerId },
                };

                var paginationClassitems = new SearchAppointmentsParameter()
                {
                    CurrentPage = this.currentDatePage++,
                    Offset = this.appointmentsDatePerPage,
                    FilterConditions = new List<ExpressionFilter>
                    {
                        paginationFilterStartingDate,
                        paginationFilterOwner,
                    },
                };

                // The server returns dates rather than appointments; a page of at least 1500 dates
                // triggers another request.
                resultOfDays = (await ApiClient.GetInstance().SearchDaysWithAppointmentsAsync(paginationClassitems)).GetPaginatedResult();
                // Skips days already in AppointmentsDate, whether they came from earlier calls
                // without clear or from earlier pages of this loop.
                foreach (var it in resultOfDays.Items
                    .Where(x => this.AppointmentsDate != null && !this.AppointmentsDate.Any(y => y == x))
                    .Select(it => (DateTime?)it).ToList())
                {
                    // Each new day becomes a single-point inline event (start equals end) with a
                    // fixed color, and its date is recorded so it is not added twice.
                    this.AppointmentsDateView.Add(new CalendarInlineEvent() { StartTime = it.GetValueOrDefault(), EndTime = it.GetValueOrDefault(), Color = Xamarin.Forms.Color.FromHex("#232323"), });
                    this.AppointmentsDate.Add(it);
                }
            }
            while (resultOfDays.Items.Count() >= this.appointmentsDatePerPage);
        }

        /// <summary>
        /// Method to get calendar globaloption
        /// </summary>
        /// <returns></returns>
        public async Task<CalendarOptionsDto> GetCalendarGlobalOptionsAsync()
        {
            // Returns the Result of the API response as is.
            return (await ApiClient.GetInstance().GetCalendarGlobalOptionsAsync()).Result;
        }

        /// <summary>
        /// Method to Initial data
        /// </summary>
        /// <param name="category"></param>
        /// <param name="id"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task<InitializeAppointmentDto> GetInitializeAppointmentAsync(long category, long? id = null, CancellationToken cancellationToken = default)
        {
            var response = await ApiClient.GetInstance().GetInitializeAppointmentAsync(category, id, cancellationToken);
            // The response object is changed in place, with the flattened type list added, before
            // its Result is returned.
            response = this.GetInitializeAppointmentWithTypeListAsync(response);
            return response.Result;
        }

        /// <summary>
        /// Method to get list of activetype from children
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        private ApiResponse<InitializeAppointmentDto> GetInitializeAppointmentWithTypeListAsync(ApiResponse<InitializeAppointmentDto> response)
        {
            // AvailableActiviyTypes is replaced only when activity types are present; otherwise
            // whatever the server sent there is left as it was.
            if (response?.Result != null && response.Result.ActiviyTypes != null && response.Result.ActiviyTypes.Any())
            {
                response.Result.AvailableActiviyTypes = new List<CalendarActivityTypeSelectorDto>();
                response.Result.AvailableActiviyTypes.AddRange(this.GetCalendarActivityTypeFromChildren(response.Result.ActiviyTypes));
            }

            return response;
        }

        /// <summary>
        /// Method to get list of activetype from children
        /// </summary>
        /// <param name="activiyTypes"></param>
        /// <returns></returns>
        private List<CalendarActivityTypeSelectorDto> GetCalendarActivityTypeFromChildren(IEnumerable<CalendarActivityTypeFoldersDto> activiyTypes)
        {
            // Depth-first flattening: a node with children contributes only its descendants'
            // types, and a leaf contributes its own Type if that is not null. Folder A holding
            // leaf B (type X) and folder C with leaf D (type Y) yields [X, Y]. A folder whose
            // Children list is empty is treated as a leaf.
            var calendarActivityTypes = new List<CalendarActivityTypeSelectorDto>();

            // A null or empty input yields an empty list.
            if (activiyTypes != null && activiyTypes.Any())
            {
                foreach (var activiytype in activiyTypes)
                {
                    if (activiytype.Children != null && activiytype.Children.Any())
                    {
                        calendarActivityTypes.AddRange(this.GetCalendarActivityTypeFromChildren(activiytype.Children));
                    }
                    else if (activiytype.Type != null)
                    {
                        calendarActivityTypes.Add(activiytype.Type);
                    }
                }
            }

            return calendarActivityTypes;
        }

        /// <summary>
        /// Method to create appointment
        /// </summary>
        /// <param name="appointmentFormDto"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public Task<ApiResponse<int>> CreateAppointmentAsync(AppointmentFormDto appointmentFormDto, CancellationToken cancellationToken = default)
        {
            return ApiClient.GetInstance().CreateAppointmentAsync(appointmentFormDto, cancellationToken);
        }

        /// <summary>
        /// Method update appointment
        /// </summary>
        /// <param name="appointmentFormDto"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public Task<ApiResponse> UpdateAppointmentAsync(AppointmentFormDto appointmentFormDto, CancellationToken cancellationToken = default)
        {
            return ApiClient.GetInstance().UpdateAppointmentAsync(appointmentFormDto, cancellationToken);
        }

        /// <summary>
        /// Method to get participants
        /// </summary>
        /// <param name="caseId"></param>
        /// <param name="fulltextfilter"></param>
        /// <returns></returns>
        public async Task<bool> GetPartecipantsAsync(long? caseId, string fulltextfilter)
        {
            // A non-blank filter takes precedence over caseId; with neither, PartecipantsSelector
            // is left untouched.
            if (!string.IsNullOrWhiteSpace(fulltextfilter))
            {
                await this.GetPartecipantsAsync(fulltextfilter);
            }
            else if (caseId != null)
            {
                await this.GetCaseParticipantsAsync(caseId);
            }

            // The result is false in every branch; the loaded tree is exposed through
            // PartecipantsSelector.
            return false;
        }

        /// <summary>
        /// Method to clear partecipants
        /// </summary>
        public void ClearParticipants()
        {
            // Resets the selector to an empty collection.
            this.PartecipantsSelector = new ObservableCollection<RootTreeViewItemBase<RootTreeViewItemBase<GeneralParticipant>>>();
        }

        /// <summary>
        /// Method to get case participants
        /// </summary>
        /// <param name="caseId"></param>
        /// <returns></returns>
        public async Task<bool> GetCaseParticipantsAsync(long? caseId)
        {
            // A null caseId is sent as 0.
            var response = await ApiClient.GetInstance().GetCasePartecipantsAsync(caseId.GetValueOrDefault());
            var partecipants = new ObservableCollection<RootTreeViewItemBase<RootTreeViewItemBase<GeneralParticipant>>>();
            // Each party group from the server becomes one child node named by its TypeName, with
            // its identities as leaves; the server's grouping and order are kept.
            var selCaseParties = response?.Result?.Parties?.Select(sel => new RootTreeViewItemBase<GeneralParticipant>(sel.TypeName, GeneralParticipant.GeneralParticipants(sel.Identities))).ToList();
            if (selCaseParties != null && selCaseParties.Any())
            {
                // The first group under each root is flagged IsFirstItem.
                selCaseParties.First().IsFirstItem = true;
                var observableCaseParties = new ObservableCollection<RootTreeViewItemBase<GeneralParticipant>>();
                selCaseParties.ForEach(it => observableCaseParties.Add(it));
                // The root label is looked up through the translation service.
                partecipants.Add(new RootTreeViewItemBase<RootTreeViewItemBase<GeneralParticipant>>() { RootName = this.translationService.GetString("PartecipantSelector.CaseParties"), Nodes = observableCaseParties });
            }

            var selOffice = response?.Result?.OfficeMembers?.Select(sel => new RootTreeViewItemBase<GeneralParticipant>(sel.TypeName, GeneralParticipant.GeneralParticipants(sel.Identities))).ToList();
            if (selOffice != null && selOffice.Any())
            {
                selOffice.First().IsFirstItem = true;
                var observableOfficeMembers = new ObservableCollection<RootTreeViewItemBase<GeneralParticipant>>();
                selOffice.ForEach(it => observableOfficeMembers.Add(it));
                partecipants.Add(new RootTreeViewItemBase<RootTreeViewItemBase<GeneralParticipant>>() { RootName = this.translationService.GetString("PartecipantSelector.OfficeMembers"), Nodes = observableOfficeMembers });
            }

            // Roots come in the order case parties, then office members, and only non-empty
            // sections appear; the first root is flagged and the selector receives a list copy.
            if (partecipants != null && partecipants.Any())
            {
                partecipants.First().IsFirstItem = true;
                this.PartecipantsSelector = partecipants.ToList();
            }
            else
            {
                this.PartecipantsSelector = new List<RootTreeViewItemBase<RootTreeViewItemBase<GeneralParticipant>>>();
            }

            // A null result gives an empty selector and false.
            return response?.Result != null;
        }

        /// <summary>
        /// Method to get participants
        /// </summary>
        /// <param name="fulltextfilter"></param>
        /// <returns></returns>
        public async Task<bool> GetPartecipantsAsync(string fulltextfilter)
        {
            // Builds the same kind of tree as GetCaseParticipantsAsync, but from flat lists found
            // by text that are grouped here.
            var response = await ApiClient.GetInstance().GetCasePartecipantsAsync(fulltextfilter);
            var partecipants = new ObservableCollection<RootTreeViewItemBase<RootTreeViewItemBase<GeneralParticipant>>>();
            // GroupBy keeps the order in which each TypeName first appears, and the participants
            // inside a group are sorted by LastName. For example, the types Client, Witness,
            // Client give a Client group holding both clients, sorted, followed by a Witness
            // group.
            var selCaseParties = response.Result.CaseParties?.GroupBy(x => x.TypeName, (rootName, subList) => new { RootName = rootName, SubList = subList?.OrderBy(x => x.LastName).ToList() }).Select(sel => new RootTreeViewItemBase<GeneralParticipant>(sel.RootName, GeneralParticipant.GeneralParticipants(sel.SubList))).ToList();
            if (selCaseParties != null && selCaseParties.Any())
            {
                selCaseParties.First().IsFirstItem = true;
                var observableCaseParties = new ObservableCollection<RootTreeViewItemBase<GeneralParticipant>>();
                selCaseParties.ForEach(it => observableCaseParties.Add(it));
                partecipants.Add(new RootTreeViewItemBase<RootTreeViewItemBase<GeneralParticipant>>() { RootName = this.translationService.GetString("PartecipantSelector.CaseParties"), Nodes = observableCaseParties });
            }

            var selOffice = response.Result.OfficeMembers?.GroupBy(x => x.TypeName, (rootName, subList) => new { RootName = rootName, SubList = subList?.OrderBy(x => x.LastName).ToList() }).Select(sel => new RootTreeViewItemBase<GeneralParticipant>(sel.RootName, GeneralParticipant.GeneralParticipants(sel.SubList))).ToList();
            if (selOffice != null && selOffice.Any())
            {
                selOffice.First().IsFirstItem = true;
                var observableOfficeMembers = new ObservableCollection<RootTreeViewItemBase<GeneralParticipant>>();
                selOffice.ForEach(it => observableOfficeMembers.Add(it));
                partecipants.Add(new RootTreeViewItemBase<RootTreeViewItemBase<GeneralParticipant>>() { RootName = this.translationService.GetString("PartecipantSelector.OfficeMembers"), Nodes = observableOfficeMembers });
            }

            // Active groups are sorted by Name instead of LastName.
            var selAcGroups = response.Result.ActiveGroups?.GroupBy(x => x.TypeName, (rootName, subList) => new { RootName = rootName, SubList = subList?.OrderBy(x => x.Name).ToList() }).Select(sel => new RootTreeViewItemBase<GeneralParticipant>(sel.RootName, GeneralParticipant.GeneralParticipants(sel.SubList))).ToList();
            if (selAcGroups != null && selAcGroups.Any())
            {
                selAcGroups.First().IsFirstItem = true;
                var observableActiveGroups = new ObservableCollection<RootTreeViewItemBase<GeneralParticipant>>();
                selAcGroups.ForEach(it => observableActiveGroups.Add(it));
                partecipants.Add(new RootTreeViewItemBase<RootTreeViewItemBase<GeneralParticipant>>() { RootName = this.translationService.GetString("PartecipantSelector.ActiveGroups"), Nodes = observableActiveGroups });
            }

            var selOthers = response.Result.Others?.GroupBy(x => x.TypeName, (rootName, subList) => new { RootName = rootName, SubList = subList?.OrderBy(x => x.LastName).ToList() }).Select(sel => new RootTreeViewItemBase<GeneralParticipant>(sel.RootName, GeneralParticipant.GeneralParticipants(sel.SubList))).ToList();
            if (selOthers != null && selOthers.Any())
            {
                selOthers.First().IsFirstItem = true;
                var observableOthers = new ObservableCollection<RootTreeViewItemBase<GeneralParticipant>>();
                selOthers.ForEach(it => observableOthers.Add(it));
                partecipants.Add(new RootTreeViewItemBase<RootTreeViewItemBase<GeneralParticipant>>() { RootName = this.translationService.GetString("PartecipantSelector.Others"), Nodes = observableOthers });
            }

            // Up to four roots in a fixed order: case parties, office members, active groups,
            // others; empty sections are left out.
            if (partecipants != null && partecipants.Any())
            {
                partecipants.First().IsFirstItem = true;
                this.PartecipantsSelector = partecipants.ToList();
            }
            else
            {
                this.PartecipantsSelector = new List<RootTreeViewItemBase<RootTreeViewItemBase<GeneralParticipant>>>();
            }

            return response?.Result != null;
        }

        /// <summary>
        /// Method to get the default owner for the appointment in the dashboard
        /// </summary>
        /// <param name="caseId"></param>
        /// <param name="identityId"></param>
        /// <returns></returns>
        public async Task<Identity> GetAppointmentDefaultOwnerAsync(long caseId, long identityId)
        {
            // Returns the Result of the API response as is.
            return (await ApiClient.GetInstance().GetAppointmentDefaultOwnerAsync(caseId, identityId)).Result;
        }

        /// <summary>
        /// Method to get the locations
        /// </summary>
        /// <param name="caseId"></param>
        /// <param name="locationRule"></param>
        /// <returns></returns>
        public async Task<IEnumerable<string>> GetCaseLocationsAsync(long caseId, string locationRule)
        {
            // Returns the Result of the API response as is.
            return (await ApiClient.GetInstance().GetCaseLocationsAsync(caseId, locationRule)).Result;
        }

        /// <summary>
        /// Fetches up to 1000 appointments of one owner between StartDate and EndDate in one
        /// request, with no further pages. It returns null when the permission is missing. If the
        /// request throws, the exception is dropped and the Items of the newly constructed result
        /// are returned instead.
        /// </summary>
        public async Task<IEnumerable<Appointment>> SearchCalendarAppointmentsAsync(long ownerId, DateTime StartDate, DateTime EndDate)
        {
            if (!this.authorizationService.Contains("AppointmentAndHearings"))
            {
                return null;
            }

            PaginatedResult<Appointment> result = new PaginatedResult<Appointment>();
            var sortConditions = new SortCondition(nameof(Appointment.StartingDateTime), SortOrder.Descending);

            var paginationClassitems = new SearchAppointmentsParameter()
            {
                CurrentPage = 0,
                Offset = 1000,
                SortConditions = new List<SortCondition> { sortConditions },
                DatePeriod = new List<DateTime> { StartDate, EndDate },
                Owner = new List<int> { (int)ownerId },
            };
            try
            {
                var resp = await ApiClient.GetInstance().SearchAllAppointmentsAsync(paginationClassitems);
                result = resp.GetPaginatedResult();
            }
            catch (Exception)
            {
            }

            return result.Items;
        }

        /// <summary>
        /// Rebuilds or extends AgendaAppointments over a window chosen by agendaPageType, then adds
        /// one header per day and places each fetched appointment right after the header for its
        /// day.
        /// </summary>
        public async Task SearchAgendaAppointmentsAsync(long ownerId, AgendaPageType agendaPageType, bool clear = false, DateTime? selectedDate = null)
        {
            // Filled only for the Previous and Next cases, with entries lying more than 30 days
            // beyond the new window, so the list does not grow without bound.
            var itemsToRemove = new List<AgendaAppointment>();
            DateTime searchStartDateTime;
            DateTime searchEndDateTime;

            if (agendaPageType == AgendaPageType.Today)
            {
                // Today covers 61 days: from 30 days before today through the end of the 30th day
                // after today.
                searchStartDateTime = DateTime.Today.AddDays(-30);
                searchEndDateTime = DateTime.Today.AddDays(30).Add(this.endDatedayHours);
            }
            else if (agendaPageType == AgendaPageType.SelectedDate && selectedDate.HasValue)
            {
                // The same 61-day span, centred on the selected date; a SelectedDate call without
                // a date falls through to the branches below.
                searchStartDateTime = selectedDate.GetValueOrDefault().AddDays(-30);
                searchEndDateTime = selectedDate.GetValueOrDefault().AddDays(30).Add(this.endDatedayHours);
            }
            else if (agendaPageType == AgendaPageType.Previous && this.AgendaAppointments.Any())
            {
                var item = this.AgendaAppointments.FirstOrDefault();
                if (item == null)
                {
                    return;
                }
                // Previous fetches the 30 days before the first entry and ends one second before
                // its start; a first header at 1 May 00:00 gives 1 April 00:00 to 30 April
                // 23:59:59.
                searchStartDateTime = item.App.StartingDateTime.Value.AddDays(-30);
                searchEndDateTime = item.App.StartingDateTime.Value.AddSeconds(-1);
                // Entries starting after the new end plus 30 days are dropped; in that example,
                // those after 30 May 23:59:59.
                var endDateToRemove = searchEndDateTime.AddDays(30);
                itemsToRemove.AddRange(this.AgendaAppointments.Where(c => c.App.StartingDateTime > endDateToRemove));
            }
            else
            {
                // Every other case, including Next, Previous with an empty list and SelectedDate
                // without a date, extends from the last entry; with an empty list the call ends
                // here.
                var item = this.AgendaAppointments.LastOrDefault();
                if (item == null)
                {
                    return;
                }
                // Next covers the 30 days after the last entry's date; a last entry on 31 May
                // gives 1 June 00:00 to 30 June 23:59:59.
                searchStartDateTime = item.App.StartingDateTime.Value.Date.AddDays(1);
                searchEndDateTime = item.App.StartingDateTime.Value.Date.AddDays(30).Add(this.endDatedayHours);
                // Entries starting more than 30 days before the last entry are dropped; for a last
                // entry at 31 May 00:00, that means those before 1 May.
                var startDateToRemove = item.App.StartingDateTime.Value.AddDays(-30);
                itemsToRemove.AddRange(this.AgendaAppointments.Where(c => c.App.StartingDateTime < startDateToRemove));
            }

            // The window is computed from the list before the lock is taken; the list itself is
            // changed only inside the lock.
            using (await this.laoditemsLock.LockAsync())
            {
                if (clear)
                {
                    if (agendaPageType == AgendaPageType.Today || agendaPageType == AgendaPageType.SelectedDate)
                    {
                        // Today and SelectedDate empty the list item by item from the end, raising
                        // one Remove notification for each, while the other cases use a single
                        // Clear.
                        for (int i = this.AgendaAppointments.Count - 1; i >= 0; i--)
                        {
                            this.AgendaAppointments.RemoveAt(i);
                        }
                    }
                    else
                    {
                        this.AgendaAppointments.Clear();
                    }
                }
                else
                {
                    // Without clear, only the entries chosen above are removed; for Today and
                    // SelectedDate that list is empty.
                    foreach (var id in itemsToRemove)
                    {
                        this.AgendaAppointments.Remove(id);
                    }
                }

                var apps = await this.SearchCalendarAppointmentsAsync(ownerId, searchStartDateTime, searchEndDateTime);
                // TotalDays is fractional, so the loop makes one header per calendar day: Today
                // spans 60.99999 days and gets 61 headers, while Previous and Next span 29.99999
                // days and get 30 headers.
                var getDays = (searchEndDateTime - searchStartDateTime).TotalDays;
                for (int i = 0; i < getDays; i++)
                {
                    // A header is a bare Appointment that carries only the day's midnight start.
                    var app = new Appointment() { StartingDateTime = searchStartDateTime.AddDays(i) };
                    // The forward cases append the headers at the end. All other cases insert each
                    // header at index i, so the new days appear in date order ahead of the
                    // existing entries.
                    if (agendaPageType == AgendaPageType.Today || (agendaPageType == AgendaPageType.SelectedDate && selectedDate.HasValue) || agendaPageType == AgendaPageType.Next)
                    {
                        this.AgendaAppointments.Add(new AgendaAppointment() { IsHeaderElement = true, App = app });
                    }
                    else
                    {
                        this.AgendaAppointments.Insert(i, new AgendaAppointment() { IsHeaderElement = true, App = app });
                    }
                }

                if (apps != null)
                {
                    foreach (var app in apps)
                    {
                        // Each appointment goes right after the first header with the same date,
                        // and that header is marked as not empty; an appointment whose date has no
                        // header is skipped. If results arrive in the descending order requested,
                        // each insert lands ahead of the earlier ones, so a day lists its
                        // appointments by ascending start.
                        var index = this.AgendaAppointments.FindIndex(x => x.IsHeaderElement && x.App.StartingDateTime.Value.Date == app.StartingDateTime.Value.Date);
                        if (index >= 0)
                        {
                            this.AgendaAppointments.Insert(index + 1, new AgendaAppointment() { IsEmpty = false, App = app });
                            this.AgendaAppointments[index].IsEmpty = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Method to get data gave an appointment id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<TinyAppointmentFormDto> GetAppointmentFormAsync(long id)
        {
            // Returns the Result of the API response as is.
            return (await ApiClient.GetInstance().GetAppointmentFormAsync(id)).Result;
        }
    }
}
