// Stand-in for the game's server module on Nakama: the runtime RPCs the game calls, answered from the server's storage.
// They are the tournament and store configuration, joining a tournament, posting a match to its leaderboard, finishing it,
// and the wallet; the seed data (rooms, coin packs, bot users) is what a fresh server starts with.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Nakama
{
    public static class GameModule
    {
        public const string Bucket = "epiccricket";
        const string Configuration = "configuration";
        public const long StartingCoins = 10000;
        const StoragePermissionRead NoRead = StoragePermissionRead.NoRead, OwnerRead = StoragePermissionRead.OwnerRead, PublicRead = StoragePermissionRead.PublicRead;
        const StoragePermissionWrite NoWrite = StoragePermissionWrite.NoWrite;

        // The XI, batting order, bowling order and field plan of an account that has saved no team strategy, and of every bot.
        static readonly string[] DefaultTeam = { "ADevacich", "CKapugedera", "IKayes", "ARussell", "GHDockrell", "TJMurtagh", "MDowd", "WPSaha1", "CLynn", "TAhmed", "ENawaz" };
        static readonly string[] DefaultBowlingOrder = { "GHDockrell", "TJMurtagh", "MDowd", "TAhmed", "ENawaz" };
        static readonly int[] DefaultFieldArrangement = { 5, 6, 7, 8, 9 };
        static readonly string[] BotTeams = { "Royal Strikers", "Coastal Kings", "Desert Hawks", "Mountain Lions", "River Rangers", "City Titans",
            "Storm Riders", "Golden Eagles", "Iron Warriors", "Silver Sharks", "Thunder Bolts", "Night Owls" };

        static JObject Room(string name, int fee, int users, int overs, int overLimit, int durationSeconds, params int[] prizes)
        {
            return new JObject
            {
                ["name"] = name, ["entry_fee"] = fee, ["isenabled"] = true, ["mode"] = 0, ["difficulty"] = "MEDIUM", ["no_of_user"] = users,
                ["no_of_overs"] = overs, ["over_limit_per_bowler"] = overLimit, ["rematch_timeout"] = 10, ["total_pot"] = prizes.Sum(),
                ["tournament_duration"] = durationSeconds, ["waiting_duration"] = 40, ["winning_amount"] = new JArray(prizes)
            };
        }

        internal static void Seed(NakamaServer s)
        {
            var rooms = new JArray
            {
                Room("Classic Challenge", 1000, 4, 2, 1, 86400, 2000, 1200, 400, 0),
                Room("Elite Challenge", 5000, 4, 5, 1, 86400, 10000, 6000, 2000, 0),
                Room("Grand Challenge", 25000, 4, 10, 2, 172800, 50000, 30000, 10000, 0),
            };
            s.Write(Bucket, Configuration, "tournament_config", "", new JObject { ["tournament_config"] = rooms }.ToString(Formatting.None), NoRead, NoWrite);
            var products = new JArray
            {
                new JObject { ["name"] = "Pile of Coins", ["product_id"] = "com.nordaro.epiccricket.coin1", ["reward"] = 5000 },
                new JObject { ["name"] = "Bundle of Coins", ["product_id"] = "com.nordaro.epiccricket.coin2", ["reward"] = 15000 },
                new JObject { ["name"] = "Bag of Coins", ["product_id"] = "com.nordaro.epiccricket.coin3", ["reward"] = 40000 },
            };
            s.Write(Bucket, Configuration, "store_config", "", new JObject { ["product"] = products }.ToString(Formatting.None), NoRead, NoWrite);
            var bots = new JArray();
            for (int i = 0; i < BotTeams.Length; i++)
            {
                var bot = s.CreateUser(BotTeams[i]);
                bot.Devices.Add("bot-" + (i + 1));
                bot.Metadata = new JObject { ["is_bot"] = true, ["team_logo"] = "Logo" + (i + 1) }.ToString(Formatting.None);
                bots.Add(new JObject { ["user_id"] = bot.Id, ["login_id"] = "bot-" + (i + 1) });
            }
            s.Write(Bucket, Configuration, "bots_config", "", new JObject { ["bots"] = bots }.ToString(Formatting.None), PublicRead, NoWrite);
        }

        internal static void Install(NakamaServer s)
        {
            s.AfterRegister = userId => SetCoins(s, userId, StartingCoins);
            s.RegisterRpc("tournament_config", (userId, payload) =>
            {
                var config = JObject.Parse(s.Read(Bucket, Configuration, "tournament_config", ""));
                return new JObject { ["tournament_config"] = new JArray(config["tournament_config"].Where(c => (bool)c["isenabled"])) }.ToString(Formatting.None);
            });
            s.RegisterRpc("store_config", (userId, payload) => s.Read(Bucket, Configuration, "store_config", ""));
            s.RegisterRpc("join_tournament", (userId, payload) => Join(s, userId, JObject.Parse(payload)).ToString(Formatting.None));
            s.RegisterRpc("post_to_leaderboard", (userId, payload) => Post(s, userId, JObject.Parse(payload)).ToString(Formatting.None));
            s.RegisterRpc("finish_tournament", (userId, payload) => Finish(s, userId, (string)JObject.Parse(payload)["tournament_id"]).ToString(Formatting.None));
            s.RegisterRpc("add_purchase", (userId, payload) =>
            {
                string productId = (string)JObject.Parse(payload)["product_id"];
                var product = JObject.Parse(s.Read(Bucket, Configuration, "store_config", ""))["product"].FirstOrDefault(p => (string)p["product_id"] == productId);
                if (product == null) throw Error("Unknown product " + productId);
                if (!Prime31.GoogleIAB.TakePaidPurchase(productId)) throw Error("No paid purchase of " + productId);
                return Wallet(SetCoins(s, userId, Coins(s, userId) + (long)product["reward"]));
            });
            s.RegisterRpc("charge_amount", (userId, payload) =>
            {
                long amount = (long)JObject.Parse(payload)["amount"];
                if (amount <= 0) throw Error("The amount to charge must be positive");
                if (Coins(s, userId) < amount) throw Error("Insufficient coins");
                return Wallet(SetCoins(s, userId, Coins(s, userId) - amount));
            });
            s.RegisterRpc("adjust_wallet", (userId, payload) =>
            {
                long coins = Coins(s, userId) + (long)JObject.Parse(payload)["amount"];
                if (coins < 0) throw Error("Insufficient coins");
                return Wallet(SetCoins(s, userId, coins));
            });
        }

        static NakamaException Error(string message) { return new NakamaException(ErrorCode.RuntimeFunctionException, message); }

        // ---- wallet: {"coins": n}, kept by the server (the owner may read it, nobody may write it) ----
        public static long Coins(NakamaServer s, string userId)
        {
            string value = s.Read(Bucket, "wallets", "wallet", userId);
            return value == null ? 0 : (long)JObject.Parse(value)["coins"];
        }

        static long SetCoins(NakamaServer s, string userId, long coins)
        {
            s.Write(Bucket, "wallets", "wallet", userId, new JObject { ["coins"] = coins }.ToString(Formatting.None), OwnerRead, NoWrite);
            return coins;
        }

        static string Wallet(long coins) { return new JObject { ["coins"] = coins }.ToString(Formatting.None); }

        static bool IsBot(NakamaServer s, string userId)
        {
            var user = s.FindUser(userId);
            return user != null && (bool?)JObject.Parse(user.Metadata)["is_bot"] == true;
        }

        // ---- tournaments ----
        static JObject Tournament(NakamaServer s, string tournamentId)
        {
            string value = s.Read(Bucket, "tournaments", tournamentId, "");
            if (value == null) throw Error("Unknown tournament " + tournamentId);
            return JObject.Parse(value);
        }

        static void Save(NakamaServer s, JObject t)
        {
            s.Write(Bucket, "tournaments", (string)t["tournament_id"], "", t.ToString(Formatting.None), PublicRead, NoWrite);
        }

        static void CheckMember(JObject t, string userId)
        {
            if (!t["opponents"].Values<string>().Contains(userId)) throw Error("Not a member of tournament " + t["tournament_id"]);
        }

        static JObject Strategy(NakamaServer s, string userId)
        {
            var user = s.FindUser(userId);
            var meta = JObject.Parse(user.Metadata);
            string saved = s.Read(Bucket, "teams_strategy", "team_strategy", userId);
            var strategy = saved != null ? JObject.Parse(saved) : new JObject
            {
                ["bowling_order"] = new JArray(DefaultBowlingOrder), ["field_arrangement"] = new JArray(DefaultFieldArrangement), ["team"] = new JArray(DefaultTeam)
            };
            return new JObject
            {
                ["bowling_order"] = strategy["bowling_order"], ["field_arrangement"] = strategy["field_arrangement"], ["team"] = strategy["team"],
                ["user_id"] = userId, ["team_logo"] = (string)meta["team_logo"] ?? "", ["team_name"] = user.Handle, ["is_bot"] = (bool?)meta["is_bot"] ?? false
            };
        }

        // Forms the tournament of a matched table (the first of its clients to ask forms it, the others get the same one):
        // each player pays the entry fee (bots don't), and each plays once against every other player's team strategy.
        static JObject Join(NakamaServer s, string userId, JObject request)
        {
            string id = (string)request["tournament_id"];
            string name = (string)request["tournament_name"];
            var users = request["user_ids"].Values<string>().ToList();
            if (string.IsNullOrEmpty(id)) throw Error("A tournament id is required");
            if (!users.Contains(userId)) throw Error("The caller is not in the table");
            string existing = s.Read(Bucket, "tournaments", id, "");
            if (existing != null)
            {
                var t = JObject.Parse(existing);
                CheckMember(t, userId);
                return t;
            }
            var config = (JObject)JObject.Parse(s.Read(Bucket, Configuration, "tournament_config", ""))["tournament_config"]
                .FirstOrDefault(c => (string)c["name"] == name && (bool)c["isenabled"]);
            if (config == null) throw Error("Unknown tournament " + name);
            if (users.Distinct().Count() != users.Count || users.Count != (int)config["no_of_user"]) throw Error("The table needs " + config["no_of_user"] + " different users");
            if (users.Any(u => s.FindUser(u) == null)) throw Error("Unknown user in the table");
            long fee = (long)config["entry_fee"];
            var players = users.Where(u => !IsBot(s, u)).ToList();
            if (players.Any(u => Coins(s, u) < fee)) throw Error("Insufficient coins");
            foreach (var u in players) SetCoins(s, u, Coins(s, u) - fee);

            long now = s.NowSeconds, ends = now + (long)config["tournament_duration"];
            var matches = new JArray();
            foreach (var u in users)
                foreach (var v in users.Where(v => v != u))
                    matches.Add(new JObject
                    {
                        ["ai_id"] = v, ["ai_balls_delivered"] = 0, ["ai_runs_scored"] = 0, ["expires_on"] = ends, ["finished_on"] = 0, ["leaderboard_updated"] = false,
                        ["match_id"] = id + "-" + (matches.Count + 1), ["match_type"] = "normal", ["result"] = "notplayed", ["status"] = "notplayed",
                        ["user_id"] = u, ["user_balls_delivered"] = 0, ["user_runs_scored"] = 0
                    });
            var tournament = new JObject
            {
                ["config"] = config, ["start_at"] = now, ["ends_at"] = ends, ["tournament_id"] = id, ["opponents"] = new JArray(users),
                ["leaderboard"] = new JArray(users.Select(u => new JObject
                {
                    ["combined_points"] = 0f, ["lose"] = 0, ["nrr"] = 0f, ["played"] = 0, ["points"] = 0, ["reward"] = 0, ["tie"] = 0, ["user_id"] = u, ["win"] = 0
                })),
                ["matches"] = matches,
                ["strategy"] = new JArray(users.Select(u => Strategy(s, u))),
            };
            Save(s, tournament);
            foreach (var u in players) s.Write(Bucket, "active_tournaments", id, u, new JObject { ["tournament_id"] = id }.ToString(Formatting.None), OwnerRead, NoWrite);
            return tournament;
        }

        static JObject Stats(NakamaServer s, string userId)
        {
            string value = s.Read(Bucket, "users_stats", "user_stats", userId);
            if (value != null) return JObject.Parse(value);
            return new JObject
            {
                ["stats"] = new JObject
                {
                    ["games_won"] = 0, ["no_of_100s"] = 0, ["no_of_4s"] = 0, ["no_of_50s"] = 0, ["no_of_6s"] = 0, ["no_of_wkts"] = 0, ["recent_form"] = new JArray(),
                    ["temp_winning_streak"] = 0, ["total_games_played"] = 0, ["total_tournaments_played"] = 0, ["total_winnings"] = 0, ["tournaments_won"] = 0, ["winning_streak"] = 0
                }
            };
        }

        static void Add(JObject stats, string field, long amount) { stats[field] = (long)stats[field] + amount; }

        // Records a played (or forfeited) match: the match's result, its player's leaderboard row (2 points a win, 1 a tie, the
        // net run rate over the matches with balls faced and bowled), the leaderboard's order, and the player's career stats.
        static JObject Post(NakamaServer s, string userId, JObject post)
        {
            var t = Tournament(s, (string)post["tournament_id"]);
            CheckMember(t, userId);
            if (s.NowSeconds >= (long)t["ends_at"]) throw Error("The tournament has ended");
            var match = (JObject)t["matches"].FirstOrDefault(m => (string)m["match_id"] == (string)post["match_id"]);
            if (match == null) throw Error("Unknown match " + post["match_id"]);
            string player = (string)match["user_id"];
            if (player != userId && !IsBot(s, player)) throw Error("The match belongs to another player");
            if ((bool)match["leaderboard_updated"]) throw Error("The match has been posted already");
            string result = (string)post["result"];
            if (result != "win" && result != "lose" && result != "tie") throw Error("Unknown result " + result);

            foreach (var f in new[] { "user_runs_scored", "user_balls_delivered", "ai_runs_scored", "ai_balls_delivered" }) match[f] = (int?)post[f] ?? 0;
            match["result"] = result;
            match["status"] = (bool?)post["is_forfeited"] == true ? "forfeited" : "played";
            match["finished_on"] = s.NowSeconds;
            match["leaderboard_updated"] = true;

            var row = (JObject)t["leaderboard"].First(r => (string)r["user_id"] == player);
            var played = t["matches"].Where(m => (string)m["user_id"] == player && (bool)m["leaderboard_updated"]).ToList();
            int win = played.Count(m => (string)m["result"] == "win"), tie = played.Count(m => (string)m["result"] == "tie");
            row["played"] = played.Count;
            row["win"] = win;
            row["tie"] = tie;
            row["lose"] = played.Count - win - tie;
            row["points"] = win * 2 + tie;
            float runsFor = played.Sum(m => (int)m["user_runs_scored"]), ballsFaced = played.Sum(m => (int)m["user_balls_delivered"]);
            float runsAgainst = played.Sum(m => (int)m["ai_runs_scored"]), ballsBowled = played.Sum(m => (int)m["ai_balls_delivered"]);
            float nrr = (ballsFaced > 0 ? runsFor * 6f / ballsFaced : 0f) - (ballsBowled > 0 ? runsAgainst * 6f / ballsBowled : 0f);
            row["nrr"] = nrr;
            row["combined_points"] = (int)row["points"] + nrr / 1000f;
            t["leaderboard"] = new JArray(t["leaderboard"].OrderByDescending(r => (float)r["combined_points"]));
            Save(s, t);

            if (!IsBot(s, player))
            {
                var history = Stats(s, player);
                var st = (JObject)history["stats"];
                Add(st, "total_games_played", 1);
                foreach (var f in new[] { "no_of_4s", "no_of_6s", "no_of_50s", "no_of_100s", "no_of_wkts" }) Add(st, f, (int?)post[f] ?? 0);
                if (result == "win") { Add(st, "games_won", 1); Add(st, "temp_winning_streak", 1); }
                else st["temp_winning_streak"] = 0;
                st["winning_streak"] = Math.Max((long)st["winning_streak"], (long)st["temp_winning_streak"]);
                var form = (JArray)st["recent_form"];
                form.Add(result == "win" ? "W" : result == "tie" ? "T" : "L");
                while (form.Count > 5) form.RemoveAt(0);
                s.Write(Bucket, "users_stats", "user_stats", player, history.ToString(Formatting.None), OwnerRead, NoWrite);
            }
            return t;
        }

        // Ends a tournament once its time is up: the prizes go by leaderboard rank (none when no match was played), each player's
        // copy moves from the active list to the history, and the career stats count the tournament.
        static JObject Finish(NakamaServer s, string userId, string tournamentId)
        {
            string done = s.Read(Bucket, "tournament_history", tournamentId ?? "", userId);
            if (done != null) return JObject.Parse(done);
            var t = Tournament(s, tournamentId);
            CheckMember(t, userId);
            if (s.NowSeconds < (long)t["ends_at"]) throw Error("The tournament has not ended");
            bool anyPlayed = t["matches"].Any(m => (string)m["result"] != "notplayed");
            foreach (var m in t["matches"].Where(m => (string)m["result"] == "notplayed")) m["status"] = "expired";
            var prizes = t["config"]["winning_amount"].Values<int>().ToList();
            var rows = t["leaderboard"].ToList();
            for (int i = 0; i < rows.Count; i++) rows[i]["reward"] = anyPlayed && i < prizes.Count ? prizes[i] : 0;
            Save(s, t);
            for (int i = 0; i < rows.Count; i++)
            {
                string player = (string)rows[i]["user_id"];
                if (IsBot(s, player)) continue;
                int reward = (int)rows[i]["reward"];
                if (reward > 0) SetCoins(s, player, Coins(s, player) + reward);
                var history = Stats(s, player);
                var st = (JObject)history["stats"];
                Add(st, "total_tournaments_played", 1);
                Add(st, "total_winnings", reward);
                if (i == 0 && anyPlayed) Add(st, "tournaments_won", 1);
                s.Write(Bucket, "users_stats", "user_stats", player, history.ToString(Formatting.None), OwnerRead, NoWrite);
                s.Write(Bucket, "tournament_history", tournamentId, player, t.ToString(Formatting.None), OwnerRead, NoWrite);
                s.Delete(Bucket, "active_tournaments", tournamentId, player);
            }
            return t;
        }
    }
}
