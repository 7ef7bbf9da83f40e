// Stand-in plumbing: one way to map an app endpoint. The handler gets the request (query, JSON
// body or multipart form) and returns the result; the answer is the app's envelope
// {success, error{code, message}, unauthorizedRequest, result}, or a file's bytes.
using System.Text.Json;
using System.Text.Json.Nodes;

namespace TelroVo.Server;

public sealed class Call(HttpContext http, Store store, JsonNode body, IFormCollection form)
{
    public HttpContext Http => http;
    public Store Store => store;
    public JsonNode Body => body;
    public IFormCollection Form => form;

    public string Q(string name) => http.Request.Query[name].FirstOrDefault() is { Length: > 0 } value ? value : null;
    public long? QL(string name) => long.TryParse(Q(name), out var value) ? value : null;
    public bool QB(string name) => bool.TryParse(Q(name), out var value) && value;

    /// <summary>The sign-in session the caller's token belongs to.</summary>
    public long SessionId => long.Parse(http.User.FindFirst("sid")?.Value ?? "0");

    /// <summary>Refuses (403 "Forbidden") a caller whose claims lack the one given.</summary>
    public void Need(string claim)
    {
        if (!store.HasClaim(claim))
        {
            throw ApiError.Forbidden;
        }
    }
}

/// <summary>A file answered as it is, not in the envelope.</summary>
public sealed record Blob(byte[] Bytes, string ContentType, string Name);

public static class Routes
{
    public static void Map(this IEndpointRouteBuilder routes, Store store, string verb, string path, Func<Call, object> handler)
        => routes.MapMethods(path, [verb], async (HttpContext http) =>
        {
            int status = 200;
            string json;
            try
            {
                JsonNode body;
                IFormCollection form = null;
                if (http.Request.HasFormContentType)
                {
                    form = await http.Request.ReadFormAsync();
                    body = Store.Parse(form["input"]);
                }
                else
                {
                    using var reader = new StreamReader(http.Request.Body);
                    body = Store.Parse(await reader.ReadToEndAsync());
                }

                object result;
                lock (store.Gate)
                {
                    result = handler(new Call(http, store, body, form));
                    json = result is Blob ? null : JsonSerializer.Serialize(new { success = true, result }, Store.Json);
                }
                if (result is Blob blob)
                {
                    http.Response.ContentType = blob.ContentType;
                    http.Response.Headers.ContentDisposition = $"inline; filename=\"{blob.Name}\"";
                    await http.Response.Body.WriteAsync(blob.Bytes);
                    return;
                }
            }
            catch (ApiError error)
            {
                (status, json) = (error.Status, Failure(error.Status, error.Message, error.Code));
            }
            catch (JsonException error)
            {
                (status, json) = (400, Failure(400, "Bad request: " + error.Message));
            }
            http.Response.StatusCode = status;
            http.Response.ContentType = "application/json";
            await http.Response.WriteAsync(json);
        });

    public static string Failure(int status, string message, int code = 0) => JsonSerializer.Serialize(new
    {
        success = false,
        unauthorizedRequest = status == 401,
        error = new { code = code == 0 ? status : code, message }
    }, Store.Json);
}
