// Stand-in for the live events server: the server's time and the live and special live schedules, from plain in-memory state.
using System;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;

namespace GameServer
{
    public static partial class Server
    {
        // The server's clock; the schedules are laid out around the minute the server started.
        public static Func<DateTime> LiveNow = () => DateTime.Now;
        static DateTime liveAnchor;
        static readonly object liveLock = new object();
        static object liveSchedule, specialSchedule;

        const string LiveDateFormat = "dd-MM-yyyy h:mm:ss tt";

        static string liveDate(DateTime t) { return t.ToString(LiveDateFormat, CultureInfo.InvariantCulture); }

        static Dictionary<string, object> liveMatch(int number, string name, string venue, string team1, string team2, string mode, double startHours, double endHours)
        {
            return new Dictionary<string, object>
            {
                ["Number"] = number, ["Name"] = name, ["Venue"] = venue, ["Team1"] = team1, ["Team2"] = team2,
                ["Date"] = liveDate(liveAnchor.AddHours(startHours)),
                ["StartDate"] = liveDate(liveAnchor.AddHours(startHours)),
                ["EndDate"] = liveDate(liveAnchor.AddHours(endHours)),
                ["GameMode"] = mode,
            };
        }

        static Dictionary<string, object> liveSeries(int number, string n1, string n2, string n3, string matchesField, List<Dictionary<string, object>> matches, double startHours, double endHours)
        {
            return new Dictionary<string, object>
            {
                ["Number"] = number, ["Name1"] = n1, ["Name2"] = n2, ["Name3"] = n3,
                ["StartDate"] = liveDate(liveAnchor.AddHours(startHours)),
                ["EndDate"] = liveDate(liveAnchor.AddHours(endHours)),
                [matchesField] = matches,
            };
        }

        // One series with a match already over, one being played now and one still to come; the special schedule the same way.
        static void buildLiveSchedules()
        {
            lock (liveLock)
            {
                if (liveSchedule != null) return;
                DateTime now = LiveNow();
                liveAnchor = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0);
                liveSchedule = new List<Dictionary<string, object>>
                {
                    liveSeries(1, "IND", "TOUR OF", "AUS", "Match", new List<Dictionary<string, object>>
                    {
                        liveMatch(1, "1st T20", "Sydney", "IND", "AUS", "T20", -26, -22),
                        liveMatch(2, "2nd T20", "Melbourne", "IND", "AUS", "T20", -1, 3),
                        liveMatch(3, "3rd ODI", "Perth", "AUS", "IND", "ODI", 20, 28),
                    }, -26, 28),
                    liveSeries(2, "ENG", "V", "PAK", "Match", new List<Dictionary<string, object>>
                    {
                        liveMatch(1, "1st Test", "Lord's", "ENG", "PAK", "TEST", 46, 150),
                    }, 46, 150),
                };
                specialSchedule = new List<Dictionary<string, object>>
                {
                    liveSeries(1, "ASIA", "SPECIAL", "CUP", "liveMatch", new List<Dictionary<string, object>>
                    {
                        liveMatch(1, "Opening Match", "Dubai", "PAK", "SLK", "T20", -30, -26),
                        liveMatch(2, "Final", "Dubai", "IND", "PAK", "T20", -2, 2),
                    }, -30, 2),
                };
            }
        }

        static IResult liveJson(object reply)
        {
            return Results.Text(JsonConvert.SerializeObject(reply), "application/json");
        }

        static partial void MapLive(WebApplication app)
        {
            app.MapPost("/1.0/Gettime", () => liveJson(new Dictionary<string, string> { ["serverTime"] = liveDate(LiveNow()) }));
            app.MapPost("/1.3/Getlivematchdata", () =>
            {
                buildLiveSchedules();
                return liveJson(new Dictionary<string, object>
                {
                    ["serverTime"] = liveDate(LiveNow()),
                    ["isLiveEventFeatureActive"] = "true",
                    ["liveMatchesData"] = liveSchedule,
                });
            });
            app.MapPost("/1.0/Specialliveevent", () =>
            {
                buildLiveSchedules();
                return liveJson(new Dictionary<string, object>
                {
                    ["serverTime"] = liveDate(LiveNow()),
                    ["isSpecialLiveEventFeatureActive"] = "true",
                    ["specialLiveMatchesData"] = specialSchedule,
                });
            });
        }
    }
}
