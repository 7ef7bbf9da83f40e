/*
 * Exercises the case overview view model: its tabs, the document search of the Documents tab, and
 * the task and document filter panels. Each test runs with the documents claim granted, and the
 * document search is answered with one stored document. Each test builds a fresh view model
 * through Open and drives it only through its commands and bound properties. The searches it sent
 * are read back from the fake server's recorded requests. A search can still be running when its
 * command returns, so DocumentSearchesAsync polls until the expected number of searches is
 * recorded. Dispose clears the claim so it does not reach other tests in the collection.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using TelroVo.Core.Mobile.Abstractions;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Services;
using TelroVo.Legal.Mobile.ViewModels;
using Xunit;
using static TelroVo.Legal.Mobile.Models.TabViewModel.CaseOverviewItemTabView;

namespace TelroVo.Tests
{
    /// <summary>
    /// The rules that CaseOverviewPage binds: its tabs, the document search of the Documents tab and
    /// the filter panels, on a case whose user may see documents.
    /// </summary>
    [Collection(AppCollection.Name)]
    public sealed class CasePagesTests : IDisposable
    {
        /// <summary>
        /// The fake server's route key, written as the method then the path; the constructor
        /// answers it with one document whose total count is 1.
        /// </summary>
        private const string SearchDocuments = "POST CaseModule/CaseOverviewPage_SearchCaseDocuments";

        /// <summary>
        /// One AuthorizationService instance fills both authorization slots of the view model. Its
        /// claims are set in the constructor and cleared in Dispose.
        /// </summary>
        private readonly AuthorizationService authorization = (AuthorizationService)ServiceHost.Services.Resolve<IAuthorizationService>();

        public CasePagesTests()
        {
            AppFixture.Server.Reset();
            AppFixture.Server.Answer(SearchDocuments, "{\"success\":true,\"result\":{\"totalCount\":1,\"items\":[{\"id\":5,\"title\":\"Contract.pdf\"}]}}");
            TestApp.Start();
            authorization.Claims = new[] { "Documents" };
        }

        public void Dispose() => authorization.Claims = null;

        private CaseOverviewViewModel Open()
        {
            // The phone's platform service is not used by the tabs or the search.
            var container = ServiceHost.Services;
            // Case Id 9 is set through the initializer after construction; the primed search
            // answer does not depend on it.
            return new CaseOverviewViewModel(container.Resolve<CaseService>(), authorization, container.Resolve<DocumentService>(),
                container.Resolve<AppointmentService>(), container.Resolve<TimesheetService>(), container.Resolve<CalendarService>(),
                authorization, container.Resolve<MediaService>(), null, container.Resolve<TaskService>(), container.Resolve<NotificationService>())
            {
                Case = new Case { Id = 9 }
            };
        }

        /// <summary>
        /// Polls every 20 ms, for at most 100 rounds (about two seconds), until at least count
        /// searches are recorded. With count 0 it returns at once, so an empty result shows only
        /// that no search had been sent by then.
        /// </summary>
        private static async Task<string[]> DocumentSearchesAsync(int count)
        {
            // The search runs on after the command has returned.
            for (var i = 0; i < 100 && Searches().Length < count; i++)
            {
                await Task.Delay(20);
            }
            return Searches();

            // Matching on the end of the path counts only document searches, whatever else the
            // view model requests.
            static string[] Searches() => AppFixture.Server.Requests.Where(r => r.Request.RequestUri.AbsolutePath.EndsWith("CaseOverviewPage_SearchCaseDocuments")).Select(r => r.Body).ToArray();
        }

        [Fact]
        public async Task ChoosingATabMarksThatTabAloneAsSelected()
        {
            var overview = Open();

            // The tab is chosen by the integer value of its item type. The selected index and the
            // one tab flagged Selected must both follow that choice.
            await overview.ChangeSelectedTabCommand.ExecuteAsync((int)CaseOverviewItemType.Documents);

            Assert.Equal((int)CaseOverviewItemType.Documents, overview.TabSelectedIndex);
            Assert.Equal(new[] { CaseOverviewItemType.Documents }, overview.CaseOverviewItemTabViews.Where(t => t.Selected).Select(t => t.Id));
        }

        [Fact]
        public async Task SearchTextIsIgnoredOutsideTheDocumentsTab()
        {
            var overview = Open();

            overview.SearchTextList = "contract";
            await overview.ConfirmSearchListTextCommand.ExecuteAsync(null);

            // Outside the Documents tab, the confirmed text is cleared rather than sent as a
            // search.
            Assert.Equal(string.Empty, overview.SearchTextList);
            Assert.Empty(await DocumentSearchesAsync(0));
        }

        [Fact]
        public async Task AConfirmedSearchOfThreeCharactersOrMoreReloadsTheDocuments()
        {
            var overview = Open();
            await overview.ChangeSelectedTabCommand.ExecuteAsync((int)CaseOverviewItemType.Documents);

            // Two characters are below the three-character minimum, so confirming them sends no
            // search.
            overview.SearchTextList = "co";
            await overview.ConfirmSearchListTextCommand.ExecuteAsync(null);
            Assert.Empty(await DocumentSearchesAsync(0));

            overview.SearchTextList = "contract";
            await overview.ConfirmSearchListTextCommand.ExecuteAsync(null);

            // Single also proves the short text sent nothing. The list and its total come from the
            // envelope's items and totalCount.
            Assert.Contains("contract", (await DocumentSearchesAsync(1)).Single());
            Assert.Equal("Contract.pdf", overview.Documents.Single().Title);
            Assert.Equal(1, overview.DocumentsTotalCount);
        }

        [Fact]
        public async Task AppliedTaskFiltersShowOnlyTheChoicesOtherThanAll()
        {
            var overview = Open();
            await overview.ShowFiltersTasksDeadlinesCommand.ExecuteAsync(null);
            // Takes the first status other than All; the category is left at All.
            var status = overview.TaskStatusFilters.First(f => f.Value != StatusFilterTask.All);
            overview.SelectedTaskStatusFilter = status;

            await overview.SetFiltersTasksDeadlinesCommand.ExecuteAsync(null);

            Assert.Equal(TaskCategoryFilter.All, overview.SelectedTaskCategoryFilter.Value);
            // The applied-filter summary lists only the status, because a choice of All is not
            // shown. The panel closes once the filters are applied.
            Assert.Equal(new ItemFilter[] { status }, overview.SelectedFiltersTasksDeadlines);
            Assert.True(overview.TasksDeadlinesFiltered);
            Assert.False(overview.VisibleFilterTasksDeadlines);
        }

        [Fact]
        public async Task ClosingTheFiltersWithoutApplyingPutsBackTheChoices()
        {
            var overview = Open();
            var status = overview.SelectedTaskStatusFilter;
            var order = overview.SelectedDocumentsOrder;
            await overview.ShowFiltersTasksDeadlinesCommand.ExecuteAsync(null);
            await overview.ShowFiltersDocumentsCommand.ExecuteAsync(null);
            // Both panels are open while their choices change. Closing them without applying must
            // put back the instances held before and send no search.
            overview.SelectedTaskStatusFilter = overview.TaskStatusFilters.Last();
            overview.SelectedDocumentsOrder = overview.DocumentsOrder.Last();

            await overview.HiddenFiltersTasksDeadlinesCommand.ExecuteAsync(null);
            await overview.HiddenFiltersDocumentsCommand.ExecuteAsync(null);

            Assert.Same(status, overview.SelectedTaskStatusFilter);
            Assert.Same(order, overview.SelectedDocumentsOrder);
            Assert.Empty(await DocumentSearchesAsync(0));
        }

        [Fact]
        public async Task ClearingTheSearchReloadsTheDocumentsWithoutText()
        {
            var overview = Open();
            await overview.ChangeSelectedTabCommand.ExecuteAsync((int)CaseOverviewItemType.Documents);
            overview.SearchTextList = "contract";

            // Clearing resets the text and sends one more search without it.
            await overview.ClearSearchListTextCommand.ExecuteAsync(null);

            Assert.DoesNotContain("contract", (await DocumentSearchesAsync(1)).Single());
            Assert.Equal(string.Empty, overview.SearchTextList);
        }
    }
}
