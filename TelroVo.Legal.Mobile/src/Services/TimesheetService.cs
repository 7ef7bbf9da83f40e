/*
 * Keeps timesheet data fetched from the remote API for the mobile views, and passes create,
 * update, delete and rate-calculation calls through to it. Three searches each keep their own page
 * counter. The plain and date-range lists run under separate async locks, advance their counter as
 * each request is built, and load results into observable collections that restart when clear is
 * true. Calendar marks for days with timesheets are gathered by looping over pages of a window
 * around a given date. GetFeeTablesAsync fills a fee-table cache that GetFeeTableAsync searches,
 * so the cache should be loaded first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Syncfusion.SfCalendar.XForms;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using TelroVo.Core.Mobile.Abstractions.Helpers;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Core.Mobile.Abstractions.Services.Remote;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Models.Timesheets;
using TelroVo.Legal.Mobile.Models.Common;
using TelroVo.Legal.Mobile.Services.Api;
using Xamarin.CommunityToolkit.ObjectModel;
using TinyHelpers.Threading;


namespace TelroVo.Legal.Mobile.Services
{
    public class TimesheetService
    {
        private IAuthorizationService authorizationService;

        /// <summary>
        /// Aggregates from the most recent SearchAsync response. They are left unchanged when the
        /// permission check fails.
        /// </summary>
        public int TotalCount { get; set; }
        public string TotalTime { get; set; }
        public double TotalFees { get; set; }
        public double TotalExpenses { get; set; }

        #region Timesheets

        public ObservableCollection<TimesheetBaseDto> Timesheets { get; } = new ObservableCollection<TimesheetBaseDto>();
        /// <summary>
        /// Page size for SearchAsync. Its "more pages" result compares the returned count against
        /// this value.
        /// </summary>
        private readonly int timesheetsPerPage = 25;
        /// <summary>
        /// Zero-based index of the next page to request. It is advanced while the request is built,
        /// before the API call, so a call that throws has still moved the counter on.
        /// </summary>
        private int currentPage;
        /// <summary>
        /// Serializes SearchAsync calls so two callers cannot read and increment the same page or
        /// interleave updates to Timesheets.
        /// </summary>
        private readonly AsyncLock loadTimesheetsLock = new AsyncLock();

        #endregion


        #region Timesheets with date range

        public ObservableCollection<TimesheetBaseDto> TimesheetsDateRange { get; } = new ObservableCollection<TimesheetBaseDto>();
        private readonly int timesheetsDateRangePerPage = 25;
        private int currentDateRangePage;
        private readonly AsyncLock loadTimesheetsDateRangeLock = new AsyncLock();
        public int TotalCountDateRange { get; set; }

        #endregion

        #region Timesheets View

        /// <summary>
        /// Days listed here are skipped when calendar marks are added in
        /// SearchDaysOfTimesheetsAsync.
        /// </summary>
        public ObservableRangeCollection<DateTime?> TimesheetsDate { get; } = new ObservableRangeCollection<DateTime?>();
        public CalendarEventCollection TimesheetsDateView { get; set; } = new CalendarEventCollection();
        /// <summary>
        /// The day loop asks for another page only while a page comes back full at this size.
        /// </summary>
        private readonly int timesheetsDatePerPage = 1500;
        /// <summary>
        /// Half-width of the day window. A search spans from 30 days before currentDate to 30 days
        /// after it.
        /// </summary>
        private readonly int offsetDate = 30;
        private int currentDatePage;

        #endregion

        #region FeesTable

        public ObservableCollection<FeeTableDto> FeesTableDto { get; } = new ObservableCollection<FeeTableDto>();

        #endregion

        public TimesheetService(IAuthorizationService authorizationService)
        {
            this.authorizationService = authorizationService;
        }

        /// <summary>
        /// Requires the "TimesheetsCase" permission and returns false without it. Returns true when
        /// another page is likely. For example, 25 items with TotalCount 60 gives true, 25 items
        /// with TotalCount 25 gives false, and 10 items gives false.
        /// </summary>
        public async Task<bool> SearchAsync(bool clear, string fullTextFilter, long? CaseId = null)
        {
            if (authorizationService.Contains("TimesheetsCase"))
            {
                using (await loadTimesheetsLock.LockAsync())
                {
                    if (clear)
                    {
                        currentPage = 0;
                    }

                    // The post-increment sends the current index. After a clear, the first request
                    // asks for page 0 and the next one for page 1.
                    TimesheetSearchParameters parameters = new TimesheetSearchParameters(currentPage++, timesheetsPerPage, fullTextFilter);

                    if (CaseId != null) { parameters.CaseId = CaseId; }

                    // Result here is the payload of the awaited API response. The response is not
                    // null-checked, so a missing payload would throw on the lines that follow.
                    var result = (await ApiClient.GetInstance().SearchTimesheetsAsync(parameters)).Result;
                    Timesheets.UpdateWith(result.Items, clear);
                    TotalCount = result.TotalCount;
                    // Null totals from the server become 0.
                    TotalExpenses = result.TotalExpenses.GetValueOrDefault();
                    TotalTime = result.TotalTime;
                    TotalFees = result.TotalFees.GetValueOrDefault();

                    return result.Items.Count() == timesheetsPerPage && result.TotalCount > timesheetsPerPage;
                }
            } else
            {
                return false;
            }
        }

        /// <summary>
        /// Uses the "TimesheetsPage" permission and its own page counter and lock, so it does not
        /// disturb SearchAsync paging. It returns true whenever any item came back. With 25
        /// matches, the first call returns true and the second, empty page returns false.
        /// </summary>
        public async Task<bool> SearchForDateRangeAsync(
            bool clear,
            string fullTextFilter,   
            DateTime StartingDateTime,
            DateTime EndingDateTime,
            bool Onlymine,  
            long? CaseId = null)
        {
            if (authorizationService.Contains("TimesheetsPage"))
            {
                // Keeps concurrent date-range calls from sharing a page index or interleaving
                // updates to TimesheetsDateRange.
                using (await loadTimesheetsDateRangeLock.LockAsync())
                {
                    if (clear)
                    {
                        currentDateRangePage = 0;
                    }

                    TimesheetSearchParameters parameters = new TimesheetSearchParameters(currentDateRangePage++,
                        timesheetsDateRangePerPage,
                        fullTextFilter,
                        null,
                        null,
                        null, StartingDateTime, EndingDateTime, Onlymine);

                    if (CaseId != null) { parameters.CaseId = CaseId; }


                    var result = (await ApiClient.GetInstance().SearchTimesheetsAsync(parameters)).Result;
                    TimesheetsDateRange.UpdateWith(result.Items, clear);
                    // Only the count is stored. The other totals stay as SearchAsync set them.
                    TotalCountDateRange = result.TotalCount;

                    return result.Items.Count() > 0;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Runs without a lock. clear only decides whether existing calendar events are removed.
        /// Without it, earlier events stay, and the same days are added again unless they are
        /// listed in TimesheetsDate.
        /// </summary>
        public async Task SearchDaysOfTimesheetsAsync(
        bool clear,
        DateTime currentDate,
        string fullTextFilter,
        bool Onlymine)
        {
            if (authorizationService.Contains("TimesheetsPage"))
            {
                if (clear)
                {
                    TimesheetsDateView.Clear();
                }

                // The page index always restarts here, so each call walks the whole window from
                // page 0.
                currentDatePage = 0;

                PaginatedResult<DateTime> result = new PaginatedResult<DateTime>();
                // The loop runs at least once. It repeats only while a page holds 1500 or more
                // days, so a page of 1499 ends it.
                do
                {
                    TimesheetSearchParameters parameters = new TimesheetSearchParameters(currentDatePage++, timesheetsDatePerPage,
                      fullTextFilter, null, null, null, currentDate.AddDays(-offsetDate), currentDate.AddDays(offsetDate), Onlymine);

                    // Converts the API response into a paginated result whose Items drive both the
                    // loop and the event creation.
                    result = (await ApiClient.GetInstance().SearchDaysWithTimesheetsAsync(parameters)).GetPaginatedResult();

                    // Because TimesheetsDate is always initialized, the null-conditional
                    // comparison is false only when a day is absent from that list. Only those
                    // days become events.
                    foreach (var it in result.Items.Where(x => (TimesheetsDate?.Any(y => y.Value == x) == false)).Select(it => (DateTime?)it).ToList())
                    {
                        // Each day becomes a zero-length inline event whose start and end are the
                        // same moment.
                        TimesheetsDateView.Add(new CalendarInlineEvent() { StartTime = it.GetValueOrDefault(), EndTime = it.GetValueOrDefault(), Color = Utilities.GetColorFromStyleKey("WkBlack") });
                    }

                } while (result.Items.Count() >= timesheetsDatePerPage);
            }
        }

        #region Timesheets

        /// <summary>
        /// Unlike the worked-hours lookup, this call has no permission check. The optional id is
        /// passed through unchanged.
        /// </summary>
        public async Task<InitializeTimesheetFormDto> GetInitializeTimesheetAsync(long? id = null, CancellationToken cancellationToken = default)
        {
            return (await ApiClient.GetInstance().GetInitializeTimesheetAsync(id, cancellationToken)).Result;
        }

        /// <summary>
        /// Returns null without the "TimesheetsPage" permission, so callers must handle a null
        /// result.
        /// </summary>
        public async Task<TimesheetHoursDto> GetTimesheetWorkedHoursAsync(DateTime date, CancellationToken cancellationToken = default)
        {
            if (authorizationService.Contains("TimesheetsPage"))
            {
                return (await ApiClient.GetInstance().GetTimesheetWorkedHoursAsync(date, cancellationToken)).Result;
            } else
            {
                return null;
            }  
        }

        public async Task<TimesheetFormSaveDto> GetTimesheetAsync(long id, CancellationToken cancellationToken = default)
        {
            return (await ApiClient.GetInstance().GetTimesheetAsync(id, cancellationToken)).Result;
        }

        /// <summary>
        /// Returns the raw response task so the caller can inspect success and the payload.
        /// </summary>
        public Task<ApiResponse<ResponseTimesheet>> CreateTimesheetAsync(TimesheetFormSaveDto timesheetFormSaveDto, CancellationToken cancellationToken = default)
        {
            return ApiClient.GetInstance().TimesheetFormCreateAsync(timesheetFormSaveDto, cancellationToken);
        }

        public Task<ApiResponse<ResponseTimesheet>> UpdateTimesheetAsync(TimesheetFormSaveDto timesheetFormSaveDto, CancellationToken cancellationToken = default)
        {
            return ApiClient.GetInstance().TimesheetFormUpdateAsync(timesheetFormSaveDto, cancellationToken);
        }

        #endregion

        #region FeeTable

        /// <summary>
        /// Replaces the cache with only active, unexpired tables. On a failed or null response, or
        /// a null result, the existing cache is left untouched.
        /// </summary>
        public async Task GetFeeTablesAsync(long? caseId = null, CancellationToken cancellationToken = default)
        {
            var response = await ApiClient.GetInstance().GetFeeTablesAsync(caseId, cancellationToken);

            if (response != null && response.Success)
            {
                var feesTableResult = response.Result;

                if (feesTableResult != null)
                {
                    feesTableResult = feesTableResult.Where(it => it.Active == true && it.IsExpired == false).ToList();

                    FeesTableDto.UpdateWith(feesTableResult, true);
                }
            }
        }

        /// <summary>
        /// Lookup order is as follows. When caseId is positive and no code is given, it asks the
        /// server for the case's table and returns the cached entry with the same Id and Type; the
        /// server object itself is never returned. Otherwise, or when that finds nothing, it tries
        /// a cached entry matching the code, then the newest staff-type entry, then the first
        /// entry. It returns null only when the cache is empty.
        /// </summary>
        public async Task<FeeTableDto> GetFeeTableAsync(long? caseId = null, string feeTableCode = null, CancellationToken cancellationToken = default)
        {
            // A null caseId compares as not greater than 0, so the server call is skipped.
            if (caseId > 0 && string.IsNullOrWhiteSpace(feeTableCode))
            {
                var response = await ApiClient.GetInstance().GetFeeTableAsync(caseId, cancellationToken);

                if (response != null && response.Success)
                {
                    var feedTableDto = response.Result;

                    if (feedTableDto != null)
                    {
                        var existingFeeTableDto = FeesTableDto.FirstOrDefault(it => it.Id == feedTableDto.Id && it.Type == feedTableDto.Type);

                        if (existingFeeTableDto != null)
                        {
                            return existingFeeTableDto;
                        }
                    }
                }
            }
            if (FeesTableDto.Any())
            {
                // When feeTableCode is null, this matches any cached entry whose Code is null.
                var itemFeeTableDto = FeesTableDto.FirstOrDefault(it => it.Code == feeTableCode);

                if (itemFeeTableDto != null)
                {
                    return itemFeeTableDto;
                }

                // "S" entries are ordered by ValidFrom descending, so the most recent valid-from
                // date wins.
                var staffFeeTableDto = FeesTableDto.OrderByDescending(it => it.ValidFrom).FirstOrDefault(it => it.Type == "S");

                if (staffFeeTableDto != null)
                {
                    return staffFeeTableDto;
                }

                var firstFeeTableDto = FeesTableDto.FirstOrDefault();

                if (firstFeeTableDto != null)
                {
                    return firstFeeTableDto;
                }
            }

            return null;
        }

        #endregion

        #region Calculate billing item rates

        /// <summary>
        /// Pass-through. The caller receives the form back with the server's recalculated rates.
        /// </summary>
        public Task<ApiResponse<TimesheetFormSaveDto>> CalculateTimeSheetRatesAsync(TimesheetFormSaveDto timesheetFormSaveDto, CancellationToken cancellationToken = default)
        {
            return ApiClient.GetInstance().CalculateTimeSheetRatesAsync(timesheetFormSaveDto, cancellationToken);
        }

        public Task<ApiResponse<TimesheetFormSaveDto>> CalculateBillingItemRatesAsync(TimesheetFormSaveDto timesheetFormSaveDto, CancellationToken cancellationToken = default)
        {
            return ApiClient.GetInstance().CalculateBillingItemRatesAsync(timesheetFormSaveDto, cancellationToken);
        }

        #endregion

        /// <summary>
        /// Returns false without the "TimesheetsPageOrCases" permission, skipping the server call.
        /// </summary>
        public async Task<bool> IsTimesheetCreationBlockedForArchivedCaseAsync(CancellationToken cancellationToken = default)
        {
            if (!authorizationService.Contains("TimesheetsPageOrCases"))
            {
                return false;
            }

            var response = await ApiClient.GetInstance().IsTimesheetCreationBlockedForArchivedCaseAsync(cancellationToken);

            // Only an explicit true counts. A null response or null result yields false.
            return response?.Result == true;
        }


        /// <summary>
        /// No permission check is made here, and the response is returned for the caller to
        /// inspect.
        /// </summary>
        public async Task<ApiResponse> DeleteTimesheetAsync(int timesheetId, int caseId)
        {
            var response = await ApiClient.GetInstance().DeleteTimesheetAsync(timesheetId, caseId);
            return response;
        }
    }
}
