// Stand-in for the game's HTTP servers: an ASP.NET Core minimal app on GAME_SERVER_URL (default http://127.0.0.1:5080)
// that answers each path the game calls from plain in-memory state built from the requests.
using System;
using System.IO;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static partial class Server
    {
        public static void Main(string[] args)
        {
            string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://127.0.0.1:5080";
            Build(url).Run();
        }

        // Builds the app on the given loopback address (tests start it in-process on a free port).
        public static WebApplication Build(string url)
        {
            var builder = WebApplication.CreateBuilder();
            builder.WebHost.UseUrls(url);
            builder.Logging.ClearProviders();
            var app = builder.Build();
            MapPvP(app);
            MapCashLeague(app);
            MapLive(app);
            MapContent(app);
            MapCampaigns(app);
            return app;
        }

        public static async Task<WebApplication> StartAsync(string url)
        {
            var app = Build(url);
            await app.StartAsync();
            return app;
        }

        // ---- what the PvP and cash league parts share: a refusal, the request's body, the reply ----
        // A refusal a handler throws: its code and message are answered in the part's envelope.
        public class Failure : Exception { public int code; public Failure(int code, string msg) : base(msg) { this.code = code; } }

        static async Task<string> ReadBody(HttpContext ctx)
        {
            using (var reader = new StreamReader(ctx.Request.Body)) return await reader.ReadToEndAsync();
        }

        // The reply goes out as JSON under the part's envelope name ("PvPResult", "Result").
        static Task WriteReply(HttpContext ctx, string envelopeName, JObject reply)
        {
            ctx.Response.ContentType = "application/json";
            return ctx.Response.WriteAsync(new JObject { [envelopeName] = reply }.ToString(Formatting.None));
        }

        // Each part of the server lives in its own file.
        static partial void MapPvP(WebApplication app);
        static partial void MapCashLeague(WebApplication app);
        static partial void MapLive(WebApplication app);
        static partial void MapContent(WebApplication app);
        static partial void MapCampaigns(WebApplication app);
    }
}
