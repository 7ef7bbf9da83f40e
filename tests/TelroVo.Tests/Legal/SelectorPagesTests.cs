/*
 * Tests for the selector view models, which are resolved from ServiceHost and entered through
 * OnEntered with the navigation parameters a picker would pass. AppFixture.Server stands in for
 * the backend: each test stores canned replies keyed by verb and route, and the server records
 * every request so tests can count and inspect them. Answers must be stored before entering,
 * because entering starts the searches. Results come back on WeakReferenceMessenger.Default, which
 * every test shares, so each registration is undone in a finally block. The xUnit collection keeps
 * these tests from running in parallel with others that use the same server and services.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Toolkit.Mvvm.Messaging;
using TelroVo.Core.Mobile.Abstractions;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Core.Mobile.Abstractions.ViewModels;
using TelroVo.Legal.Mobile.Messaging;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Models.NavigationParameters;
using TelroVo.Legal.Mobile.Models.Participant;
using TelroVo.Legal.Mobile.Services;
using TelroVo.Legal.Mobile.ViewModels;
using Xunit;

namespace TelroVo.Tests
{
    /// <summary>
    /// The rules that CaseSelectorPage, IdentitySelectorPage and OfficeMemberSelectorPage bind: each
    /// selector is opened as a picker opens it, and a tapped item goes back to that picker.
    /// </summary>
    [Collection(AppCollection.Name)]
    public class SelectorPagesTests
    {
        /// <summary>
        /// A successful paged reply with totalCount 0 and no items, for tests that need a search to
        /// return nothing.
        /// </summary>
        private const string Empty = "{\"success\":true,\"result\":{\"totalCount\":0,\"items\":[]}}";

        /// <summary>
        /// xUnit builds a new instance for each test, so this reset runs before every test and
        /// earlier answers or recorded requests cannot skew Requests counts or Requests.Single().
        /// </summary>
        public SelectorPagesTests() => AppFixture.Server.Reset();

        /// <summary>
        /// Waits for the load that OnEntered starts: it polls IsBusy every 20 ms up to 100 times
        /// (about 2 s), then waits 20 ms more. If IsBusy is never set, only that last delay waits.
        /// </summary>
        private static async Task EnterAsync(WKViewModelBase selector, object parameter)
        {
            selector.OnEntered(parameter);
            for (var i = 0; i < 100 && selector.IsBusy; i++)
            {
                await Task.Delay(20);
            }
            await Task.Delay(20);
        }

        /// <summary>
        /// Matches on the end of the path, so a route's last segment is enough;
        /// "Search_SearchFolders" does not match "…SearchFoldersAndDocuments".
        /// </summary>
        private static int Requests(string route) => AppFixture.Server.Requests.Count(r => r.Request.RequestUri.AbsolutePath.EndsWith(route));

        [Fact]
        public async Task CaseSelectorSendsTheTappedCaseToThePickerThatOpenedIt()
        {
            // Two recent cases come back, one of them archived, so the assertion below can show
            // that archived cases are dropped from RecentCases.
            AppFixture.Server.Answer("GET CommonModule/Search_CaseSelector_GetRecentCases",
                "{\"success\":true,\"result\":[{\"id\":1,\"isArchived\":false},{\"id\":2,\"isArchived\":true}]}");
            var selector = ServiceHost.Services.Resolve<CaseSelectorViewModel>();
            // "TaskForm_Case" names the picker the answer must go back to.
            await EnterAsync(selector, new CaseSelectorNavigationParameters(true, "TaskForm_Case"));
            CaseSelectorNavigationParameters answer = null;
            WeakReferenceMessenger.Default.Register<CaseSelectorMessage>(this, (_, message) => answer = message.Value);
            try
            {
                Assert.Equal(new long[] { 1 }, selector.RecentCases.Select(c => c.Id));
                await selector.SelectedItemCommand.ExecuteAsync(selector.RecentCases[0]);

                Assert.Equal("TaskForm_Case", answer.IdSelector);
                // Same checks identity: the message must carry the very instance shown in
                // RecentCases.
                Assert.Same(selector.RecentCases[0], answer.SelectedItem);
            }
            finally
            {
                // Runs even when an assertion fails, so this test does not stay registered on the
                // shared default messenger.
                WeakReferenceMessenger.Default.UnregisterAll(this);
            }
        }

        [Fact]
        public async Task CaseSelectorSearchesThePreselectedCaseAndPagesWhileResultsCome()
        {
            // totalCount 30 against a single returned item leaves more pages to fetch.
            AppFixture.Server.Answer("POST CommonModule/Search_CaseSelector_SearchCases",
                "{\"success\":true,\"result\":{\"totalCount\":30,\"items\":[{\"id\":1}]}}");
            var selector = ServiceHost.Services.Resolve<CaseSelectorViewModel>();

            // The preselected case gives "R12" + " " + "Rossi" as the search text. The body must
            // carry it as fullTextFilter, and this must be the only request, with none for recent
            // cases.
            await EnterAsync(selector, new CaseSelectorNavigationParameters(false, "TaskForm_Case", new Case { Title = "R12", Name = "Rossi" }));

            Assert.Equal("R12 Rossi", selector.SearchText);
            Assert.Contains("\"fullTextFilter\":\"R12 Rossi\"", AppFixture.Server.Requests.Single().Body);
            Assert.Equal(0, Requests("Search_CaseSelector_GetRecentCases"));
            // 5 while more results remain; it turns to -1 below once a page comes back empty.
            Assert.Equal(5, selector.RemainingItemsCasesThreshold);

            // Replacing the answer makes the next page empty, so loading more must stop paging.
            AppFixture.Server.Answer("POST CommonModule/Search_CaseSelector_SearchCases", Empty);
            await selector.LoadMoreCasesCommand.ExecuteAsync(null);

            Assert.Equal(-1, selector.RemainingItemsCasesThreshold);
        }

        [Fact]
        public async Task IdentitySelectorSearchesTheChosenNameAndSendsBackTheTappedIdentity()
        {
            // The search returns nothing, so the tapped identity below is not taken from any list.
            AppFixture.Server.Answer("POST IdentityModule/IdenititySelector_SearchIdentities", Empty);
            var selector = ServiceHost.Services.Resolve<IdentitySelectorViewModel>();
            await EnterAsync(selector, new IdentitySelectorParameter(new Identity { FirstName = "Ann", LastName = "Lee" }));
            object answer = null;
            WeakReferenceMessenger.Default.Register<IdentitySelectorMessage>(this, (_, message) => answer = message.Value);
            try
            {
                // First name, a space, last name, then a trailing space.
                Assert.Equal("Ann Lee ", selector.SearchText);
                var tapped = new Identity { Id = 4 };
                await selector.SelectedItemCommand.ExecuteAsync(tapped);

                // The message value is the Identity itself, not a parameter object.
                Assert.Same(tapped, answer);
            }
            finally
            {
                WeakReferenceMessenger.Default.UnregisterAll(this);
            }
        }

        [Fact]
        public async Task OfficeMemberSelectorSendsOnlyAChoiceOtherThanThePreselectedOne()
        {
            AppFixture.Server.Answer("POST IdentityModule/IdenititySelector_SearchIdentities", Empty);
            var selector = ServiceHost.Services.Resolve<OfficeMemberSelectorViewModel>();
            // Identity 3 is preselected for "TaskForm_Owner".
            await EnterAsync(selector, new OfficeMemberSelectorParameter(false, "TaskForm_Owner", new Identity { Id = 3, LastName = "Lee" }, null));
            var answers = new List<OfficeMemberSelectorParameter>();
            WeakReferenceMessenger.Default.Register<OfficeMemberSelectorMessage>(this, (_, message) => answers.Add(message.Value));
            try
            {
                // A new instance with the same Id 3 still counts as the preselected one, so the
                // match is by Id and no message is sent.
                await selector.SelectedItemCommand.ExecuteAsync(new Identity { Id = 3 });
                Assert.Empty(answers);

                await selector.SelectedItemCommand.ExecuteAsync(new Identity { Id = 4 });
                Assert.Equal("TaskForm_Owner", answers.Single().IdSelector);
            }
            finally
            {
                WeakReferenceMessenger.Default.UnregisterAll(this);
            }
        }

        [Fact]
        public async Task OfficeMemberSelectorLoadsGroupsOnceTheGroupsTabIsFirstShown()
        {
            AppFixture.Server.Answer("POST IdentityModule/IdenititySelector_SearchIdentities", Empty);
            AppFixture.Server.Answer("POST IdentityModule/IdenititySelector_SearchGroups", Empty);
            var selector = ServiceHost.Services.Resolve<OfficeMemberSelectorViewModel>();
            // Entering on the members tab must not search groups yet.
            await EnterAsync(selector, new OfficeMemberSelectorParameter(true, "TaskForm_Owner", null, null));

            Assert.Equal(0, Requests("IdenititySelector_SearchGroups"));

            // Index 1 is the groups tab; the delay lets its first load run.
            selector.SelectedCategoryFilterSegmentedIndex = 1;
            await Task.Delay(50);
            selector.SelectedCategoryFilterSegmentedIndex = 0;
            // Leaving the groups tab and showing it again must not reload it, so the count stays
            // at 1.
            selector.SelectedCategoryFilterSegmentedIndex = 1;
            await Task.Delay(50);

            Assert.Equal(1, Requests("IdenititySelector_SearchGroups"));
            Assert.True(selector.IsVisibleIdentityGroups);
            Assert.False(selector.IsVisibleOfficeMembers);
        }

        [Fact]
        public async Task ParticipantsSelectorSendsTheSelectionOnceHoweverOftenConfirmIsTapped()
        {
            var selector = ServiceHost.Services.Resolve<PartecipantsSelectorViewModel>();
            await EnterAsync(selector, new PartecipantsSelectorParameter(new ObservableCollection<GeneralParticipant>(), "AppointmentForm_Partecipants", null));
            var answers = 0;
            // Counts messages rather than keeping them, since only their number is checked.
            WeakReferenceMessenger.Default.Register<PartecipantSelectorMessage>(this, (_, _) => answers++);
            try
            {
                // Three taps in a row, not awaited, as rapid taps would arrive.
                for (var tap = 0; tap < 3; tap++)
                {
                    selector.ConfirmSelectionCommand.Execute(null);
                }
                // Gives time for any late sends before counting.
                await Task.Delay(300);

                Assert.Equal(1, answers);
            }
            finally
            {
                WeakReferenceMessenger.Default.UnregisterAll(this);
            }
        }

        [Fact]
        public async Task FolderSelectorAsksForTheLastEditedFirstInBothItsModes()
        {
            // The concrete service is needed to set Claims; the "Documents" claim is given for
            // this test only and cleared in finally, because the service is shared.
            var authorization = (AuthorizationService)ServiceHost.Services.Resolve<IAuthorizationService>();
            authorization.Claims = new[] { "Documents" };
            AppFixture.Server.Answer("POST CommonModule/Search_SearchFolders", Empty);
            AppFixture.Server.Answer("POST CommonModule/Search_SearchFoldersAndDocuments", Empty);
            try
            {
                // The phone's platform service is not used by the search.
                FolderAndDocumentSelectorViewModel Open() => new FolderAndDocumentSelectorViewModel(authorization, ServiceHost.Services.Resolve<DocumentService>(),
                    ServiceHost.Services.Resolve<CaseService>(), ServiceHost.Services.Resolve<ITranslationService>(), null);
                var @case = new Case { Id = 1, Name = "2024/001" };
                // One entry with a folder and a target picker, one with only the case. Together
                // they must make exactly one request to each search route.
                await EnterAsync(Open(), new FolderAndDocumentSelectorNavigationParameters(@case, null, true, new FolderAndDocument { Id = 2, Name = "Atti" }, "DocumentForm_Path"));
                await EnterAsync(Open(), new FolderAndDocumentSelectorNavigationParameters(@case, null));

                Assert.Equal(1, Requests("Search_SearchFolders"));
                Assert.Equal(1, Requests("Search_SearchFoldersAndDocuments"));
                // Every request, in both modes, must sort by lastModifiedDate descending first.
                Assert.All(AppFixture.Server.Requests, r => Assert.Contains("\"sortConditions\":[{\"propertyName\":\"lastModifiedDate\",\"order\":\"DESC\"", r.Body));
            }
            finally
            {
                authorization.Claims = null;
            }
        }
    }
}
