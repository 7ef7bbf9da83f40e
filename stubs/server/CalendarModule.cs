// Stand-in for the back end's calendar and task modules. One collection, "appointments", holds
// every activity in the app's list shape, told apart by typeCategory (1 appointment, 2 hearing,
// 3 task, 4 deadline); the appointment and task forms are read from and written to it.
using System.Text.Json.Nodes;

namespace TelroVo.Server;

public static class CalendarModule
{
    public static List<JsonObject> Activities(Store s, params long[] categories) => s.All("appointments").Where(a => categories.Contains(a.L("typeCategory") ?? 0)).ToList();

    public static void Map(IEndpointRouteBuilder api, Store s)
    {
        api.Map(s, "POST", "CommonModule/Search_SearchAppointments", c => s.Page(InCriteria(Activities(s, 1, 2), c.Body), c.Body));
        api.Map(s, "POST", "CommonModule/Search_SearchCaseAppointments", c => s.Page(Activities(s, 1, 2).Where(a => a.L("case.id") == c.QL("caseId")), c.Body));
        api.Map(s, "POST", "CaseModule/CaseOverviewPage_SearchUpcomingAppointments", c => s.Page(Activities(s, 1, 2)
            .Where(a => a.L("case.id") == c.QL("caseId") && (a.T("endingDateTime") ?? a.T("startingDateTime")) >= DateTime.Now)
            .OrderBy(a => a.T("startingDateTime")), c.Body));
        // The days (of the period, for the owners) on which an appointment starts.
        api.Map(s, "POST", "CommonModule/Search_SearchDaysWithAppointments", c => Store.Cut(InCriteria(Activities(s, 1, 2), c.Body)
            .Select(a => a.T("startingDateTime")?.Date).OfType<DateTime>().Distinct().Order().Select(Store.Stamp).ToList(), c.Body));
        api.Map(s, "GET", "CommonModule/Options_GetCalendarGlobalOptions", _ => s.Section("options")["calendar"]);
        api.Map(s, "POST", "CalendarModule/AppointmentForm_InitializeAppointmentForm", c =>
        {
            var category = c.QL("category") ?? 1;
            var form = c.QL("id") is { } id ? AppointmentForm(s, s.Get("appointments", id)) : Store.Obj(new
            {
                id = 0,
                eventCategoryType = category,
                type = DefaultType(s, category)?.L("id"),
                owner = s.MeId,
                reminder = DefaultType(s, category)?.L("reminder")
            });
            return new
            {
                appointment = form,
                appointmentOwner = s.Find("identities", form.L("owner")),
                appointmentCase = s.Find("cases", form.L("caseId")),
                activiyTypes = TypeTree(s, category),
                availableActiviyTypes = Types(s, category),
                availableColors = s.List("colors"),
                statuses = s.List("appointmentStatuses"),
                settings = s.Section("options")["calendar"]
            };
        });
        api.Map(s, "GET", "CalendarModule/AppointmentForm_Get", c =>
        {
            var a = s.Get("appointments", c.QL("id"));
            return new { id = a.L("id"), eventCategoryType = a.L("typeCategory"), caseId = a.L("case.id") };
        });
        api.Map(s, "GET", "CalendarModule/AppointmentForm_GetAppointmentDefaultOwner", c => s.Find("identities", c.QL("identityId")) ?? s.Find("identities", s.MeId));
        // Where the case's activities took place, and its court.
        api.Map(s, "GET", "CalendarModule/AppointmentForm_GetCaseLocations", c => s.All("appointments").Where(a => a.L("case.id") == c.QL("idCase")).Select(a => a.S("location"))
            .Append(s.Find("cases", c.QL("idCase")).S("courtCase.courtName")).Where(l => !string.IsNullOrWhiteSpace(l)).Distinct().ToList());
        api.Map(s, "POST", "CalendarModule/AppointmentForm_Create", c =>
        {
            c.Need("CreateAppointmentAndHearings");
            return s.Add("appointments", SaveAppointment(s, c.Body, Store.New()));
        });
        api.Map(s, "PUT", "CalendarModule/AppointmentForm_Update", c =>
        {
            c.Need("EditAppointmentAndHearings");
            SaveAppointment(s, c.Body, s.Get("appointments", c.Body.L("id")));
            return null;
        });
        api.Map(s, "DELETE", "CalendarModule/AppointmentForm_Delete", c =>
        {
            c.Need("DeleteAppointmentAndHearings");
            return s.Remove("appointments", c.QL("appointmentId")) ? null : throw ApiError.NotFound("appointment");
        });

        api.Map(s, "GET", "IdentityModule/IdenititySelector_GetParticipants", c =>
        {
            var text = c.Q("filterText") ?? "";
            var found = s.All("identities").Where(i => Store.Text(i).Contains(text, StringComparison.OrdinalIgnoreCase)).ToList();
            return new
            {
                officeMembers = found.Where(i => i.B("isOfficeMember")).Select(Participant).ToList(),
                activeGroups = s.All("groups").Where(g => Store.Text(g).Contains(text, StringComparison.OrdinalIgnoreCase)).Select(g => new
                {
                    id = g.L("id"),
                    name = g.S("name"),
                    typeName = "Group",
                    members = (g["members"] as JsonArray ?? []).Select(m => s.Find("identities", m.L())).Where(i => i != null).Select(Participant).ToList()
                }).ToList(),
                caseParties = Array.Empty<object>(),
                others = found.Where(i => !i.B("isOfficeMember")).Select(Participant).ToList()
            };
        });
        api.Map(s, "GET", "IdentityModule/IdenititySelector_GetCaseParticipants", c =>
        {
            var @case = s.Get("cases", c.QL("caseId"));
            return new { parties = Parties(CaseModule.Nested(@case, "parties")), officeMembers = Parties(CaseModule.Nested(@case, "officeMembers")) };
        });

        api.Map(s, "POST", "CommonModule/Search_SearchTasks", c =>
        {
            var p = c.Body;
            return s.Page(Activities(s, 3, 4).Where(t =>
                (p?["category"] is not { } category || category.Is("All", 0) || t.L("typeCategory") == (category.Is("Task", 3) ? 3 : 4))
                && (p?["status"] is not { } status || status.Is("All", 2) || IsDone(t) == status.Is("Completed", 1))
                && (p.L("ownerId") is not { } owner || t.L("owner.id") == owner)
                && (p.L("caseId") is not { } caseId || t.L("case.id") == caseId)
                && (p.T("dateFrom") is not { } from || t.T("dueDate") >= from)
                && (p.T("dateTo") is not { } to || t.T("dueDate") <= to)), p);
        });
        api.Map(s, "POST", "TaskModule/TaskForm_InitializeTaskForm", c =>
        {
            var category = c.QL("category") ?? 3;
            var form = c.QL("id") is { } id ? TaskForm(s, s.Get("appointments", id)) : Store.Obj(new
            {
                id = 0,
                taskCategory = category,
                taskTypeId = DefaultType(s, category)?.L("id"),
                type = DefaultType(s, category),
                ownerId = s.MeId,
                taskStatusID = 1,
                reminder = DefaultType(s, category)?.L("reminder")
            });
            return new
            {
                task = form,
                taskOwner = s.Find("identities", form.L("ownerId")),
                taskGroup = s.Find("groups", form.L("ownerGroupId")),
                taskCase = s.Find("cases", form.L("caseId")),
                activiyTypes = TypeTree(s, category),
                availableActiviyTypes = Types(s, category),
                taskStatuses = s.List("taskStatuses"),
                taskPriorities = s.List("taskPriorities"),
                availableColors = s.List("colors")
            };
        });
        api.Map(s, "GET", "TaskModule/TaskForm_Get", c => TaskForm(s, s.Get("appointments", c.QL("id"))));
        // The user, when an office member of the case (or the case has none); else its first one.
        api.Map(s, "GET", "TaskModule/TaskForm_GetTaskDefaultOwner", c =>
        {
            var members = CaseModule.Nested(s.Find("cases", c.QL("caseId")) ?? Store.New(), "officeMembers").Select(m => m.L("id")).ToList();
            return s.Find("identities", members.Count == 0 || members.Contains(s.MeId) ? s.MeId : members[0]);
        });
        // The tasks the activity type says go with it, each due its reminder's days before the deadline (from today until one is chosen).
        api.Map(s, "GET", "TaskModule/TaskForm_GetDefaultLinkedTasks", c =>
        {
            var owner = s.UserOf(c.QL("ownerId"));
            return CaseModule.Nested(s.Get("activityTypes", c.QL("typeId")), "linkedTasks").Select(l => Store.Obj(new
            {
                id = 0,
                subject = l.S("subject"),
                taskTypeId = l.L("taskTypeId"),
                taskTypeName = s.Find("activityTypes", l.L("taskTypeId")).S("description"),
                dueDate = Store.Stamp(DateTime.Today.AddDays(-(l.L("days") ?? 0))),
                reminder = l.L("days"),
                ownerId = c.QB("isGroup") ? null : c.QL("ownerId"),
                ownerGroupId = c.QB("isGroup") ? c.QL("ownerId") : null,
                ownerFullName = owner.S("fullName"),
                ownerFirstName = owner.S("firstName"),
                ownerLastName = owner.S("lastName"),
                taskStatusID = 1,
                isNewLinkedTask = true
            })).ToList();
        });
        api.Map(s, "POST", "TaskModule/TaskForm_Create", c =>
        {
            c.Need("CreateTasksAndDeadlines");
            return s.Add("appointments", SaveTask(s, c.Body, Store.New()));
        });
        api.Map(s, "PUT", "TaskModule/TaskForm_Update", c =>
        {
            c.Need("EditTasksAndDeadlines");
            SaveTask(s, c.Body, s.Get("appointments", c.Body.L("id")));
            return null;
        });
        api.Map(s, "DELETE", "TaskModule/TaskForm_Delete", c =>
        {
            c.Need("DeleteTasksAndDeadlines");
            return s.Remove("appointments", c.QL("id")) ? null : throw ApiError.NotFound("task");
        });
        api.Map(s, "POST", "TaskModule/TasksPage_SetAsCompleted", c =>
        {
            var task = s.Get("appointments", c.Body.L("taskId"));
            task["status"] = 3;
            task["completionDate"] = Store.Stamp(c.Body.T("completionDate") ?? DateTime.Now);
            NotificationModule.Dismiss(s, c.Body.S("notifiationCorrelationId"));
            return null;
        });
    }

    static bool IsDone(JsonObject task) => task.T("completionDate") != null || task["status"].Is("Completed", 3);

    /// <summary>Activities of a period (datePeriod or a "datePeriod" filter condition) and of owners (owner, ownerId or an "owner" condition).</summary>
    static IEnumerable<JsonObject> InCriteria(IEnumerable<JsonObject> items, JsonNode p)
    {
        var period = p?["datePeriod"] as JsonArray;
        var owners = (p?["owner"] as JsonArray ?? []).Select(o => o.L()).Append(p.L("ownerId")).OfType<long>().ToList();
        foreach (var condition in (p?["filterConditions"] as JsonArray)?.OfType<JsonObject>() ?? [])
        {
            var values = condition["values"] as JsonArray ?? [];
            if (string.Equals(condition.S("propertyName"), "datePeriod", StringComparison.OrdinalIgnoreCase))
            {
                period = values;
            }
            else if (string.Equals(condition.S("propertyName"), "owner", StringComparison.OrdinalIgnoreCase))
            {
                owners.AddRange(values.Select(v => v.L()).OfType<long>());
            }
        }
        DateTime? from = period?.ElementAtOrDefault(0).T(), to = period?.ElementAtOrDefault(1).T();
        return items.Where(a =>
            (from == null || (a.T("endingDateTime") ?? a.T("startingDateTime")) >= from)
            && (to == null || a.T("startingDateTime") <= to)
            && (owners.Count == 0 || owners.Contains(a.L("owner.id") ?? 0) || CaseModule.Nested(a, "owners").Any(o => owners.Contains(o.L("id") ?? 0))));
    }

    static List<JsonObject> Types(Store s, long category) => s.All("activityTypes").Where(t => t.L("category") == category).ToList();

    static JsonObject DefaultType(Store s, long category) => Types(s, category).OrderByDescending(t => t.L("defaultActivityType") ?? 0).FirstOrDefault();

    /// <summary>The activity types of a category as one folder holding them.</summary>
    static object TypeTree(Store s, long category) => new[]
    {
        new
        {
            id = 1000 + category,
            name = $"Category {category}",
            children = Types(s, category).Select(t => new { id = t.L("id"), name = t.S("description"), parentFolderId = 1000 + category, type = t }).ToList()
        }
    };

    static object Participant(JsonObject i) => new
    {
        id = i.L("id"), identityId = i.L("id"), fullName = i.S("fullName"), firstName = i.S("firstName"), middleName = i.S("middleName"), lastName = i.S("lastName"),
        typeName = i.B("isOfficeMember") ? "OfficeMember" : "Identity"
    };

    /// <summary>Case parties grouped by their party type, as the participant selector wants them.</summary>
    static object Parties(IEnumerable<JsonObject> parties) => parties.GroupBy(p => p.S("partyTypeName") ?? "").Select((g, n) => new
    {
        id = n + 1,
        typeId = g.First().L("typeId") ?? n + 1,
        typeName = g.Key,
        identities = g.Select(p => new
        {
            id = p.L("identityId") ?? p.L("id"), identityId = p.L("identityId") ?? p.L("id"), partyId = p.L("id"), typeId = p.L("typeId") ?? n + 1, typeName = g.Key,
            fullName = p.S("fullName"), firstName = p.S("firstName"), middleName = p.S("middleName"), lastName = p.S("lastName")
        }).ToList()
    }).ToList();

    static JsonObject AppointmentForm(Store s, JsonObject a) => Store.Obj(new
    {
        id = a.L("id"), type = a.L("typeId"), selectedType = s.Find("activityTypes", a.L("typeId")), eventCategoryType = a.L("typeCategory"),
        startDate = a.S("startingDateTime"), endDate = a.S("endingDateTime"), allDay = a.B("allDay"), subject = a.S("subject"),
        description = a.S("description"), owner = a.L("owner.id"), location = a.S("location"), reminder = a.L("reminder"),
        reminderDateTime = a.S("reminderDateTime"), idColor = a.L("idColor"), color = a.S("colorHex"), caseId = a.L("case.id"),
        participants = a["participants"], isPrivateEvent = a.B("isPrivateEvent"), notes = a["notes"],
        appointmentStatusID = a.L("appointmentStatusID"), courtOrder = a.S("courtOrder"), originDate = a.S("originDate")
    });

    static JsonObject SaveAppointment(Store s, JsonNode f, JsonObject a)
    {
        var type = s.Find("activityTypes", f.L("type") ?? f.L("selectedType.id"));
        var start = f.T("startDate") ?? throw ApiError.Invalid("The appointment has no start");
        var end = f.T("endDate") ?? start.AddMinutes(s.Section("options").L("calendar.appointmentDefaultDurationMinutes") ?? 60);
        Store.Copy(f, a, "description", "location", "allDay", "reminder", "reminderDateTime", "idColor", "participants", "isPrivateEvent", "notes",
            "appointmentStatusID", "courtOrder", "originDate");
        return end < start ? throw ApiError.Invalid("The appointment ends before it starts")
            : Activity(s, a, f.L("eventCategoryType") ?? type.L("category") ?? 1, type, f.S("subject"), start, end, f.L("owner"), f.L("caseId"));
    }

    /// <summary>The list fields every activity has, from what its form sent.</summary>
    static JsonObject Activity(Store s, JsonObject a, long category, JsonObject type, string subject, DateTime start, DateTime end, long? ownerId, long? caseId)
    {
        a["typeCategory"] = category;
        a["category"] = category;
        a["typeId"] = type.L("id");
        a["activityTypeIcon"] = category switch { 1 => "Event1", 2 => "Event2", 4 => "Deadline", _ => "Task1" };
        a["subject"] = string.IsNullOrWhiteSpace(subject) ? type.S("description") ?? throw ApiError.Invalid("No subject") : subject;
        a["startingDateTime"] = Store.Stamp(start);
        a["endingDateTime"] = Store.Stamp(end);
        a["hasReminder"] = a["reminder"] != null;
        a["colorHex"] = s.Find("colors", a.L("idColor")).S("hex") ?? type.S("color.hex");
        a["owner"] = s.UserOf(ownerId ?? s.MeId) ?? throw ApiError.Invalid("The owner is unknown");
        a["case"] = s.CaseOf(caseId);
        a["creationDate"] ??= Store.Stamp(DateTime.Now);
        return a;
    }

    static JsonObject TaskForm(Store s, JsonObject t)
    {
        var type = s.Find("activityTypes", t.L("typeId"));
        var group = t.B("ownerIsGroup");
        return Store.Obj(new
        {
            id = t.L("id"), taskTypeId = t.L("typeId"), type, selectedType = type, taskTypeName = type.S("description"), taskCategory = t.L("typeCategory"),
            subject = t.S("subject"), description = t.S("description"), location = t.S("location"),
            ownerId = group ? null : t.L("owner.id"), ownerGroupId = group ? t.L("owner.id") : null,
            ownerFullName = t.S("owner.fullName"), ownerFirstName = t.S("owner.firstName"), ownerLastName = t.S("owner.lastName"),
            caseId = t.L("case.id"), caseReference = t.S("case.reference"), caseName = t.S("case.name"), caseDescription = t.S("case.description"),
            dueDate = t.S("dueDate"), reminder = t.L("reminder"), reminderDueDate = t.S("reminderDueDate"), fulfilmentDate = t.S("completionDate") ?? t.S("deferralDate"),
            priority = t.L("priority"), creationDate = t.S("creationDate"), taskStatus = t.L("status"), taskStatusID = s.All("taskStatuses").FirstOrDefault(x => x.L("status") == t.L("status"))?.L("id") ?? t.L("status"),
            isPrivateTask = t.B("isPrivateTask"), idColor = t.L("idColor"), color = t.S("colorHex"), linkedTasks = t["linkedTasks"] ?? new JsonArray()
        });
    }

    static JsonObject SaveTask(Store s, JsonNode f, JsonObject t)
    {
        var type = s.Find("activityTypes", f.L("taskTypeId") ?? f.L("type.id"));
        var due = f.T("dueDate") ?? throw ApiError.Invalid("The task has no due date");
        var groupId = s.Find("groups", f.L("ownerGroupId")).L("id");
        // The form sends the chosen status's id; the task keeps the state that status stands for (the form shows it back).
        var statusId = f.L("taskStatusID") ?? f.L("taskStatus") ?? 1;
        var status = s.Find("taskStatuses", statusId).L("status") ?? statusId;
        Store.Copy(f, t, "description", "location", "reminder", "reminderDueDate", "priority", "isPrivateTask", "idColor", "linkedTasks");
        t["dueDate"] = Store.Stamp(due);
        t["status"] = status;
        // The form's fulfilment date is the completion date of a completed task and the deferral date of a deferred one.
        var fulfilment = f.T("fulfilmentDate");
        t["completionDate"] = status == 3 ? Store.Stamp(fulfilment ?? DateTime.Now) : null;
        t["deferralDate"] = status == 5 && fulfilment != null ? Store.Stamp(fulfilment.Value) : null;
        t["ownerIsGroup"] = groupId != null;
        t["linkedTasksCount"] = (f["linkedTasks"] as JsonArray)?.Count ?? 0;
        return Activity(s, t, f.L("taskCategory") ?? type.L("category") ?? 3, type, f.S("subject"), due, due, groupId ?? f.L("ownerId"), f.L("caseId"));
    }
}
