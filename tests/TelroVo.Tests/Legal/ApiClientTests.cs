/*
 * Runs the case selector service and the API client against the fixture's fake server. That server
 * answers each route, written as the method then the path, with a fixed JSON envelope and records
 * every request it gets. Each test primes the routes it needs and calls the code. It then checks
 * how the envelope becomes results, totals or an exception, and what body was sent. The
 * constructor resets the server so that answers and recorded requests never carry from one test to
 * the next. Tests in the shared collection run one at a time, so this reset is not raced.
 */
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using TelroVo.Core.Mobile.Abstractions;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Models;
using TelroVo.Core.Mobile.Abstractions.Services.Remote;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Services;
using TelroVo.Legal.Mobile.Services.Api;
using Xunit;

namespace TelroVo.Tests
{
    [Collection(AppCollection.Name)]
    public class ApiClientTests
    {
        public ApiClientTests() => AppFixture.Server.Reset();

        /// <summary>
        /// A Case subtype carrying the same model key as Case, so the last test can see which type
        /// responses are built as once that key is mapped to it in the container.
        /// </summary>
        [WKModel("Case")]
        public class CountryCase : Case
        {
            public string CourtName { get; set; }
        }

        [Fact]
        public async Task PaginatedSearchFillsTheSelectorWithItemsAndTotalCount()
        {
            // The envelope's totalCount of 27 differs from the two items on this page, so the test
            // can tell the total apart from the item count.
            AppFixture.Server.Answer("POST CommonModule/Search_CaseSelector_SearchCases",
                "{\"success\":true,\"result\":{\"totalCount\":27,\"items\":[{\"id\":1,\"title\":\"Rossi v. Bianchi\"},{\"id\":2,\"title\":\"Verdi\"}]}}");
            var service = ServiceHost.Services.Resolve<CaseSelectorService>();

            var hasItems = await service.SearchCasesSelectorAsync("ross", true, clear: true);

            Assert.True(hasItems);
            Assert.Equal(27, service.TotalCasesSelector);
            Assert.Equal(new long[] { 1, 2 }, service.CasesSelector.Select(c => c.Id));
            Assert.True(service.CasesSelector[0].IsFirstItem);
            // Single also proves that one search sends exactly one request; its body carries the
            // search text and the active-only flag.
            var body = AppFixture.Server.Requests.Single().Body;
            Assert.Contains("\"fullTextFilter\":\"ross\"", body);
            Assert.Contains("\"onlyActive\":true", body);
        }

        [Fact]
        public async Task FailedStatusBecomesApiExceptionWithTheEnvelopeError()
        {
            AppFixture.Server.Answer("GET CaseModule/CaseDetailPage_GetCaseDetails",
                "{\"success\":false,\"error\":{\"code\":7,\"message\":\"Forbidden\"}}", HttpStatusCode.Forbidden);

            // The HTTP status (403) and the envelope's own error code (7) and message both reach
            // the exception, so callers can check either one.
            var error = await Assert.ThrowsAsync<ApiException>(() => ApiClient.GetInstance().GetCaseDetailsAsync(5));

            Assert.Equal(HttpStatusCode.Forbidden, error.StatusCode);
            Assert.Equal("Forbidden", error.Error.Message);
            Assert.Equal(7, error.Error.Code);
        }

        [Fact]
        public async Task ModelKeyReadsTheModelRegisteredUnderIt()
        {
            AppFixture.Server.Answer("GET CaseModule/CaseOverviewPage_GetCase",
                "{\"success\":true,\"result\":{\"id\":3,\"courtName\":\"Tribunale di Milano\"}}");
            AppFixture.Server.Answer("GET CaseModule/RecentCasesPage_GetRecentCases",
                "{\"success\":true,\"result\":[{\"id\":4,\"courtName\":\"Corte d'Appello\"}]}");
            var container = ServiceHost.Services;
            container.Register(typeof(CountryCase)).AsSingleton();
            // Maps the key "Case" to a factory that resolves CountryCase. The finally block
            // removes the mapping so later tests build the usual model again.
            container.Register<WKModelBase>((c, _) => c.Resolve(typeof(CountryCase)) as WKModelBase, "Case");
            try
            {
                var single = (await ApiClient.GetInstance().GetCaseAsync(3, true)).Result;
                var list = (await ApiClient.GetInstance().GetRecentCasesAsync()).Result;

                // Both the single result and the list element must come back as CountryCase with
                // courtName filled.
                Assert.Equal("Tribunale di Milano", Assert.IsType<CountryCase>(single).CourtName);
                Assert.Equal("Corte d'Appello", Assert.IsType<CountryCase>(list.Single()).CourtName);
            }
            finally
            {
                container.Unregister<WKModelBase>("Case");
            }
        }
    }
}
