// Stand-in for the practice's back end and its OpenID sign-in server, which the app (ApiClient in
// 006, IdentityService, LoginViewModel and TranslationService in 002) talks to and which can't be
// had here. It answers every call from an in-memory store loaded from a JSON data file:
//   dotnet run --project stubs/server -- --urls http://127.0.0.1:5080 --data stubs/server/data.json
// Sign-in lives at the root (/.well-known/openid-configuration, /connect/*), the back end under
// /api/ (the ServiceUri that api/EnvConfiguration hands out).
using TelroVo.Server;

var app = StandIn.Build(args);
await app.StartAsync();
Console.WriteLine($"Server stand-in listening on {string.Join(", ", app.Urls)}");
await app.WaitForShutdownAsync();

namespace TelroVo.Server
{
    public static class StandIn
    {
        /// <summary>
        /// The server for the data file given with --data (default: data.json beside the program),
        /// on the addresses given with --urls.
        /// </summary>
        public static WebApplication Build(string[] args)
        {
            // The practice's server keeps the practice's zone, as its phones do: its stamps and the data file's "today" are Rome's.
            Environment.SetEnvironmentVariable("TZ", "Europe/Rome");
            TimeZoneInfo.ClearCachedData();
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            var store = new Store(builder.Configuration["data"] ?? Path.Combine(AppContext.BaseDirectory, "data.json"));
            var signIn = new SignIn(store);
            builder.Services.AddSingleton(store);

            var app = builder.Build();
            // Every call under /api needs a Bearer token from the sign-in part.
            app.Use(async (http, next) =>
            {
                if (http.Request.Path.StartsWithSegments("/api"))
                {
                    if (await signIn.ValidateAsync(http.Request) is not { } user)
                    {
                        http.Response.StatusCode = 401;
                        http.Response.ContentType = "application/json";
                        await http.Response.WriteAsync(Routes.Failure(401, "Unauthorized"));
                        return;
                    }
                    http.User = user;
                }
                await next();
            });

            var api = app.MapGroup("/api");
            signIn.Map(app, api);
            CaseModule.Map(api, store);
            DocumentModule.Map(api, store);
            CalendarModule.Map(api, store);
            TimesheetModule.Map(api, store);
            NotificationModule.Map(api, store);
            return app;
        }
    }
}
