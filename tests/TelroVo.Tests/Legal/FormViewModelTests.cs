/*
 * Checks the case-note form's save rules against the shared fake server: without a case or with
 * blank content nothing is sent, and with both a single create request carries the case id and
 * text.
 */
using System.Linq;
using System.Threading.Tasks;
using TelroVo.Core.Mobile.Abstractions;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Models.NavigationParameters;
using TelroVo.Legal.Mobile.ViewModels;
using Xunit;

namespace TelroVo.Tests
{
    [Collection(AppCollection.Name)]
    public class FormViewModelTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so the shared server is reset before each
        /// one.
        /// </summary>
        public FormViewModelTests() => AppFixture.Server.Reset();

        [Fact]
        public async Task NoteFormRefusesToSaveWithoutCaseOrContent()
        {
            var form = ServiceHost.Services.Resolve<NewCaseNoteViewModel>();
            form.OnEntered(null);

            await form.SaveCommand.ExecuteAsync(null);
            // The case error is read back as the exact text the form sets, placeholder included.
            Assert.Equal("General.MandatoryField {0}", form.ErrorCaseMessage);

            Assert.False(form.HasErrorContent);

            var withCase = ServiceHost.Services.Resolve<NewCaseNoteViewModel>();
            withCase.OnEntered(new CaseNavigationParameters(new Case { Id = 9 }));
            // Content made only of spaces counts as missing.
            withCase.Content = "  ";
            await withCase.SaveCommand.ExecuteAsync(null);

            Assert.True(withCase.HasErrorContent);
            // Neither failed save reached the server.
            Assert.Empty(AppFixture.Server.Requests);
        }

        [Fact]
        public async Task NoteFormSendsTheNoteOfTheChosenCase()
        {
            // Only the create route gets a canned success; the test then checks the single request
            // the form sent.
            AppFixture.Server.Answer("POST CaseModule/CaseOverviewPage_CreateCaseNote", "{\"success\":true}");
            var form = ServiceHost.Services.Resolve<NewCaseNoteViewModel>();
            form.OnEntered(new CaseNavigationParameters(new Case { Id = 9 }));
            form.Content = "Call the client";

            await form.SaveCommand.ExecuteAsync(null);

            Assert.False(form.HasErrorContent);
            var body = AppFixture.Server.Requests.Single().Body;
            Assert.Contains("\"caseId\":9", body);
            Assert.Contains("\"content\":\"Call the client\"", body);
        }
    }
}
