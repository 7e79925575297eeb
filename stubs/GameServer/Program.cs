// Stand-in for the game's HTTP servers: an ASP.NET Core minimal app on GAME_SERVER_URL (default http://127.0.0.1:5080)
// that answers each path the game calls from plain in-memory state built from the requests.
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Logging;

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
            return app;
        }

        public static async Task<WebApplication> StartAsync(string url)
        {
            var app = Build(url);
            await app.StartAsync();
            return app;
        }

        // Each part of the server lives in its own file.
        static partial void MapPvP(WebApplication app);
        static partial void MapCashLeague(WebApplication app);
        static partial void MapLive(WebApplication app);
        static partial void MapContent(WebApplication app);
    }
}
