/*
 * Checks that choosing a day on the calendar view model, in agenda view, loads the agenda around
 * that day from the fake server's appointment search. The test grants the appointments claim and
 * registers a signed-in identity before building the view model. The finally block takes back
 * both, so the shared container is left as other tests expect.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using TelroVo.Core.Mobile.Abstractions;
using TelroVo.Core.Mobile.Abstractions.Models.Remote;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces.Enum;
using TelroVo.Legal.Mobile.Models.Appointments;
using TelroVo.Legal.Mobile.Services;
using TelroVo.Legal.Mobile.ViewModels;
using Xunit;

namespace TelroVo.Tests
{
    /// <summary>The rule that CalendarPage binds: a day chosen on the calendar is the day the agenda shows.</summary>
    [Collection(AppCollection.Name)]
    public class CalendarPageTests
    {
        public CalendarPageTests() => AppFixture.Server.Reset();

        [Fact]
        public async Task ChoosingADayLoadsTheAgendaAroundThatDay()
        {
            var day = new DateTime(2026, 3, 5);
            AppFixture.Server.Answer("POST CommonModule/Search_SearchAppointments",
                "{\"success\":true,\"result\":{\"totalCount\":1,\"items\":[{\"id\":7,\"subject\":\"Hearing\",\"startingDateTime\":\"2026-03-05T10:00:00\"}]}}");
            var container = ServiceHost.Services;
            var authorization = (AuthorizationService)container.Resolve<IAuthorizationService>();
            authorization.Claims = new[] { "AppointmentAndHearings" };
            container.Register<IIdentityService>(new TestIdentityService(new UserInformation { IdentityId = 3 }));
            try
            {
                // The phone's platform service is not used by the calendar's day rules.
                var calendar = new CalendarViewModel(container.Resolve<AppointmentService>(), container.Resolve<CalendarService>(),
                    authorization, container.Resolve<CaseService>(), container.Resolve<NotificationService>(), null);
                // The day rules are tested in agenda view, so it is set before the day is chosen.
                calendar.CurrentScheduleViewType = ScheduleViewType.Agenda;

                await calendar.SelectDay(day);

                // SelectingDay must be false again once SelectDay has completed.
                Assert.False(calendar.SelectingDay);
                // The agenda starts thirty days before the chosen day, so its first row is dated
                // at the day minus 30.
                Assert.Equal(day.AddDays(-30), calendar.AgendaAppointments.First().App.StartingDateTime);
                // From the chosen day's row, the first row is the day itself and is not marked
                // empty. The next row is the one appointment the server returned (id 7).
                var dayRows = calendar.AgendaAppointments.SkipWhile(a => a.App.StartingDateTime != day).Take(2).ToList();
                Assert.False(dayRows[0].IsEmpty);
                Assert.Equal(7, dayRows[1].App.Id);
            }
            finally
            {
                // Clearing the claims and registering a null identity undoes the setup even when
                // an assert fails.
                authorization.Claims = null;
                container.Register<IIdentityService>(new TestIdentityService(null));
            }
        }

    }
}
