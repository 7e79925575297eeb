// Stand-in for the publisher's campaign service that its SDK calls (the SDK stand-in, stubs/BeltarixUnityWrapper, hands on here):
// the SDK's init with the app and game configuration, a game's active and upcoming reward campaigns, a campaign's rewards, score
// posts, winner checks and winners' details. The campaigns are the server's content, laid out around the minute the server
// started, as the live schedule is; scores and details are plain in-memory state built from the requests.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static partial class Server
    {
        class Campaign
        {
            public int id, gameId, winners;
            public string name, code, frequency;
            public DateTime from, to;
            public JObject gift;
            // Each user's best score, and the details each winner gave.
            public readonly Dictionary<string, long> best = new Dictionary<string, long>();
            public readonly Dictionary<string, JObject> details = new Dictionary<string, JObject>();
        }

        static readonly object campaignLock = new object();
        static List<Campaign> campaigns;

        static DateTime campaignNow() { return LiveNow().ToUniversalTime(); }

        static Campaign campaign(int id, string name, string frequency, double startHours, double endHours, string yourTeam, string opponent, int overs, string difficulty, params int[] prizes)
        {
            DateTime anchor = campaignNow();
            anchor = new DateTime(anchor.Year, anchor.Month, anchor.Day, anchor.Hour, anchor.Minute, 0, DateTimeKind.Utc);
            string prizeText = string.Join("\n", prizes.Select((p, i) => "RANK " + (i + 1) + ": " + p + " coins"));
            return new Campaign
            {
                id = id, gameId = 15, name = name, code = name.Replace(" ", "") + id, frequency = frequency, winners = prizes.Length,
                from = anchor.AddHours(startHours), to = anchor.AddHours(endHours),
                gift = new JObject
                {
                    ["yourTeamPTM"] = yourTeam, ["oppoTeamPTM"] = new JArray(opponent), ["prizedetailsPTM"] = prizeText, ["oversPTM"] = overs,
                    ["difficultyPTM"] = difficulty, ["rulesPTM"] = "{0} Vs {1}\n" + overs + " Overs Batting Only\nBest Score is counted",
                    ["totalReward"] = prizes.Sum(), ["messageConfig"] = new JArray("Score {0} more to reach the prizes"), ["rewards"] = new JArray(prizes),
                },
            };
        }

        // One campaign over, one on now and two to come.
        static List<Campaign> allCampaigns()
        {
            lock (campaignLock)
            {
                return campaigns ?? (campaigns = new List<Campaign>
                {
                    campaign(200, "Opening Challenge", "Daily", -25, -1, "IND", "AUS", 2, "MEDIUM", 3000, 2000, 1000),
                    campaign(201, "Daily Challenge", "Daily", -1, 23, "IND", "PAK", 2, "HARD", 3000, 2000, 1000),
                    campaign(202, "Weekend Cup", "Weekly", 2, 50, "ENG", "AUS", 3, "MEDIUM", 5000, 3000, 1000, 500),
                    campaign(203, "Super Over Cup", "Daily", 26, 50, "IND", "ENG", 1, "HARD", 2000, 1000),
                });
            }
        }

        static string campaignDate(DateTime t) { return t.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture); }

        static JObject campaignData(Campaign c, DateTime now)
        {
            bool active = c.from <= now && now < c.to;
            return new JObject
            {
                ["campaignid"] = c.id, ["campaignname"] = c.name, ["campaigncode"] = c.code, ["description"] = c.name, ["campaigntype"] = "Reward Merchandise",
                ["frequency"] = c.frequency, ["gameid"] = c.gameId, ["image"] = "/campaigns/" + c.id + "/image.jpg", ["giftimage"] = "/campaigns/" + c.id + "/gift.png",
                ["giftdetails"] = c.gift.ToString(Formatting.None), ["gameversion"] = "", ["pushmsgtitle"] = "Congratulations", ["pushmessage"] = "You are a winner!",
                ["noofticket"] = 0, ["peruserticket"] = 0, ["noofwinners"] = c.winners, ["timer"] = 0, ["formurl"] = "/campaigns/" + c.id + "/winner-form",
                ["validfrom"] = campaignDate(c.from), ["validto"] = campaignDate(c.to), ["status"] = active ? "Active" : now < c.from ? "Upcoming" : "Expired",
                ["tandc"] = "/campaigns/terms", ["gamename"] = c.name, ["leaderboardtype"] = "postgre", ["leaderboard_id"] = "LB" + c.id,
                ["remainingPeriod"] = (int)((active ? c.to : c.from) - now).TotalSeconds,
            };
        }

        static IResult campaignReply(bool success, string message, JToken data)
        {
            var reply = new JObject { ["Status"] = success ? 200 : 404, ["Success"] = success, ["Message"] = message, ["Data"] = data ?? new JArray() };
            return Results.Text(reply.ToString(Formatting.None), "application/json");
        }

        static IResult campaignList(HttpRequest req, Func<Campaign, DateTime, bool> which, string none)
        {
            DateTime now = campaignNow();
            int.TryParse(req.Query["game_id"], out int gameId);
            var found = allCampaigns().Where(c => c.gameId == gameId && which(c, now)).Select(c => campaignData(c, now)).ToList();
            return found.Count > 0 ? campaignReply(true, "", new JArray(found)) : campaignReply(false, none, null);
        }

        // A user wins a campaign that is over when their best score ranks within its number of winners.
        static int rankOf(Campaign c, string userId)
        {
            lock (campaignLock)
            {
                if (!c.best.TryGetValue(userId ?? "", out long mine)) return 0;
                return 1 + c.best.Values.Count(s => s > mine);
            }
        }

        static bool isWinner(Campaign c, string userId)
        {
            int rank = rankOf(c, userId);
            return c.to <= campaignNow() && rank > 0 && rank <= c.winners;
        }

        static Campaign campaignById(string id) { return allCampaigns().FirstOrDefault(c => c.id.ToString() == id); }

        static IResult winnerReply(bool winner) { return Results.Text(new JObject { ["winner"] = winner }.ToString(Formatting.None), "application/json"); }

        static partial void MapCampaigns(WebApplication app)
        {
            app.MapPost("/nsdk/init", () => Results.Text(new JObject
            {
                ["success"] = true, ["message"] = "initialised",
                ["app_config"] = new JObject { ["energy_from_video"] = 1 },
                ["game_config"] = new JObject { ["ad_after_over"] = 2, ["ad_after_wicket"] = 1 },
            }.ToString(Formatting.None), "application/json"));
            app.MapGet("/nsdk/campaigns", (HttpRequest req) => campaignList(req, (c, now) => c.from <= now && now < c.to, "No campaigns"));
            app.MapGet("/nsdk/campaigns/upcoming", (HttpRequest req) => campaignList(req, (c, now) => now < c.from, "No upcoming campaigns. Try again later"));
            app.MapGet("/nsdk/campaigns/{id}/rewards", (string id) =>
            {
                Campaign c = campaignById(id);
                if (c == null) return campaignReply(false, "No such campaign", null);
                return campaignReply(true, "", new JObject { ["campaignid"] = c.id, ["prizedetails"] = c.gift["prizedetailsPTM"], ["rewards"] = c.gift["rewards"] });
            });
            // A score counts for the game's campaign that is on now, under the name the game posts it with.
            app.MapPost("/nsdk/scores", async (HttpContext ctx) =>
            {
                JObject body = JObject.Parse(await ReadBody(ctx));
                DateTime now = campaignNow();
                Campaign c = allCampaigns().FirstOrDefault(x => x.name == (string)body["game_name"] && x.from <= now && now < x.to);
                if (c == null || !long.TryParse((string)body["score"], out long score)) return campaignReply(false, "No campaign on now for this game", null);
                string userId = (string)body["user_id"];
                lock (campaignLock) c.best[userId] = c.best.TryGetValue(userId, out long best) ? Math.Max(best, score) : score;
                return campaignReply(true, "Score posted", new JObject { ["rank"] = rankOf(c, userId) });
            });
            // The game's last campaign that is over decides the winner check.
            app.MapGet("/nsdk/winner", (HttpRequest req) =>
            {
                DateTime now = campaignNow();
                Campaign last = allCampaigns().Where(c => c.gameId.ToString() == req.Query["game_id"] && c.to <= now).OrderBy(c => c.to).LastOrDefault();
                return winnerReply(last != null && isWinner(last, req.Query["user_id"]));
            });
            app.MapGet("/nsdk/winner/levelbase", (HttpRequest req) =>
            {
                Campaign c = campaignById(req.Query["campaign_id"]);
                long.TryParse(req.Query["level"], out long level);
                lock (campaignLock) return winnerReply(c != null && c.best.TryGetValue(req.Query["user_id"].ToString(), out long best) && best >= level);
            });
            // Details are taken from a campaign's winners only; asked without a campaign, whether they are on file.
            app.MapPost("/nsdk/winner/details", async (HttpContext ctx) =>
            {
                JObject body = JObject.Parse(await ReadBody(ctx));
                Campaign c = campaignById((string)body["campaign_id"]);
                string userId = (string)body["user_id"];
                bool taken = c != null && isWinner(c, userId);
                if (taken) lock (campaignLock) c.details[userId] = body;
                return Results.Text(new JObject { ["submitted"] = taken }.ToString(Formatting.None), "application/json");
            });
            app.MapGet("/nsdk/winner/details", (HttpRequest req) =>
            {
                lock (campaignLock)
                    return Results.Text(new JObject { ["submitted"] = allCampaigns().Any(c => c.details.ContainsKey(req.Query["user_id"].ToString())) }.ToString(Formatting.None), "application/json");
            });
        }
    }
}
