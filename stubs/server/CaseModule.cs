// Stand-in for the back end's case module and common searches: cases, recent cases, sub-cases,
// notes, parties and client contacts, the financial overview (computed from the case's
// timesheets), object authorizations, identities and groups, and the global search count.
using System.Text.Json.Nodes;

namespace TelroVo.Server;

public static class CaseModule
{
    static readonly string[] SearchCategories = ["Cases", "Identities", "Documents", "Calendar", "TasksAndDeadlines", "Timesheets", "CasesSuggestion", "IdentitiesSuggestion"];

    public static void Map(IEndpointRouteBuilder api, Store s)
    {
        api.Map(s, "GET", "CaseModule/RecentCasesPage_GetRecentCases", _ => RecentCases(s));
        api.Map(s, "GET", "CommonModule/Search_CaseSelector_GetRecentCases", _ => RecentCases(s));
        // Open only: CaseSearchParameters.OnlyOpened (case list) or SearchParameters.OnlyActive (selector).
        api.Map(s, "POST", "CommonModule/Search_SearchCases", c => s.Page(Cases(s, c.Body), c.Body));
        api.Map(s, "POST", "CommonModule/Search_CaseSelector_SearchCases", c => s.Page(Cases(s, c.Body), c.Body));
        api.Map(s, "GET", "CaseModule/CaseOverviewPage_GetCase", c =>
        {
            var found = s.Get("cases", c.QL("caseId"));
            if (c.QB("checkPermissions"))
            {
                c.Need("Case");
            }
            return found;
        });
        // The case record holds the details too (creation, office members, court case).
        // The details name the case's type typeName (the lists call it type).
        api.Map(s, "GET", "CaseModule/CaseDetailPage_GetCaseDetails", c =>
        {
            var details = (JsonObject)s.Get("cases", c.QL("caseId")).DeepClone();
            details["typeName"] = details.S("type");
            return details;
        });
        api.Map(s, "GET", "CaseModule/CaseDetailPage_GetSubCases", c => s.All("cases")
            .Where(x => Guid.TryParse(c.Q("groupId"), out var group) && group != Guid.Empty && Guid.TryParse(x.S("groupId"), out var other) && other == group && x.L("id") != c.QL("caseId"))
            .ToList());
        api.Map(s, "POST", "CaseModule/CaseOverviewPage_SetAsRecentCase", c =>
        {
            var id = s.Get("cases", c.QL("caseId")).L("id");
            var recent = s.List("recentCaseIds");
            var ids = recent.Select(x => x.L()).Where(x => x != id).Prepend(id).Take(10).ToList();
            recent.Clear();
            ids.ForEach(x => recent.Add(x));
            return null;
        });
        api.Map(s, "GET", "CaseModule/CaseOverviewPage_GetHearings", c => CalendarModule.Activities(s, 2)
            .Where(a => a.L("case.id") == c.QL("caseId")).OrderBy(a => a.T("startingDateTime")).ToList());
        api.Map(s, "POST", "CaseModule/CaseOverviewPage_SearchClientContacts", c => s.Page(Nested(s.Get("cases", c.QL("caseId")), "clients"), c.Body));
        api.Map(s, "POST", "CaseModule/CaseOverviewPage_SearchExternalParties", c => s.Page(Nested(s.Get("cases", c.QL("caseId")), "parties"), c.Body));
        api.Map(s, "GET", "CaseModule/CaseOverviewPage_GetFinancialOverview", c => FinancialOverview(s, s.Get("cases", c.QL("caseId"))));
        api.Map(s, "POST", "CommonModule/Authorizations_IsObjectAuthorized", c => s.HasClaim(c.Q("authorizationArea") ?? ""));

        api.Map(s, "POST", "CaseModule/CaseOverviewPage_SearchCaseNotes", c => s.Page(s.All("notes").Where(n => n.L("caseId") == c.QL("caseId"))
            .OrderByDescending(n => n.T("creationDate")), c.Body));
        api.Map(s, "POST", "CaseModule/CaseOverviewPage_CreateCaseNote", c =>
        {
            var caseId = s.Get("cases", c.Body.L("caseId")).L("id");
            s.Add("notes", Store.Obj(new { caseId, content = NoteContent(c.Body), creationDate = Store.Stamp(DateTime.Now), owner = s.UserOf(s.MeId) }));
            return null;
        });
        api.Map(s, "POST", "CaseModule/CaseOverviewPage_EditCaseNote", c =>
        {
            s.Get("notes", c.Body.L("id"))["content"] = NoteContent(c.Body);
            return null;
        });
        api.Map(s, "DELETE", "CaseModule/CaseOverviewPage_DeleteCaseNote", c => s.Remove("notes", c.QL("noteId")) ? null : throw ApiError.NotFound("note"));

        api.Map(s, "POST", "CommonModule/Search_SearchIdentities", c => s.Page(s.All("identities"), c.Body));
        api.Map(s, "POST", "IdentityModule/IdenititySelector_SearchIdentities", c => s.Page(s.All("identities")
            .Where(i => !c.QB("onlyOfficeMembers") || i.B("isOfficeMember")), c.Body));
        api.Map(s, "POST", "IdentityModule/IdenititySelector_SearchGroups", c => s.Page(s.All("groups")
            .Where(g => !c.QB("onlyOfficeMembers") || g.B("organizational")), c.Body));
        api.Map(s, "GET", "IdentityModule/IdentityForm_GetIdentity", c => s.Get("identities", c.QL("identityId")));
        // Counts what the text finds in one category and keeps the ids under a temporary id,
        // which that category's search then sends as AdvancedFilterConditions.GlobalSearchGuid.
        api.Map(s, "POST", "CommonModule/Search_GlobalSearchCountByEntity", c =>
        {
            var category = Enumerable.Range(1, SearchCategories.Length).FirstOrDefault(n => c.Body?["globalSearchCategory"].Is(SearchCategories[n - 1], n) == true);
            var source = category switch
            {
                1 or 7 => s.All("cases"),
                2 or 8 => s.All("identities"),
                3 => s.All("documents"),
                4 => CalendarModule.Activities(s, 1, 2),
                5 => CalendarModule.Activities(s, 3, 4),
                6 => s.All("timesheets"),
                _ => throw ApiError.Invalid("Unknown search category")
            };
            var guid = Guid.NewGuid().ToString();
            s.Searches[guid] = s.Search(source, c.Body).Select(x => x.L("id") ?? 0).ToHashSet();
            return new { count = s.Searches[guid].Count, temporaryIds = guid, id = category };
        });
    }

    static List<JsonObject> RecentCases(Store s) => s.List("recentCaseIds").Select(id => s.Find("cases", id.L())).Where(x => x != null).ToList();

    static IEnumerable<JsonObject> Cases(Store s, JsonNode p) => s.All("cases").Where(x => !(p.B("onlyOpened") || p.B("onlyActive")) || !x.B("isArchived"));

    public static IEnumerable<JsonObject> Nested(JsonObject owner, string name) => (owner[name] as JsonArray)?.OfType<JsonObject>() ?? [];

    static string NoteContent(JsonNode note) => string.IsNullOrWhiteSpace(note.S("content")) ? throw ApiError.Invalid("The note has no content") : note.S("content");

    /// <summary>Fees (amounts and hours), expenses and disbursements of the case's timesheets, by billing state.</summary>
    static JsonObject FinancialOverview(Store s, JsonObject @case)
    {
        var items = s.All("timesheets").Where(t => t.L("case.id") == @case.L("id")).SelectMany(t => Nested(t, "billingItems")).ToList();
        static string State(JsonObject i) => i["billingStatus"] switch
        {
            null => "NotBilled",
            var b when b.Is("NotBillable", 0) => "Notbillable",
            var b when b.Is("NotBilled", 1) => "NotBilled",
            _ => "Billed"
        };
        string[] states = ["Billed", "NotBilled", "Notbillable"];
        double Sum(int kind, string state, bool hours) => Math.Round(items.Where(i => i["billingItemTypeKind"].Is(kind switch { 1 => "Fee", 2 => "Expense", _ => "Disbursement" }, kind)
            && (state == null || State(i) == state))
            .Sum(i => hours ? (i["billingCategoryKind"].Is("TimeBased", 3) ? (i.D("quantity") ?? 0) / 60 : 0) : i.D("amountExternal") ?? 0), 2);
        var overview = Store.Obj(new { fees = new { feesHoursTotal = Sum(1, null, true) }, expenses = new { expensesTotal = Sum(2, null, false) }, disbursements = new { } });
        var hours = Sum(1, null, true);
        foreach (var state in states)
        {
            overview["fees"]["feesHours" + state] = Sum(1, state, true);
            overview["fees"]["fees" + state] = Sum(1, state, false);
            overview["expenses"]["expenses" + state] = Sum(2, state, false);
            overview["disbursements"]["disbursements" + state] = Sum(3, state, false);
            var name = state == "Notbillable" ? "NotBillable" : state;
            overview[$"total{name}Amount"] = Sum(1, state, false) + Sum(2, state, false) + Sum(3, state, false);
            overview[$"total{name}Hours"] = Sum(1, state, true);
            overview[$"total{name}HoursPercent"] = hours == 0 ? 0 : Math.Round(Sum(1, state, true) * 100 / hours, 2);
        }
        overview["totalHours"] = hours;
        overview["totalAmount"] = Sum(1, null, false) + Sum(2, null, false) + Sum(3, null, false);
        overview["capOnHours"] = @case.D("capOnHours");
        overview["timeFormatIsDecimal"] = s.Section("options").B("timeFormatIsDecimal");
        return overview;
    }
}
