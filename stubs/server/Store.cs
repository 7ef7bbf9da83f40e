// Stand-in store: the data file's sections held in memory as JSON, loaded once at start, and the
// helpers every module uses to read requests and compute answers (search, sort, page, summaries).
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;

namespace TelroVo.Server;

public sealed class Store
{
    public static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web) { DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull };
    static readonly JsonNodeOptions NodeOptions = new() { PropertyNameCaseInsensitive = true };

    public JsonObject Data { get; }
    /// <summary>Folder of the data file: document files are named relative to it.</summary>
    public string Folder { get; }
    /// <summary>Every request reads and changes the store under this lock.</summary>
    public object Gate { get; } = new();
    /// <summary>Content of uploaded documents, by document id.</summary>
    public Dictionary<long, byte[]> Uploads { get; } = new();
    /// <summary>Global search results: the temporary id handed out by a count, and the ids it found.</summary>
    public Dictionary<string, HashSet<long>> Searches { get; } = new();

    public Store(string path)
    {
        Folder = Path.GetDirectoryName(Path.GetFullPath(path));
        Data = (JsonObject)Parse(ExpandDates(File.ReadAllText(path)));
        // Where the data file names a person, case or document by its id, the item holds its summary.
        foreach (var item in Data.Select(kv => kv.Value).OfType<JsonArray>().SelectMany(a => a.OfType<JsonObject>()).ToList())
        {
            foreach (var (name, value) in item.ToList())
            {
                var summary = value.L() is not { } id || value.GetValueKind() != JsonValueKind.Number ? null : name switch
                {
                    "owner" or "performer" or "creator" or "creationUser" => UserOf(id),
                    "case" => CaseOf(id),
                    "document" => Find("documents", id) is { } d ? DocumentOf(d) : null,
                    _ => null
                };
                if (summary != null)
                {
                    item[name] = summary;
                }
                else if (name == "clients" && value is JsonArray ids && ids.All(x => x?.GetValueKind() == JsonValueKind.Number))
                {
                    item[name] = new JsonArray(ids.Select(x => (JsonNode)UserOf(x.L())).ToArray());
                }
            }
        }
    }

    /// <summary>
    /// Dates in the data file may be written relative to the day the server starts:
    /// "today", "today+3", "today-1T09:30".
    /// </summary>
    static string ExpandDates(string text) => Regex.Replace(text, "\"today([+-]\\d+)?(?:T(\\d\\d:\\d\\d(?::\\d\\d)?))?\"", m =>
    {
        var day = DateTime.Today.AddDays(m.Groups[1].Success ? int.Parse(m.Groups[1].Value) : 0);
        var time = m.Groups[2].Success ? TimeSpan.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture) : TimeSpan.Zero;
        return $"\"{Stamp(day + time)}\"";
    });

    public static string Stamp(DateTime time) => time.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);

    /// <summary>A new, empty object whose names match in any case, like every object of the store.</summary>
    public static JsonObject New() => new(NodeOptions);

    public static JsonNode Parse(string text) => string.IsNullOrWhiteSpace(text) ? null : JsonNode.Parse(text, NodeOptions);

    /// <summary>An object (anonymous or not) as a JSON object whose names match in any case.</summary>
    public static JsonObject Obj(object value) => (JsonObject)Parse(JsonSerializer.Serialize(value, Json));

    public JsonObject Section(string name) => Data[name] as JsonObject ?? (JsonObject)(Data[name] = new JsonObject(NodeOptions));

    public JsonArray List(string name) => Data[name] as JsonArray ?? (JsonArray)(Data[name] = new JsonArray(NodeOptions));

    /// <summary>A snapshot of the collection, so callers may change it while they go through it.</summary>
    public List<JsonObject> All(string name) => List(name).OfType<JsonObject>().ToList();

    public JsonObject Find(string name, long? id) => id == null ? null : All(name).FirstOrDefault(x => x.L("id") == id);

    public JsonObject Get(string name, long? id) => Find(name, id) ?? throw ApiError.NotFound($"{name} {id}");

    public long Add(string name, JsonObject item)
    {
        var id = All(name).Select(x => x.L("id") ?? 0).DefaultIfEmpty(0).Max() + 1;
        item["id"] = id;
        List(name).Add(item);
        return id;
    }

    public bool Remove(string name, long? id) => Find(name, id) is { } item && List(name).Remove(item);

    public JsonObject User => Section("user");

    public long MeId => User.L("identityId") ?? 0;

    public bool HasClaim(string claim) => (User["claims"] as JsonArray)?.Any(c => string.Equals(c?.ToString(), claim, StringComparison.OrdinalIgnoreCase)) == true;

    /// <summary>An identity (or a group) as the app's User: id and names.</summary>
    public JsonObject UserOf(long? identityId)
    {
        if (Find("identities", identityId) is { } identity)
        {
            return Pick(identity, "id", "firstName", "middleName", "lastName", "fullName", "identityType");
        }
        return Find("groups", identityId) is { } group ? Obj(new { id = group.L("id"), fullName = group.S("name"), lastName = group.S("name") }) : null;
    }

    /// <summary>A case as the summary that appointments, documents and timesheets carry.</summary>
    public JsonObject CaseOf(long? caseId) => Find("cases", caseId) is { } c
        ? Pick(c, "id", "title", "reference", "name", "description", "type", "isCourtCase", "isArchived", "groupId")
        : null;

    /// <summary>A document as the summary that follow-ups carry: what the app shows, checks and offers of it.</summary>
    public static JsonObject DocumentOf(JsonObject d) => Pick(d, "id", "title", "extension", "typology", "size", "isPreviewAvailable", "isDownloadAvailable");

    /// <summary>Copies the named fields as sent (null when not sent).</summary>
    public static void Copy(JsonNode from, JsonObject to, params string[] names)
    {
        foreach (var name in names)
        {
            to[name] = from?[name]?.DeepClone();
        }
    }

    public static JsonObject Pick(JsonObject source, params string[] names)
    {
        var copy = New();
        foreach (var name in names)
        {
            if (source[name] is { } value)
            {
                copy[name] = value.DeepClone();
            }
        }
        return copy;
    }

    /// <summary>
    /// Filters by the parameters' full text (every word somewhere in the item's text) and global
    /// search id, sorts by their sort conditions and cuts their page: CurrentPage is 0-based and
    /// Offset is the page size (0 = everything).
    /// </summary>
    public object Page(IEnumerable<JsonObject> items, JsonNode p, Func<JsonObject, JsonNode> project = null)
    {
        var list = Search(items, p);
        return Cut(list.Select(x => project == null ? x : project(x)).ToList(), p);
    }

    public static object Cut<T>(List<T> list, JsonNode p)
    {
        int page = (int)(p.L("currentPage") ?? 0), size = (int)(p.L("offset") ?? 0);
        return new { items = size > 0 ? list.Skip(page * size).Take(size).ToList() : list, totalCount = list.Count };
    }

    public List<JsonObject> Search(IEnumerable<JsonObject> items, JsonNode p)
    {
        var words = (p.S("fullTextFilter") ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var found = items.Where(x => words.All(w => Text(x).Contains(w, StringComparison.OrdinalIgnoreCase)));
        if (p.S("advancedFilterConditions.GlobalSearchGuid") is { } guid)
        {
            var ids = Searches.GetValueOrDefault(guid) ?? new HashSet<long>();
            found = found.Where(x => ids.Contains(x.L("id") ?? 0));
        }
        var sorted = found.ToList();
        foreach (var sort in ((p?["sortConditions"] as JsonArray)?.OfType<JsonObject>() ?? []).Reverse())
        {
            var name = sort.S("propertyName");
            int sign = sort["order"].Is("DESC", 1) ? -1 : 1;
            sorted = sorted.Select((x, i) => (x, i)).OrderBy(t => t, Comparer<(JsonObject x, int i)>.Create((a, b) =>
            {
                var c = Compare(a.x.V(name), b.x.V(name)) * sign;
                return c != 0 ? c : a.i.CompareTo(b.i);
            })).Select(t => t.x).ToList();
        }
        return sorted;
    }

    /// <summary>All the text of an item, nested objects included.</summary>
    public static string Text(JsonNode node) => node switch
    {
        JsonObject o => string.Join(" ", o.Select(kv => Text(kv.Value))),
        JsonArray a => string.Join(" ", a.Select(Text)),
        JsonValue v when v.GetValueKind() == JsonValueKind.String => v.GetValue<string>(),
        _ => ""
    };

    public static int Compare(JsonNode a, JsonNode b)
    {
        if (a == null || b == null)
        {
            return (a == null ? 0 : 1) - (b == null ? 0 : 1);
        }
        if (a.GetValueKind() == JsonValueKind.Number && b.GetValueKind() == JsonValueKind.Number)
        {
            return a.D().Value.CompareTo(b.D().Value);
        }
        if (a.T() is { } x && b.T() is { } y)
        {
            return x.CompareTo(y);
        }
        return string.Compare(a.ToString(), b.ToString(), StringComparison.OrdinalIgnoreCase);
    }
}

/// <summary>Reading values out of JSON the app or the data file wrote, tolerant of nulls and of numbers written as text.</summary>
public static class JsonRead
{
    /// <summary>The value at a dotted path ("case.id"); names match in any case.</summary>
    public static JsonNode V(this JsonNode node, string path = null)
    {
        if (path == null)
        {
            return node;
        }
        foreach (var name in path.Split('.'))
        {
            node = node is JsonObject o ? o[name] : null;
        }
        return node;
    }

    public static string S(this JsonNode node, string path = null) => node.V(path) switch
    {
        null => null,
        JsonValue v when v.GetValueKind() == JsonValueKind.String => v.GetValue<string>(),
        var other => other.ToJsonString()
    };

    public static double? D(this JsonNode node, string path = null) => node.V(path) is JsonValue v && v.GetValueKind() is JsonValueKind.Number or JsonValueKind.String
        && double.TryParse(v.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : null;

    public static long? L(this JsonNode node, string path = null) => node.D(path) is { } d ? (long)d : null;

    public static bool B(this JsonNode node, string path = null) => node.V(path) is JsonValue v
        && (v.GetValueKind() == JsonValueKind.True || string.Equals(v.ToString(), "true", StringComparison.OrdinalIgnoreCase));

    /// <summary>A date as its clock time, whatever offset it was written with.</summary>
    public static DateTime? T(this JsonNode node, string path = null) => node.V(path) is JsonValue v && v.GetValueKind() == JsonValueKind.String
        && Regex.IsMatch(v.GetValue<string>(), "^\\d{4}-\\d\\d-\\d\\d")
        && DateTimeOffset.TryParse(v.GetValue<string>(), CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out var t) ? t.DateTime : null;

    /// <summary>An enum the app wrote as its name, or a number the data file holds.</summary>
    public static bool Is(this JsonNode node, string name, long number) => node is JsonValue v
        && (v.GetValueKind() == JsonValueKind.Number ? v.D() == number : string.Equals(v.ToString(), name, StringComparison.OrdinalIgnoreCase));
}

/// <summary>A failed answer: its status, and the envelope's error message and code.</summary>
public sealed class ApiError(int status, string message, int code = 0) : Exception(message)
{
    public int Status => status;
    public int Code => code;

    public static ApiError NotFound(string what) => new(404, $"Not found: {what}");
    public static ApiError Forbidden => new(403, "Forbidden");
    public static ApiError Invalid(string message, int code = 0) => new(422, message, code);
}
