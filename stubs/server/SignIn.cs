// Stand-in for the OpenID sign-in server and the session calls of the back end: discovery and
// keys, authorize (signs in the data file's user at once, or sends it to the other provider), token (authorization code with PKCE,
// refresh token), userinfo, end-session, api/EnvConfiguration, UserInfo/*, WKServiceCore/Logout
// and WKServiceCore/LocalizationResources. Tokens are JWTs signed with a key made at start.
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using Microsoft.IdentityModel.JsonWebTokens;
using Microsoft.IdentityModel.Tokens;

namespace TelroVo.Server;

public sealed class SignIn(Store store)
{
    const string ApiAudience = "kleos.api";

    sealed record Grant(long Session, string ClientId, string RedirectUri, string Challenge, string Method, string Nonce, string Scope, DateTime Expires);

    readonly RsaSecurityKey key = new(RSA.Create(2048)) { KeyId = "stand-in" };
    readonly JsonWebTokenHandler tokens = new();
    readonly Dictionary<string, Grant> codes = new();
    readonly Dictionary<string, Grant> refreshTokens = new();
    readonly HashSet<long> sessions = new();
    long lastSession;

    static string Base(HttpRequest request) => $"{request.Scheme}://{request.Host}{request.PathBase}/";

    static string Secret() => Base64UrlEncoder.Encode(RandomNumberGenerator.GetBytes(32));

    JsonObject Settings => store.Section("signIn");

    public void Map(WebApplication app, RouteGroupBuilder api)
    {
        app.MapGet("/.well-known/openid-configuration", (HttpRequest request) =>
        {
            var root = Base(request);
            return Results.Json(new Dictionary<string, object>
            {
                ["issuer"] = root.TrimEnd('/'),
                ["authorization_endpoint"] = root + "connect/authorize",
                ["token_endpoint"] = root + "connect/token",
                ["userinfo_endpoint"] = root + "connect/userinfo",
                ["end_session_endpoint"] = root + "connect/endsession",
                ["jwks_uri"] = root + ".well-known/openid-configuration/jwks",
                ["response_types_supported"] = new[] { "code" },
                ["grant_types_supported"] = new[] { "authorization_code", "refresh_token" },
                ["code_challenge_methods_supported"] = new[] { "S256", "plain" },
                ["subject_types_supported"] = new[] { "public" },
                ["id_token_signing_alg_values_supported"] = new[] { "RS256" },
                ["scopes_supported"] = new[] { "openid", "profile", "offline_access", ApiAudience }
            });
        });

        app.MapGet("/.well-known/openid-configuration/jwks", () =>
        {
            var rsa = key.Rsa.ExportParameters(false);
            return Results.Json(new
            {
                keys = new[] { new { kty = "RSA", use = "sig", alg = "RS256", kid = key.KeyId, n = Base64UrlEncoder.Encode(rsa.Modulus), e = Base64UrlEncoder.Encode(rsa.Exponent) } }
            });
        });

        app.MapGet("/connect/authorize", (HttpRequest request) =>
        {
            var q = request.Query;
            string redirectUri = q["redirect_uri"], challenge = q["code_challenge"];
            if (string.IsNullOrEmpty(redirectUri))
            {
                return Results.BadRequest("redirect_uri is missing");
            }
            var separator = redirectUri.Contains('?') ? '&' : '?';
            // The data file's user signs in with the other provider: the sign-in page's switch link, followed at once.
            if (Settings.B("alternateProvider"))
            {
                return Results.Redirect($"{redirectUri}{separator}azure=True");
            }
            // A response_type other than "code" is answered here with error=invalid_request, and a
            // missing client_id is also sent back to redirect_uri. The OAuth 2.0 authorization
            // code flow (RFC 6749) differs on both: it has the error unsupported_response_type for
            // an unsupported response type. It also says that when the client identifier is
            // missing, the server must not redirect and should show the error to the user instead.
            if (q["response_type"] != "code" || string.IsNullOrEmpty(challenge) || string.IsNullOrEmpty(q["client_id"]))
            {
                return Results.Redirect($"{redirectUri}{separator}error=invalid_request&state={Uri.EscapeDataString(q["state"].ToString())}");
            }

            string code = Secret();
            lock (store.Gate)
            {
                sessions.Add(++lastSession);
                // Any code_challenge_method is accepted and stored as sent. Verifies then checks
                // every method other than "S256" as plain, so an unknown method value behaves like
                // "plain". PKCE (RFC 7636) instead has the authorization endpoint answer
                // invalid_request when the requested transformation is not supported.
                codes[code] = new Grant(lastSession, q["client_id"], redirectUri, challenge, q["code_challenge_method"].FirstOrDefault() ?? "plain",
                    q["nonce"], q["scope"], DateTime.UtcNow.AddMinutes(5));
            }
            return Results.Redirect($"{redirectUri}{separator}code={code}&state={Uri.EscapeDataString(q["state"].ToString())}&scope={Uri.EscapeDataString(q["scope"].ToString())}");
        });

        app.MapPost("/connect/token", async (HttpRequest request) =>
        {
            var form = await request.ReadFormAsync();
            lock (store.Gate)
            {
                Grant grant;
                switch (form["grant_type"].ToString())
                {
                    case "authorization_code":
                        if (!codes.Remove(form["code"].ToString(), out grant) || grant.Expires < DateTime.UtcNow
                            || grant.ClientId != form["client_id"] || grant.RedirectUri != form["redirect_uri"] || !Verifies(grant, form["code_verifier"]))
                        {
                            return Results.Json(new { error = "invalid_grant" }, statusCode: 400);
                        }
                        break;
                    case "refresh_token":
                        if (!refreshTokens.Remove(form["refresh_token"].ToString(), out grant) || !sessions.Contains(grant.Session))
                        {
                            return Results.Json(new { error = "invalid_grant" }, statusCode: 400);
                        }
                        break;
                    default:
                        return Results.Json(new { error = "unsupported_grant_type" }, statusCode: 400);
                }
                return Results.Json(Issue(request, grant));
            }
        });

        app.MapMethods("/connect/userinfo", ["GET", "POST"], async (HttpContext http) =>
        {
            if (await ValidateAsync(http.Request) is null)
            {
                return Results.Unauthorized();
            }
            lock (store.Gate)
            {
                var user = store.User;
                return Results.Json(new
                {
                    sub = user.S("userId"),
                    name = user.S("userName"),
                    given_name = user.S("identityFirstName"),
                    family_name = user.S("identityLastName"),
                    email = user.S("emailAccount")
                });
            }
        });

        // The app's logout page waits for a page whose address holds "account/logout".
        app.MapGet("/connect/endsession", (HttpRequest request) =>
            Results.Redirect($"{Base(request)}account/logout{request.QueryString}"));

        app.MapGet("/account/logout", (HttpRequest request) =>
        {
            string back = request.Query["post_logout_redirect_uri"];
            var link = string.IsNullOrEmpty(back) ? "" : $"<a href=\"{back}?state={Uri.EscapeDataString(request.Query["state"].ToString())}\">Back to the app</a>";
            return Results.Content($"<html><body><h1>Signed out</h1>{link}</body></html>", "text/html");
        });

        // Hands the app the address of its back end: this server's own api/ folder.
        api.MapGet("EnvConfiguration", (HttpContext http) =>
        {
            lock (store.Gate)
            {
                if (http.Request.Query["envID"] != http.User.FindFirst("envID")?.Value)
                {
                    return Results.Content(Routes.Failure(404, "Unknown environment"), "application/json", statusCode: 404);
                }
                var values = store.Section("environment").ToDictionary(kv => kv.Key, kv => kv.Value?.ToString());
                values["ServiceUri"] = Base(http.Request) + "api/";
                return Results.Json(values);
            }
        });

        api.Map(store, "GET", "UserInfo/GetSession", call =>
        {
            var user = (JsonObject)store.User.DeepClone();
            user["sessionId"] = call.SessionId;
            return user;
        });

        api.Map(store, "POST", "WKServiceCore/Logout", call =>
        {
            var session = call.QL("sessionId") ?? call.SessionId;
            if (session != call.SessionId)
            {
                throw ApiError.Forbidden;
            }
            sessions.Remove(session);
            foreach (var token in refreshTokens.Where(kv => kv.Value.Session == session).Select(kv => kv.Key).ToList())
            {
                refreshTokens.Remove(token);
            }
            return null;
        });

        api.Map(store, "GET", "UserInfo/GetPendoAdditionalData", call =>
        {
            var user = store.User;
            return new
            {
                visitorId = user.S("userId"),
                accountId = user.S("tenantId"),
                kleosUserCulture = user.S("uiCulture"),
                kleosCountryCode = user.S("countryCode"),
                kleosDomain = user.S("domain"),
                kleosInstanceId = Settings.S("envId"),
                kleosUserProfile = user.S("groupCode")
            };
        });

        // Translations of the user's culture; none are sent when the app's fingerprint is current.
        api.Map(store, "GET", "WKServiceCore/LocalizationResources", call =>
        {
            var resources = store.Section("translations")[call.Q("culture") ?? ""]?.ToJsonString() ?? "{}";
            var fingerprint = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(resources)))[..16];
            return new { fingerprint, resources = call.Q("fingerprint") == fingerprint ? null : resources };
        });
    }

    static bool Verifies(Grant grant, string verifier) => !string.IsNullOrEmpty(verifier) && grant.Challenge == (grant.Method == "S256"
        ? Base64UrlEncoder.Encode(SHA256.HashData(Encoding.ASCII.GetBytes(verifier)))
        : verifier);

    object Issue(HttpRequest request, Grant grant)
    {
        var user = store.User;
        var refresh = Secret();
        refreshTokens[refresh] = grant;
        var minutes = Settings.L("accessTokenMinutes") ?? 60;
        var result = new Dictionary<string, object>
        {
            ["access_token"] = Jwt(request, ApiAudience, minutes, new()
            {
                ["sub"] = user.S("userId"),
                ["sid"] = grant.Session.ToString(),
                ["envID"] = Settings.S("envId"),
                ["client_id"] = grant.ClientId,
                ["scope"] = grant.Scope ?? "",
                ["name"] = user.S("userName")
            }),
            ["token_type"] = "Bearer",
            ["expires_in"] = minutes * 60,
            ["refresh_token"] = refresh,
            ["scope"] = grant.Scope ?? ""
        };
        if (grant.Scope?.Split(' ').Contains("openid") == true)
        {
            var claims = new Dictionary<string, object> { ["sub"] = user.S("userId"), ["sid"] = grant.Session.ToString() };
            if (!string.IsNullOrEmpty(grant.Nonce))
            {
                claims["nonce"] = grant.Nonce;
            }
            result["id_token"] = Jwt(request, grant.ClientId, minutes, claims);
        }
        return result;
    }

    string Jwt(HttpRequest request, string audience, long minutes, Dictionary<string, object> claims) => tokens.CreateToken(new SecurityTokenDescriptor
    {
        Issuer = Base(request).TrimEnd('/'),
        Audience = audience,
        Claims = claims,
        Expires = DateTime.UtcNow.AddMinutes(minutes),
        SigningCredentials = new SigningCredentials(key, SecurityAlgorithms.RsaSha256)
    });

    /// <summary>The caller's identity when its Bearer token is ours, unexpired and of a session not ended; else null.</summary>
    public async Task<ClaimsPrincipal> ValidateAsync(HttpRequest request)
    {
        var header = request.Headers.Authorization.ToString();
        if (!header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
        {
            return null;
        }
        var result = await tokens.ValidateTokenAsync(header[7..].Trim(), new TokenValidationParameters
        {
            ValidateIssuer = false,
            ValidAudience = ApiAudience,
            IssuerSigningKey = key,
            ClockSkew = TimeSpan.FromSeconds(30)
        });
        if (!result.IsValid || !long.TryParse(result.ClaimsIdentity.FindFirst("sid")?.Value, out var session))
        {
            return null;
        }
        lock (store.Gate)
        {
            return sessions.Contains(session) ? new ClaimsPrincipal(result.ClaimsIdentity) : null;
        }
    }
}
