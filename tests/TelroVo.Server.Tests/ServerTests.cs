/*
 * Runs the app's API client and CaseService against the server that ServerFixture starts, and
 * checks counts and ids that the shipped data file sets. All tests share the one fixture through
 * the collection. A test that changes the static ServerFixture.AccessToken restores the old token
 * in finally, before any other test can read it. Every expected number depends on the data file's
 * exact contents.
 */
using System.Net;
using Microsoft.IdentityModel.JsonWebTokens;
using TelroVo.Core.Mobile.Abstractions;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using TelroVo.Core.Mobile.Abstractions.Services.Remote;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Services;
using TelroVo.Legal.Mobile.Services.Api;
using Xunit;

namespace TelroVo.Server.Tests
{
    /// <summary>The app's ApiClient and services against the server stand-in and its shipped data file.</summary>
    [Collection(ServerCollection.Name)]
    public class ServerTests(ServerFixture fixture)
    {
        [Fact]
        public async Task CaseSearchPagesAndFilters()
        {
            var client = ApiClient.GetInstance();
            // Asks for all cases, 25 per page, from page 0. TotalCount is counted across all
            // pages, so it must be 28 whatever the page size.
            var all = (await client.SearchCasesAsync(new CaseSearchParameters(false, 0, 25))).GetPaginatedResult();
            // A first argument of true limits the search to open cases. That is one fewer than the
            // full 28, and the archived case must be absent from the page.
            var open = (await client.SearchCasesAsync(new CaseSearchParameters(true, 0, 25))).GetPaginatedResult();
            // Page index 1 with one item per page picks the second of the two open matches for the
            // text. Single then checks that the page really holds one item.
            var secondPage = (await client.SearchCasesAsync(new CaseSearchParameters(true, 1, 1, "rossi"))).GetPaginatedResult();

            Assert.Equal(28, all.TotalCount);
            Assert.Equal(27, open.TotalCount);
            Assert.DoesNotContain(open.Items, c => c.IsArchived);
            Assert.Equal(2, secondPage.TotalCount);
            Assert.Equal("2024/002", Assert.Single(secondPage.Items).Reference);

            // CaseService keeps its last search in Cases and TotalCases. clear: true drops any
            // earlier results instead of appending to them.
            var service = ServiceHost.Services.Resolve<CaseService>();
            await service.SearchCasesAsync("neri", clear: true);
            Assert.Equal(4, Assert.Single(service.Cases).Id);
            Assert.Equal(1, service.TotalCases);
        }

        [Fact]
        public async Task CreatedNoteIsListedAfterwards()
        {
            var service = ServiceHost.Services.Resolve<CaseService>();

            // The note goes on case 4, the case the search above finds. Single then requires it to
            // be the only note listed, with owner 1 as its author.
            var saved = await service.SaveNoteAsync(4, "Sentire il testimone");
            await service.SearchNotesAsync(4, clear: true);

            Assert.True(saved.Success);
            var note = Assert.Single(service.Notes);
            Assert.Equal("Sentire il testimone", note.Content);
            Assert.Equal(1, note.Owner.Id);
        }

        [Fact]
        public async Task DeletedTaskIsGone()
        {
            var cases = ServiceHost.Services.Resolve<CaseService>();
            var category = new ItemFilter<TaskCategoryFilter> { Value = TaskCategoryFilter.All };
            var status = new ItemFilter<StatusFilterTask> { Value = StatusFilterTask.All };
            // Both filters are set to All, so case 4's single task is found whatever its category
            // or status.
            await cases.SearchTasksDeadlinesAsync(4, category, status, clear: true);
            var task = Assert.Single(cases.TasksDeadlines);

            // A separate TaskService deletes the task, and the list is fetched again, so
            // CaseService reflects the server rather than a local removal.
            var deleted = await new TaskService().DeleteTaskAsync(task.Id);
            await cases.SearchTasksDeadlinesAsync(4, category, status, clear: true);

            Assert.True(deleted.Success);
            Assert.Empty(cases.TasksDeadlines);
            Assert.Equal(0, cases.TotalTasksDeadlines);
            // Deleting the same id a second time must raise an ApiException carrying HTTP 404. A
            // result with Success false would not pass.
            var again = await Assert.ThrowsAsync<ApiException>(() => new TaskService().DeleteTaskAsync(task.Id));
            Assert.Equal(HttpStatusCode.NotFound, again.StatusCode);
        }

        [Fact]
        public async Task RequestWithoutValidTokenGets401()
        {
            var token = ServerFixture.AccessToken;
            try
            {
                // With no token, the request carries no credentials. The test depends on ApiClient
                // reading ServerFixture.AccessToken at call time.
                ServerFixture.AccessToken = null;
                var missing = await Assert.ThrowsAsync<ApiException>(() => ApiClient.GetInstance().GetRecentCasesAsync());
                // Replacing the last four characters keeps the token well formed but breaks its
                // signature, so the server must refuse it on the signature check.
                ServerFixture.AccessToken = token[..^4] + "AAAA";
                var forged = await Assert.ThrowsAsync<ApiException>(() => ApiClient.GetInstance().GetCaseAsync(1, true));

                Assert.Equal(HttpStatusCode.Unauthorized, missing.StatusCode);
                Assert.Equal(HttpStatusCode.Unauthorized, forged.StatusCode);
            }
            finally
            {
                ServerFixture.AccessToken = token;
            }
        }

        [Fact]
        public async Task LoginThroughOidcClientGivesATokenTheApiTakes()
        {
            // Signs in through the OIDC client against the fixture's authority. Error is passed as
            // the assertion message, so a failed sign-in shows why.
            var login = await ServerFixture.SignInAsync(fixture.Authority);

            Assert.False(login.IsError, login.Error);
            Assert.False(string.IsNullOrEmpty(login.RefreshToken));
            Assert.Equal("local", new JsonWebToken(login.AccessToken).GetClaim("envID").Value);
            var token = ServerFixture.AccessToken;
            try
            {
                ServerFixture.AccessToken = login.AccessToken;
                var recent = (await ApiClient.GetInstance().GetRecentCasesAsync()).Result;
                // The fresh token must open the same recent-case list, in this order.
                Assert.Equal(new long[] { 1, 4 }, recent.Select(c => c.Id));
            }
            finally
            {
                ServerFixture.AccessToken = token;
            }
        }
    }
}
