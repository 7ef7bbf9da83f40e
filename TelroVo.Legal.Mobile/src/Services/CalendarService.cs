/*
 * Wraps the server's appointment search in an authorization-gated, paged loader that fills a
 * bindable Appointments collection and records the server's total count. CalendarSearchAsync keeps
 * the current page number in calendarCurrentPage between calls, so repeated calls walk through the
 * result pages one after another, and passing clear starts again from the first page. An async
 * lock serializes the searches. ClearAppointments empties the collection and zeroes the total
 * without contacting the server.
 */
namespace TelroVo.Legal.Mobile.Services
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Threading.Tasks;
    using Microsoft.Extensions.Logging;
    using Microsoft.Toolkit.Mvvm.Messaging;
    using TelroVo.Core.Mobile.Abstractions.Extensions;
    using TelroVo.Core.Mobile.Abstractions.Services;
    using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
    using TelroVo.Core.Mobile.Abstractions.Services.Remote;
    using TelroVo.Legal.Mobile.Models;
    using TelroVo.Legal.Mobile.Services.Api;
    using TinyHelpers.Threading;


    public class CalendarService : WKServiceBase
    {
        private readonly ITranslationService translationService;
        private readonly IAuthorizationService authorizationService;

        public int TotalAppointments { get; set; }

        public ObservableCollection<Appointment> Appointments { get; } = new ObservableCollection<Appointment>();

        private readonly AsyncLock loadCalendarLock = new AsyncLock();
        private int calendarCurrentPage;
        /// <summary>
        /// Fixed page size sent with every search; it is not read from the base class.
        /// </summary>
        private readonly int calendarItemsPerPage = 25;
        private string calendarGuid;

        public CalendarService(IAuthorizationService authorizationService, ITranslationService translationService)
        {
            this.authorizationService = authorizationService;
            this.translationService = translationService;
        }

        public async Task<ApiResponse> DeleteAppointmentAsync(long appointmentId)
        {
            return await ApiClient.GetInstance().DeleteAppointmentAsync(appointmentId);
        }

        public async Task<Boolean> CalendarSearchAsync(string fullTextFilter, List<Int64> owner, Boolean clear = false)
        {
            // Contains compares case-insensitively and returns false while Claims is null, so a
            // user without this claim, or before claims are set, gets false with no server call.
            if (authorizationService.Contains("AppointmentAndHearings"))
            {
                // Serializes searches so two overlapping calls cannot request the same page number
                // or update Appointments at the same time.
                using (await loadCalendarLock.LockAsync())
                {
                    if (clear)
                    {
                        calendarCurrentPage = 0;
                    }

                    IList<SortCondition> sortConditions = new List<SortCondition>();
                    sortConditions.Add(new SortCondition("StartingDateTime", SortOrder.Descending));
                    // Post-increment sends the current page and advances the counter. With
                    // clear=true page 0 is requested and the counter becomes 1, so the next call
                    // without clear requests page 1.
                    var searchParameters = new SearchParameters(calendarCurrentPage++, calendarItemsPerPage, owner, fullTextFilter, sortConditions);

                    var result = (await ApiClient.GetInstance().SearchAllAppointmentsAsync(searchParameters)).GetPaginatedResult<Appointment>();
                    // The clear flag is passed on with the new page's items.
                    Appointments.UpdateWith(result.Items, clear);
                    TotalAppointments = result.TotalCount;

                    // False when the fetched page is empty, which callers can use to stop
                    // requesting further pages.
                    return result.Items.Any();
                }
            }
            else
            {
                return false;
            }
        }

        public void ClearAppointments()
        {
            if (Appointments != null)
            {
                Appointments.Clear();
            }
            TotalAppointments = 0;
        }

    }
}
