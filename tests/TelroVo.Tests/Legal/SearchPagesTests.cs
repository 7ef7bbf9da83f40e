/*
 * Drives the global search and notification center view models through their commands against the
 * shared fake server, then checks what the pages bind. Each test first answers the routes it needs
 * on the server, then builds a view model and runs its commands. After that it reads either the
 * view model's state or the bodies of the recorded requests. The notification center loads on
 * entry without being awaited, so its helper polls until items arrive. All tests share the server
 * and the service host, and the collection attribute keeps them from running at the same time.
 */
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using TelroVo.Core.Mobile.Abstractions;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Services;
using TelroVo.Legal.Mobile.ViewModels;
using Xunit;

namespace TelroVo.Tests
{
    /// <summary>
    /// The rules that GlobalSearchPage and NotificationCenterPage bind: the search's area tabs, the
    /// case menu, and the notification filter and dismissal.
    /// </summary>
    [Collection(AppCollection.Name)]
    public class SearchPagesTests
    {
        /// <summary>
        /// Routes the notification center helper answers, written as verb and path in the form the
        /// server's Answer takes.
        /// </summary>
        private const string Settings = "GET NotificationModule/MobileNotificationPage_GetNotificationSettings";
        private const string Count = "POST NotificationModule/MobileNotificationPage_CountPendingNotifications";
        private const string Search = "POST NotificationModule/MobileNotificationPage_SearchPendingNotifications";

        public SearchPagesTests() => AppFixture.Server.Reset();

        /// <summary>
        /// Builds the view model by hand from resolved services rather than resolving it whole; the
        /// sixth argument is passed as null.
        /// </summary>
        private static GlobalSearchViewModel GlobalSearch()
        {
            var c = ServiceHost.Services;
            return new GlobalSearchViewModel(c.Resolve<IAuthorizationService>(), c.Resolve<CaseService>(), c.Resolve<GlobalSearchService>(),
                c.Resolve<DocumentService>(), c.Resolve<CalendarService>(), null, c.Resolve<TaskService>(), c.Resolve<NotificationService>());
        }

        /// <summary>
        /// Answers settings with both areas on, a count of 2 and two FollowUps items with ids a and
        /// b, then enters the center. It polls up to 100 times at 20 ms, about two seconds in all,
        /// until the list fills. If the list never fills it still returns, and the caller's
        /// assertions fail instead.
        /// </summary>
        private static async Task<NotificationCenterViewModel> NotificationCenterAsync()
        {
            AppFixture.Server.Answer(Settings, "{\"success\":true,\"result\":{\"followUp\":true,\"events\":true}}");
            AppFixture.Server.Answer(Count, "{\"success\":true,\"result\":2}");
            AppFixture.Server.Answer(Search, "{\"success\":true,\"result\":{\"totalCount\":2,\"items\":[" +
                "{\"correlationID\":\"a\",\"area\":\"FollowUps\",\"body\":\"{}\"},{\"correlationID\":\"b\",\"area\":\"FollowUps\",\"body\":\"{}\"}]}}");
            var c = ServiceHost.Services;
            // The proxy stands in for the platform service: every bool-returning call answers
            // true.
            var center = new NotificationCenterViewModel(c.Resolve<CaseService>(), DispatchProxy.Create<IPlatformService, RegisteredDevice>(),
                c.Resolve<IAuthorizationService>(), c.Resolve<NotificationService>(), c.Resolve<DocumentService>());
            center.OnEntered(null);
            for (var i = 0; i < 100 && center.Notifications.Count == 0; i++)
            {
                await Task.Delay(20);
            }
            return center;
        }

        /// <summary>
        /// Body of the most recent notification search; Last throws if no search was recorded.
        /// </summary>
        private static string LastSearch() => AppFixture.Server.Requests.Last(r => r.Request.RequestUri.AbsolutePath.EndsWith("SearchPendingNotifications")).Body;

        [Fact]
        public async Task SearchLabelsEachAreaTabWithItsTotalAndATappedTabShowsItsArea()
        {
            // The count route answers 3 for every area, so each tab's label ends in "(3)".
            AppFixture.Server.Answer("POST CommonModule/Search_GlobalSearchCountByEntity", "{\"success\":true,\"result\":{\"count\":3,\"temporaryIds\":\"g1\"}}");
            // The search needs a running application, so the test app is started first.
            TestApp.Start();
            var search = GlobalSearch();
            search.SearchText = "rossi";

            await search.ConfirmSearchTextCommand.ExecuteAsync(null);

            Assert.Equal("General.GlobaSearch.Documents {0} (3)", search.GlobalSearchItemTabViews[2].Name);
            // Before any tap the first tab is selected.
            Assert.Equal(0, search.ListSelectedIndex);
            await search.ChangeSelectedTabCommand.ExecuteAsync(search.GlobalSearchItemTabViews[2]);
            Assert.Equal(2, search.ListSelectedIndex);
            // Exactly one tab is marked selected after the tap.
            Assert.Equal(new[] { 2 }, search.GlobalSearchItemTabViews.Where(t => t.Selected).Select(t => t.Id));
        }

        [Fact]
        public async Task CaseMenuOffersLinkedCasesOnlyForACaseWithSubCases()
        {
            var search = GlobalSearch();

            await search.OpenMenuCommand.ExecuteAsync(new Case { Id = 1 });
            Assert.True(search.IsDrawerOpened);
            // A case without sub-cases gets no linked-cases entry; one with sub-cases gets it as
            // the last item.
            Assert.DoesNotContain(search.MenuItems, m => m.Action == RecentCaseAction.GoSubCases);

            await search.OpenMenuCommand.ExecuteAsync(new Case { Id = 2, ContainsSubCases = true });
            Assert.Equal(RecentCaseAction.GoSubCases, search.MenuItems.Last().Action);
        }

        [Fact]
        public async Task AFoundCaseOpensOnlyWhenTheServerConfirmsItIsAuthorised()
        {
            const string check = "POST CommonModule/Authorizations_IsObjectAuthorized";
            var search = GlobalSearch();

            // A result of true with success false is still treated as not authorised; only a
            // successful answer opens the case.
            AppFixture.Server.Answer(check, "{\"success\":false,\"result\":true}");
            await search.GotoOverviewCommand.ExecuteAsync(new Case { Id = 1 });
            Assert.True(search.IsOpenedNotAuthorized);

            AppFixture.Server.Answer(check, "{\"success\":true,\"result\":true}");
            await search.GotoOverviewCommand.ExecuteAsync(new Case { Id = 1 });
            Assert.False(search.IsOpenedNotAuthorized);
        }

        [Fact]
        public async Task AnAppliedNotificationFilterBecomesAChipAndRemovingItSearchesAllAgain()
        {
            var center = await NotificationCenterAsync();
            Assert.Equal(new[] { AreaNotificationType.All, AreaNotificationType.FollowUps, AreaNotificationType.Events }, center.NotificationsFilter.Select(f => f.Value));

            // Choosing an entry alone does not search; the set command applies it, and the search
            // body then names the area.
            center.SelectedNotificationsFilter = center.NotificationsFilter[1];
            await center.SetFiltersNotificationsCommand.ExecuteAsync(null);
            Assert.True(center.NotificationsFiltered);
            Assert.Contains("FollowUps", LastSearch());

            // Removing the only chip empties the chip list, resets the choice to All and searches
            // again with "All".
            await center.RemoveFilterNotificationsCommand.ExecuteAsync(center.SelectedFiltersNotifications.Single());
            Assert.Empty(center.SelectedFiltersNotifications);
            Assert.Equal(AreaNotificationType.All, center.SelectedNotificationsFilter.Value);
            Assert.Contains("\"All\"", LastSearch());
        }

        [Fact]
        public async Task ClosingTheFilterPanelWithoutApplyingKeepsTheFilterInUse()
        {
            var center = await NotificationCenterAsync();

            await center.ShowFiltersNotificationsCommand.ExecuteAsync(null);
            // The choice made while the panel is open is dropped on close, so the applied All
            // stays.
            center.SelectedNotificationsFilter = center.NotificationsFilter[2];
            await center.HiddenFiltersNotificationsCommand.ExecuteAsync(null);

            Assert.False(center.VisibleFilterNotifications);
            Assert.Equal(AreaNotificationType.All, center.SelectedNotificationsFilter.Value);
        }

        [Fact]
        public async Task DismissingANotificationRemovesItAndMarksTheNextAsFirst()
        {
            var center = await NotificationCenterAsync();
            AppFixture.Server.Answer("POST NotificationModule/MobileNotificationPage_DismissNotification", "{\"success\":true}");
            // The count route is re-answered with 1 so the totals after dismissal can be checked
            // against the server's new count.
            AppFixture.Server.Answer(Count, "{\"success\":true,\"result\":1}");

            await center.DismissNotificationCommand.ExecuteAsync(center.Notifications[0]);

            Assert.Equal("b", center.Notifications.Single().CorrelationID);
            Assert.True(center.Notifications[0].IsFirstItem);
            Assert.Equal(1, center.NotificationsTotalCount);
            Assert.Equal(1, center.NotificationsCount);
        }

        /// <summary>A device registered for push notifications; nothing else of it is used.</summary>
        public class RegisteredDevice : DispatchProxy
        {
            /// <summary>
            /// Methods returning bool get true and all others get null, so only bool queries on
            /// this device give an answer.
            /// </summary>
            protected override object Invoke(MethodInfo method, object[] args) => method.ReturnType == typeof(bool) ? true : null;
        }
    }
}
