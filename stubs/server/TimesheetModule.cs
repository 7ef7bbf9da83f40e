// Stand-in for the back end's timesheet module. A timesheet record holds both shapes the app
// reads: the list row (TimesheetBaseDto: owner, case, duration, totalAmount...) and the form
// (TimesheetFormSaveDto: ownerID, caseID, timesheetTypeId, billingItems...). Rates, amounts and
// durations are computed from the billing item types and fee tables of the data file; a save past
// the case's cap on hours is answered with the cap's error code until the app forces it.
using System.Text.Json.Nodes;

namespace TelroVo.Server;

public static class TimesheetModule
{
    public static void Map(IEndpointRouteBuilder api, Store s)
    {
        api.Map(s, "POST", "CommonModule/Search_SearchTimesheets", c =>
        {
            var found = s.Search(Timesheets(s, c.Body), c.Body);
            int page = (int)(c.Body.L("currentPage") ?? 0), size = (int)(c.Body.L("offset") ?? 0);
            var items = found.SelectMany(t => CaseModule.Nested(t, "billingItems")).ToList();
            return new
            {
                items = size > 0 ? found.Skip(page * size).Take(size).ToList() : found,
                totalCount = found.Count,
                totalFees = items.Where(i => i["billingItemTypeKind"].Is("Fee", 1)).Sum(i => i.D("amountExternal") ?? 0),
                totalExpenses = items.Where(i => !i["billingItemTypeKind"].Is("Fee", 1)).Sum(i => i.D("amountExternal") ?? 0),
                totalTime = Format(found.Sum(t => t.D("duration") ?? 0))
            };
        });
        api.Map(s, "POST", "CommonModule/Search_SearchDaysWithTimesheets", c => Store.Cut(Timesheets(s, c.Body)
            .Select(t => t.T("recordingDateTime")?.Date).OfType<DateTime>().Distinct().Order().Select(Store.Stamp).ToList(), c.Body));
        api.Map(s, "GET", "TimesheetModule/TimesheetPage_GetTimesheetWorkedHours", c =>
        {
            var day = DateTime.Parse(c.Q("date") ?? throw ApiError.Invalid("No date"), System.Globalization.CultureInfo.InvariantCulture).Date;
            var worked = s.All("timesheets").Where(t => t.L("owner.id") == s.MeId && t.T("recordingDateTime")?.Date == day).Sum(t => t.D("duration") ?? 0);
            var workday = s.Section("options").D("workdayDurationMinutes") ?? 480;
            return new { totalWorkedMinutes = worked, totalWorkedMinutesFormatted = Format(worked), workdayDurationMinutes = workday, workdayDurationMinutesFormatted = Format(workday) };
        });
        api.Map(s, "POST", "TimesheetModule/TimesheetForm_InitializeTimesheetForm", c =>
        {
            var mine = s.All("timesheets").Where(t => t.L("owner.id") == s.MeId).OrderByDescending(t => t.T("recordingDateTime")).FirstOrDefault();
            var timesheet = c.QL("timesheetId") is > 0 and var id ? s.Get("timesheets", id) : Store.Obj(new
            {
                id = 0,
                ownerID = s.MeId,
                timesheetTypeId = mine?.L("timesheetTypeId"),
                recordingDateTime = Store.Stamp(DateTime.Now),
                billingItems = Array.Empty<object>()
            });
            return new
            {
                billingItemTypes = s.List("billingItemTypes"),
                timesheetTypes = s.All("timesheetTypes").Where(t => t.B("active")).ToList(),
                timesheetOptions = s.Section("options")["timesheetOptions"],
                timesheet,
                lastUsedTimesheetTypeId = mine?.L("timesheetTypeId"),
                timesheetCase = s.Find("cases", timesheet.L("caseID")),
                timesheetIdentity = s.Find("identities", timesheet.L("ownerID"))
            };
        });
        api.Map(s, "GET", "TimesheetModule/TimesheetForm_GetTimesheet", c => s.Get("timesheets", c.QL("id")));
        api.Map(s, "POST", "TimesheetModule/TimesheetForm_CreateTimesheet", c =>
        {
            NeedAny(s, "TimesheetsPageCreate", "TimesheetsCaseEdit");
            if (s.Find("cases", c.Body.L("caseID")) is { } @case && @case.B("isArchived") && s.Section("options").B("timesheetCreationBlockedForArchivedCase"))
            {
                throw ApiError.Invalid("The case is archived");
            }
            if (CapExceeded(s, c.Body, null))
            {
                return new { success = false, errorCode = CapOnHoursExceeded };
            }
            var id = s.Add("timesheets", Save(s, c.Body, Store.New()));
            return new { id, timesheetId = id, success = true };
        });
        api.Map(s, "PUT", "TimesheetModule/TimesheetForm_UpdateTimesheet", c =>
        {
            NeedAny(s, "TimesheetsPageEdit", "TimesheetsCaseEdit");
            var timesheet = s.Get("timesheets", c.Body.L("id"));
            if (timesheet.B("isLocked"))
            {
                throw ApiError.Invalid("The timesheet is locked");
            }
            if (CapExceeded(s, c.Body, timesheet.L("id")))
            {
                return new { success = false, errorCode = CapOnHoursExceeded };
            }
            Save(s, c.Body, timesheet);
            return new { id = timesheet.L("id"), timesheetId = timesheet.L("id"), success = true };
        });
        // Locked timesheets may not be deleted: 422, which the app shows as "deletion forbidden".
        api.Map(s, "DELETE", "TimesheetModule/TimesheetForm_Delete", c =>
        {
            NeedAny(s, "TimesheetsPageDelete", "TimesheetsCaseDelete");
            var timesheet = s.Get("timesheets", c.QL("timesheetId"));
            if (timesheet.B("isLocked"))
            {
                throw ApiError.Invalid("The timesheet is locked");
            }
            s.Remove("timesheets", timesheet.L("id"));
            return null;
        });
        api.Map(s, "GET", "TimesheetModule/TimesheetForm_GetFeeTables", _ => s.All("feeTables").Where(t => t.B("active")).ToList());
        api.Map(s, "GET", "TimesheetModule/TimesheetForm_GetFeeTable", c => FeeTable(s, c.QL("caseId")));
        // The type's default billing items when none are there yet, then every item's rate and amount.
        api.Map(s, "POST", "TimesheetModule/TimesheetForm_CalculateTimeSheetRates", c =>
        {
            var dto = (JsonObject)c.Body ?? throw ApiError.Invalid("No timesheet");
            if (CaseModule.Nested(dto, "billingItems").Any() == false && s.Find("timesheetTypes", dto.L("timesheetTypeId")) is { } type)
            {
                dto["billingItems"] = new JsonArray(CaseModule.Nested(type, "defaultBillingItemTypes").Select((d, n) => (JsonNode)Store.Obj(new
                {
                    billingItemTypeId = d.L("billingItemType.id"),
                    quantity = d.V("billingItemType.billingCategoryKind").Is("TimeBased", 3) ? d.D("defaultTimeAmount") : d.D("defaultUnitAmount"),
                    description = d.S("defaultDescription"),
                    billingStatus = 1,
                    position = n
                })).ToArray());
            }
            return Rates(s, dto);
        });
        api.Map(s, "POST", "TimesheetModule/TimesheetForm_CalculateBillingItemRates", c => Rates(s, (JsonObject)c.Body ?? throw ApiError.Invalid("No timesheet")));
        api.Map(s, "POST", "TimesheetModule/TimesheetForm_IsTimesheetCreationBlockedForArchivedCase", _ => s.Section("options").B("timesheetCreationBlockedForArchivedCase"));
    }

    static void NeedAny(Store s, params string[] claims)
    {
        if (!claims.Any(s.HasClaim))
        {
            throw ApiError.Forbidden;
        }
    }

    /// <summary>Timesheets of the parameters' case, owner (or only mine) and days.</summary>
    static List<JsonObject> Timesheets(Store s, JsonNode p) => s.All("timesheets").Where(t =>
        (p.L("caseId") is not { } caseId || t.L("case.id") == caseId)
        && (p.L("ownerId") is not { } owner || t.L("owner.id") == owner)
        && (!p.B("onlyMine") || t.L("owner.id") == s.MeId)
        && (p.T("startingDateTime") is not { } from || t.T("recordingDateTime") >= from.Date)
        && (p.T("endingDateTime") is not { } to || t.T("recordingDateTime") < to.Date.AddDays(1))).ToList();

    static string Format(double minutes) => $"{(int)(minutes / 60)}:{(int)(minutes % 60):00}";

    /// <summary>The case's fee table, else the first active one.</summary>
    static JsonObject FeeTable(Store s, long? caseId) => s.All("feeTables").Where(t => t.B("active"))
        .OrderByDescending(t => t.S("code") == s.Find("cases", caseId).S("feeTableCode")).FirstOrDefault();

    /// <summary>Each billing item's type, rate (the fee table's, else the type's) and amount.</summary>
    static JsonObject Rates(Store s, JsonObject dto)
    {
        var table = s.All("feeTables").FirstOrDefault(t => t.S("code") == dto.S("feeTableCode")) ?? FeeTable(s, dto.L("caseID"));
        dto["feeTableCode"] = table.S("code");
        foreach (var item in CaseModule.Nested(dto, "billingItems"))
        {
            var type = s.Find("billingItemTypes", item.L("billingItemTypeId")) ?? throw ApiError.Invalid("Unknown billing item type", 1);
            item["billingItemTypeName"] = type.S("name");
            item["billingItemTypeKind"] = type["kindId"]?.DeepClone();
            item["billingItemTypeCode"] = type.S("code");
            item["billingCategoryId"] = type.L("billingCategoryId");
            item["billingCategoryKind"] = type["billingCategoryKind"]?.DeepClone();
            item["billingCategoryCode"] = type.S("billingCategoryCode");
            item["billingItemCategoryUnit"] = type.S("billingCategoryMeasureUnit");
            item["billingStatus"] ??= 1;
            if (item.S("feeTableCode") is { } pricedOn && pricedOn != table.S("code"))
            {
                // Priced on another table: the rate sent was that table's, this one's replaces it.
                item["rateExternal"] = null;
            }
            item["feeTableCode"] = table.S("code");
            item["currency"] = s.User.S("currencyCode");
            var rate = table.D("rates." + type.L("id")) ?? type.D("rate") ?? 0;
            double? Amount(double r) => type["billingCategoryKind"].Is("TimeBased", 3) ? Math.Round((item.D("quantity") ?? 0) / 60 * r, 2)
                : type["billingCategoryKind"].Is("UnitBased", 1) ? Math.Round((item.D("quantity") ?? 0) * r, 2)
                : item.D("amountExternal") ?? r;
            item["rateExternalDefault"] = rate;
            item["rateExternal"] ??= rate;
            item["amountExternalDefault"] = Amount(rate);
            item["amountExternal"] = Amount(item.D("rateExternal") ?? rate);
        }
        return dto;
    }

    /// <summary>The error code of a save that takes the case past its cap on hours.</summary>
    const int CapOnHoursExceeded = 1;

    /// <summary>Whether the timesheet, unless forced, takes its case's timesheets past the case's cap on hours.</summary>
    static bool CapExceeded(Store s, JsonNode dto, long? id) =>
        !dto.B("forceCaseBudgetExceeds") && s.Find("cases", dto.L("caseID"))?.D("capOnHours") is { } cap
        && s.All("timesheets").Where(t => t.L("case.id") == dto.L("caseID") && t.L("id") != id).Sum(t => t.D("duration") ?? 0) + Minutes(Rates(s, (JsonObject)dto.DeepClone())) > cap * 60;

    /// <summary>The minutes of the timesheet's time-based billing items.</summary>
    static double Minutes(JsonObject timesheet) => CaseModule.Nested(timesheet, "billingItems").Where(i => i["billingCategoryKind"].Is("TimeBased", 3)).Sum(i => i.D("quantity") ?? 0);

    /// <summary>Stores the form as sent, with its rates and the list row's fields computed.</summary>
    static JsonObject Save(Store s, JsonNode dto, JsonObject timesheet)
    {
        var type = s.Find("timesheetTypes", dto.L("timesheetTypeId")) ?? throw ApiError.Invalid("Unknown timesheet type");
        var when = dto.T("recordingDateTime") ?? throw ApiError.Invalid("The timesheet has no date");
        var form = Rates(s, (JsonObject)dto.DeepClone());
        var id = timesheet.L("id");
        foreach (var (name, value) in form.ToList())
        {
            timesheet[name] = value?.DeepClone();
        }
        var items = CaseModule.Nested(timesheet, "billingItems").ToList();
        var minutes = Minutes(timesheet);
        timesheet["id"] = id;
        timesheet["recordingDateTime"] = Store.Stamp(when);
        timesheet["ownerID"] ??= s.MeId;
        timesheet["timesheetTypeName"] = type.S("name");
        timesheet["owner"] = s.UserOf(timesheet.L("ownerID")) ?? throw ApiError.Invalid("The owner is unknown");
        timesheet["case"] = s.CaseOf(dto.L("caseID"));
        timesheet["duration"] = minutes;
        timesheet["formattedDuration"] = Format(minutes);
        timesheet["totalAmount"] = items.Sum(i => i.D("amountExternal") ?? 0);
        timesheet["isReviewed"] = dto.B("reviewed");
        timesheet["isLocked"] = false;
        return timesheet;
    }
}
