// Stand-in for the game's cash league server: the /cashleague/ paths that CashLeagueApiHandler posts to, answering in the
// Result envelope from plain in-memory state built from the requests (users and access codes, PINs, wallets, campaigns with
// contests live, upcoming, result-pending and declared, posted scores and their leaderboards, history, referrals, reward
// notices). Payouts are only recorded: no money moves.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static partial class Server
    {
        static partial void MapCashLeague(WebApplication app)
        {
            var cl = new CashLeagueGame(DateTime.UtcNow);
            void post(string path, Func<CashLeagueGame.User, JObject, JObject> handler, bool needsUser = true)
            {
                app.MapPost("/cashleague/" + path, (HttpContext ctx) => cl.Handle(ctx, handler, needsUser));
            }
            post("locking", cl.Locking, false);
            post("accessCode", cl.AccessCode, false);
            post("login", cl.Login, false);
            post("campaigns", cl.Campaigns, false);
            post("checkPin", cl.CheckPin);
            post("setPin", cl.SetPin);
            post("forgotPin", cl.ForgotPin);
            post("wallet", cl.Wallet);
            post("tournamentHistory", cl.TournamentHistory);
            post("transactionHistory", cl.TransactionHistory);
            post("hallOfFame", cl.HallOfFame);
            post("verifyUPI", cl.VerifyUpi);
            post("verifyUPIStatus", cl.VerifyUpiStatus);
            post("initiatePayment", cl.InitiatePayment);
            post("initiatePaymentStatus", cl.InitiatePaymentStatus);
            post("scorePost", cl.ScorePost);
            post("leaderboard", cl.Leaderboard);
            post("referralInfo", cl.ReferralInfo);
            post("referralHistory", cl.ReferralHistory);
            post("updateReferralReward", cl.UpdateReferralReward);
            post("contestRewardNotification", cl.ContestRewardNotification);
            post("updateRewardNotification", cl.UpdateRewardNotification);
        }

        public sealed class CashLeagueGame
        {
            // ---- codes the game reads ----
            public const int LoggedIn = 200, Registered = 201;
            public const int InvalidToken = 401, ReturningPlayer = 404, NotMember = 405, CodeUsed = 407, InvalidCode = 408;
            public const int WrongPin = 250, PinNotSet = 251, InvalidPin = 252, WrongRecoveryEmail = 253;
            public const int InvalidUpi = 260, UnknownLookUp = 261, NotEnoughBalance = 262, UnknownTransaction = 263;
            public const int NoReferralReward = 265, NothingViewed = 270, ContestInactive = 295;
            public const int BadScore = 400, ContestClosed = 481, NoHistory = 471;

            public const int PinLength = 4, ReferralReward = 10;
            public const int WeeklyMonthlyCampaign = 6;
            public static readonly TimeSpan DeclareAfter = TimeSpan.FromHours(1);

            public class Transaction
            {
                public string Id, action, status, mode, date, upiId, registerName, accountNumber, ifsc;
                public int amount;
            }

            public class User
            {
                public string userID, googleId, name, email, token, pin, recoveryEmail, referCode, accessCode;
                public int current, allTime, referralCash;
                public int lastContestViewedId = -1;
                public List<JObject> rewards = new List<JObject>();
                public List<Transaction> transactions = new List<Transaction>();
                public List<JObject> referrals = new List<JObject>();
                public HashSet<string> referredBy = new HashSet<string>();
            }

            public class Score { public string userID; public int score; public DateTime at; }

            public class Contest
            {
                public int campaignID, contestID, overs = 2, wickets = 2, totalWinnings;
                public string campaignName, contestName, leaderboardID, kind = "Daily", difficulty = "HARD", yourTeam = "IND", oppoTeam = "PAK";
                public DateTime start, end;
                public bool declared;
                public int[] prizeFrom, prizeTo, prize;
                public Dictionary<string, Score> scores = new Dictionary<string, Score>();

                public bool Aggregates { get { return kind != "Daily"; } }

                public int PrizeFor(int rank)
                {
                    for (int i = 0; i < prize.Length; i++)
                        if (rank >= prizeFrom[i] && rank <= prizeTo[i]) return prize[i];
                    return 0;
                }

                // Ranked by score, the earlier of equal scores first.
                public List<Score> Ranked()
                {
                    return scores.Values.OrderByDescending(s => s.score).ThenBy(s => s.at).ToList();
                }
            }

            public bool lockingEnabled = true;
            public readonly Dictionary<string, User> users = new Dictionary<string, User>();
            public readonly Dictionary<string, string> issuedCodes = new Dictionary<string, string>();
            public readonly List<Contest> contests = new List<Contest>();
            readonly Dictionary<string, (string upi, string name)> lookUps = new Dictionary<string, (string, string)>();
            readonly Dictionary<string, Transaction> payments = new Dictionary<string, Transaction>();
            int nextUser = 1, nextId = 1;
            readonly object gate = new object();

            static readonly string[] CampaignNames = { "", "Best Total Score", "Best 6s Score", "Best 4s Score", "Best 1s Score", "Best Partnership Score" };
            static readonly string[] Infos = { "", "Score the most runs", "Hit the most sixes", "Hit the most fours", "Run the most singles", "Build the biggest partnership" };

            // Seeds the campaigns around the given time: a live contest in each of the five campaigns, upcoming ones, one whose
            // result is pending, one declared, and the live weekly and monthly contests.
            public CashLeagueGame(DateTime now)
            {
                int id = 1;
                for (int c = 1; c <= 5; c++)
                    AddContest(c, id++, "Daily", now.AddHours(-1), now.AddDays(1).AddHours(-c), 1000);
                AddContest(1, id++, "Daily", now.AddDays(1), now.AddDays(2), 1000);
                AddContest(2, id++, "Daily", now.AddHours(2), now.AddDays(1), 500);
                AddContest(3, id++, "Daily", now.AddDays(-1), now.AddMinutes(-10), 500);
                AddContest(4, id++, "Daily", now.AddDays(-3), now.AddDays(-2), 500).declared = true;
                AddContest(WeeklyMonthlyCampaign, id++, "Weekly", now.AddDays(-1), now.AddDays(6), 5000);
                AddContest(WeeklyMonthlyCampaign, id++, "Monthly", now.AddDays(-1), now.AddDays(29), 20000);
            }

            Contest AddContest(int campaignID, int contestID, string kind, DateTime start, DateTime end, int totalWinnings)
            {
                var c = new Contest
                {
                    campaignID = campaignID, contestID = contestID, kind = kind, start = start, end = end, totalWinnings = totalWinnings,
                    campaignName = campaignID == WeeklyMonthlyCampaign ? "Weekly Monthly Contest" : CampaignNames[campaignID],
                    contestName = kind == "Daily" ? CampaignNames[campaignID] + " #" + contestID : kind + " Contest",
                    leaderboardID = "lb" + contestID,
                    prizeFrom = new[] { 1, 2, 4 }, prizeTo = new[] { 1, 3, 10 },
                    prize = new[] { totalWinnings / 2, totalWinnings / 10, totalWinnings / 50 },
                };
                contests.Add(c);
                return c;
            }

            // ---- envelope ----
            public async Task Handle(HttpContext ctx, Func<User, JObject, JObject> handler, bool needsUser)
            {
                string body = await ReadBody(ctx);
                JObject reply;
                try
                {
                    JObject req = string.IsNullOrEmpty(body) ? new JObject() : JObject.Parse(body);
                    JObject data = req["requestData"] as JObject ?? new JObject();
                    lock (gate)
                    {
                        DeclareEnded(DateTime.UtcNow);
                        User user = null;
                        if (needsUser)
                        {
                            string token = ctx.Request.Headers["access_token"].ToString();
                            user = users.Values.FirstOrDefault(u => u.token == token && token != "");
                            if (user == null) throw new Failure(InvalidToken, "SESSION EXPIRED. PLEASE LOG IN AGAIN.");
                        }
                        reply = handler(user, data);
                    }
                }
                catch (Failure f)
                {
                    reply = Envelope(false, f.Message, f.code, new JObject());
                }
                catch (Exception)
                {
                    reply = Envelope(false, "INVALID REQUEST", BadScore, new JObject());
                }
                await WriteReply(ctx, "Result", reply);
            }

            static JObject Envelope(bool success, string msg, int code, JToken payload)
            {
                return new JObject { ["success"] = success, ["errorMsg"] = msg, ["errorCode"] = code, ["payload"] = payload };
            }

            static JObject Ok(JToken payload, int code = 200, string msg = "Data fetched successfully.")
            {
                return new JObject { ["__ok"] = true, ["code"] = code, ["msg"] = msg, ["payload"] = payload };
            }

            // Handlers return Ok(...); the envelope is finished here so each handler reads as its answer.
            static JObject Finish(JObject ok)
            {
                return Envelope(true, (string)ok["msg"], (int)ok["code"], ok["payload"]);
            }

            // ---- lock, access code, login ----
            public JObject Locking(User _, JObject d) { return Finish(Ok(new JObject { ["isLockingEnabled"] = lockingEnabled })); }

            // The social page's code for this profile: one code per profile, issued once.
            public JObject AccessCode(User _, JObject d)
            {
                string gid = (string)d["googleplayProfileID"] ?? "";
                string code = issuedCodes.FirstOrDefault(kv => kv.Value == gid).Key;
                if (code == null)
                {
                    code = "ECL" + (10000 + issuedCodes.Count + 1);
                    issuedCodes[code] = gid;
                }
                return Finish(Ok(new JObject { ["eclAccessCode"] = code }));
            }

            public JObject Login(User _, JObject d)
            {
                string gid = (string)d["googleplayProfileID"] ?? "";
                string code = ((string)d["accessCode"] ?? "").Trim();
                if (gid == "") throw new Failure(BadScore, "INVALID REQUEST");
                users.TryGetValue(gid, out User user);
                int result;
                if (user != null)
                {
                    // A member who types a code again is told they are already in; logging in without one lets them in.
                    if (lockingEnabled && code != "" && code != user.accessCode) throw new Failure(ReturningPlayer, "RETURNING PLAYER");
                    result = LoggedIn;
                }
                else
                {
                    if (lockingEnabled)
                    {
                        if (code == "") throw new Failure(NotMember, "NOT A MEMBER YET");
                        if (!issuedCodes.ContainsKey(code)) throw new Failure(InvalidCode, "INVALID CODE");
                        if (users.Values.Any(u => u.accessCode == code)) throw new Failure(CodeUsed, "CODE ALREADY USED");
                        if (issuedCodes[code] != gid) throw new Failure(InvalidCode, "INVALID CODE");
                    }
                    user = new User
                    {
                        userID = "u" + nextUser, googleId = gid, accessCode = code,
                        referCode = "REF" + (1000 + nextUser),
                    };
                    nextUser++;
                    users[gid] = user;
                    result = Registered;
                }
                user.name = (string)d["googleplayProfileName"] ?? user.name;
                user.email = (string)d["googleplayProfileEmail"] ?? user.email;
                user.token = Guid.NewGuid().ToString("N");
                return Finish(Ok(Profile(user), result, result == Registered ? "Registered successfully." : "Logged in successfully."));
            }

            static JObject Profile(User u)
            {
                return new JObject
                {
                    ["userID"] = u.userID, ["googleplayProfileID"] = u.googleId, ["googleplayProfileName"] = u.name,
                    ["googleplayProfileEmail"] = u.email, ["walletPinStatus"] = u.pin != null, ["pinrecoveryEmail"] = u.recoveryEmail,
                    ["walletCurrentBalance"] = u.current, ["walletAllTimeBalance"] = u.allTime, ["ticketsAllTimeBalance"] = 0,
                    ["ticketsCurrentBalance"] = 0, ["totalReferralWinningCash"] = u.referralCash, ["access_token"] = u.token,
                    ["referCode"] = u.referCode, ["isLockingEnabled"] = false,
                };
            }

            // ---- PIN ----
            public JObject SetPin(User u, JObject d)
            {
                string pin = (string)d["pin"] ?? "";
                if (pin.Length != PinLength || !pin.All(char.IsDigit)) throw new Failure(InvalidPin, "PIN MUST BE " + PinLength + " DIGITS.");
                u.pin = pin;
                u.recoveryEmail = (string)d["pinrecoveryEmail"];
                var r = Finish(Ok(new JObject(), 200, "PIN set up successfully."));
                r["pinStatus"] = true;
                return r;
            }

            public JObject CheckPin(User u, JObject d)
            {
                if (u.pin == null) throw new Failure(PinNotSet, "SET UP YOUR WALLET PIN FIRST.");
                if ((string)d["pin"] != u.pin) throw new Failure(WrongPin, "INCORRECT PIN.");
                var r = Finish(Ok(new JObject()));
                r["pinValidationStatus"] = true;
                return r;
            }

            public JObject ForgotPin(User u, JObject d)
            {
                if (u.pin == null) throw new Failure(PinNotSet, "SET UP YOUR WALLET PIN FIRST.");
                if (!string.Equals((string)d["pinrecoveryEmail"], u.recoveryEmail, StringComparison.OrdinalIgnoreCase))
                    throw new Failure(WrongRecoveryEmail, "THIS IS NOT YOUR RECOVERY EMAIL.");
                var r = Finish(Ok(new JObject(), 200, "Kindly check your mail."));
                r["statusFlag"] = true;
                return r;
            }

            // ---- wallet ----
            public JObject Wallet(User u, JObject d)
            {
                return Finish(Ok(new JObject
                {
                    ["walletCurrentBalance"] = u.current, ["walletAllTimeBalance"] = u.allTime,
                    ["totalReferralWinningCash"] = u.referralCash, ["walletPinStatus"] = u.pin != null,
                }));
            }

            public JObject TransactionHistory(User u, JObject d)
            {
                int limit = Limit(d);
                var list = ((IEnumerable<Transaction>)u.transactions).Reverse().Take(limit);
                return Finish(Ok(new JObject { ["transactions"] = JArray.FromObject(list) }));
            }

            static int Limit(JObject d)
            {
                int.TryParse((string)d["limit"], out int limit);
                return limit > 0 ? limit : 10;
            }

            // ---- UPI payouts (recorded only) ----
            public JObject VerifyUpi(User u, JObject d)
            {
                string upi = (string)d["bhim_upi_id"] ?? "";
                if (!upi.Contains("@") || upi.StartsWith("@") || upi.EndsWith("@")) throw new Failure(InvalidUpi, "INVALID UPI ID.");
                string lookUp = "LU" + nextId++;
                lookUps[lookUp] = (upi, u.name);
                return Finish(Ok(new JObject { ["lookUpCode"] = lookUp, ["bhim_upi_id"] = upi }));
            }

            public JObject VerifyUpiStatus(User u, JObject d)
            {
                string lookUp = (string)d["lookUpCode"] ?? "";
                if (!lookUps.TryGetValue(lookUp, out var entry) || entry.upi != (string)d["bhimUpiId"])
                    throw new Failure(UnknownLookUp, "UPI VERIFICATION NOT FOUND.");
                return Finish(Ok(new JObject { ["upiValidationStatus"] = true, ["customerName"] = entry.name, ["bhimUpiId"] = entry.upi }));
            }

            public JObject InitiatePayment(User u, JObject d)
            {
                int.TryParse((string)d["totalAmount"], out int amount);
                if (amount <= 0 || amount > u.current) throw new Failure(NotEnoughBalance, "NOT ENOUGH BALANCE.");
                u.current -= amount;
                var t = new Transaction
                {
                    Id = "T" + nextId++, action = "withdraw", status = "SUCCESS", amount = amount, mode = "upi",
                    date = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss"), upiId = (string)d["bhim_upi_id"],
                    registerName = (string)d["beneficiary_name"], accountNumber = (string)d["account_number"], ifsc = (string)d["account_ifsc"],
                };
                u.transactions.Add(t);
                payments[t.Id] = t;
                return Finish(Ok(new JObject
                {
                    ["transactionId"] = t.Id, ["transactionType"] = "upimode", ["status"] = t.status, ["amount"] = amount,
                    ["walletCurrentBalance"] = u.current,
                }));
            }

            public JObject InitiatePaymentStatus(User u, JObject d)
            {
                if (!payments.TryGetValue((string)d["transactionId"] ?? "", out Transaction t) || !u.transactions.Contains(t))
                    throw new Failure(UnknownTransaction, "TRANSACTION NOT FOUND.");
                return Finish(Ok(new JObject
                {
                    ["transactionId"] = t.Id, ["transactionType"] = (string)d["transactionType"], ["status"] = t.status, ["amount"] = t.amount,
                    ["walletCurrentBalance"] = u.current,
                }));
            }

            // ---- campaigns and contests ----
            public JObject Campaigns(User _, JObject d)
            {
                DateTime now = DateTime.UtcNow;
                var daily = contests.Where(c => !c.Aggregates).ToList();
                return Finish(Ok(new JObject
                {
                    ["allCampaignsData"] = new JObject
                    {
                        ["ActiveCampaigns"] = new JArray(daily.Where(c => !c.declared && c.start <= now && now <= c.end).Select(c => ContestJson(c, null))),
                        ["upcomingCampaigns"] = new JArray(daily.Where(c => now < c.start).Select(c => ContestJson(c, null))),
                        ["pendingResultCampaigns"] = new JArray(daily.Where(c => !c.declared && now > c.end).Select(c => ContestJson(c, null))),
                        ["declaredResultCampaigns"] = new JArray(daily.Where(c => c.declared).Select(c => ContestJson(c, null))),
                        ["weekelyCampaigns"] = new JArray(contests.Where(c => c.kind == "Weekly" && now <= c.end).Select(c => ContestJson(c, null))),
                        ["monthlyCampaigns"] = new JArray(contests.Where(c => c.kind == "Monthly" && now <= c.end).Select(c => ContestJson(c, null))),
                        ["aggregationPoint"] = new JArray("1 RUN:1 POINT", "2 RUN:2 POINTS", "3 RUN:3 POINTS", "4 RUN:4 POINTS", "6 RUN:6 POINTS"),
                        ["campaignInfoText"] = new JObject
                        {
                            ["BATTINGMAESTRO"] = "Score the most runs in a match.", ["SUPERSIX"] = "Hit the most sixes over the boundary.",
                            ["SUPERFOUR"] = "Hit the most fours along the ground.", ["SUPERSINGLE"] = "Run the most singles.",
                            ["ULTIMATEPARTNERSHIP"] = "Build the biggest partnership between two wickets.",
                        },
                    },
                }));
            }

            JObject ContestJson(Contest c, User u)
            {
                int rank = 0, best = 0;
                if (u != null && c.scores.TryGetValue(u.userID, out Score s)) { rank = c.Ranked().IndexOf(s) + 1; best = s.score; }
                return new JObject
                {
                    ["campaignID"] = c.campaignID, ["campaignName"] = c.campaignName, ["campaignMode"] = c.Aggregates ? "Aggregation" : "Batting",
                    ["campaignRules"] = c.Aggregates ? "point aggregation" : "Highest", ["contestID"] = c.contestID, ["contestName"] = c.contestName,
                    ["leaderboardID"] = c.leaderboardID, ["maxParticipants"] = 10000, ["entryFee"] = 0,
                    ["status"] = c.declared ? "Declared" : c.kind == "Weekly" ? "Weekely" : c.kind == "Monthly" ? "Monthly" : "Active",
                    ["startDateTime"] = c.start, ["endDateTime"] = c.end, ["totalWinnings"] = c.totalWinnings, ["rewardType"] = "cash",
                    ["feeTypeID"] = "1",
                    ["contestInfo"] = new JObject { ["TnC"] = "", ["smallBanner"] = "", ["bigBanner"] = "", ["info"] = c.Aggregates ? "Collect the most points" : Infos[c.campaignID] },
                    ["winningsPerRank"] = new JArray(Enumerable.Range(0, c.prize.Length).Select(i => "Rank " + c.prizeFrom[i] + " - " + c.prizeTo[i] + " : " + c.prize[i])),
                    ["contestRules"] = new JObject { ["overs"] = c.overs, ["yourTeam"] = c.yourTeam, ["oppoTeam"] = c.oppoTeam, ["availableWickets"] = c.wickets, ["difficulty"] = c.difficulty },
                    ["userStats"] = new JObject { ["userRank"] = rank, ["userBestScore"] = best },
                };
            }

            // The contest score by the campaign's rule, counted from the posted deliveries.
            public static int ContestScore(int campaignID, IList<JObject> balls)
            {
                int count(Func<JObject, bool> f) => balls.Count(f);
                int runs(JObject b) => (int?)b["runScore"] ?? 0;
                bool bounced(JObject b) => (bool?)b["hasBounced"] ?? false;
                bool boundary(JObject b) => (bool?)b["reachedBoundary"] ?? false;
                switch (campaignID)
                {
                    case 1: return balls.Sum(runs);
                    case 2: return count(b => runs(b) == 6 && !bounced(b) && boundary(b));
                    case 3: return count(b => runs(b) == 4 && bounced(b) && boundary(b));
                    case 4: return count(b => runs(b) == 1 && bounced(b) && !boundary(b));
                    case 5:
                        int best = 0, current = 0;
                        foreach (var b in balls)
                        {
                            current += runs(b);
                            if (current > best) best = current;
                            if ((bool?)b["isWicket"] ?? false) current = 0;
                        }
                        return best;
                }
                return 0;
            }

            // Weekly and monthly points: a run is a point.
            static int Points(IList<JObject> balls) { return balls.Sum(b => (int?)b["runScore"] ?? 0); }

            public JObject ScorePost(User u, JObject d)
            {
                DateTime now = DateTime.UtcNow;
                Contest c = contests.FirstOrDefault(x => x.contestID == ((int?)d["contestID"] ?? -1) && !x.Aggregates);
                if (c == null || (string)d["leaderboardID"] != c.leaderboardID) throw new Failure(BadScore, "UNKNOWN CONTEST.");
                if (c.declared || now < c.start || now > c.end) throw new Failure(ContestClosed, "CONTEST IS NOT LIVE.");
                var balls = (d["inningData"] as JArray ?? new JArray()).OfType<JObject>().ToList();
                int score = ContestScore(c.campaignID, balls);
                if (!c.scores.TryGetValue(u.userID, out Score s) || score > s.score)
                    c.scores[u.userID] = new Score { userID = u.userID, score = score, at = now };
                int points = Points(balls);
                foreach (var agg in contests.Where(x => x.Aggregates && x.start <= now && now <= x.end))
                {
                    if (!agg.scores.TryGetValue(u.userID, out Score a)) agg.scores[u.userID] = a = new Score { userID = u.userID, at = now };
                    a.score += points;
                }
                return Finish(Ok(LeaderboardJson(c, u, Limit(d), true), 200, "Score posted."));
            }

            public JObject Leaderboard(User u, JObject d)
            {
                Contest c = contests.FirstOrDefault(x => x.contestID == ((int?)d["contestID"] ?? -1) && x.leaderboardID == (string)d["leaderboardID"]);
                if (c == null || DateTime.UtcNow < c.start) throw new Failure(ContestInactive, "THIS CONTEST IS CURRENTLY INACTIVE.");
                return Finish(Ok(LeaderboardJson(c, u, Limit(d), false)));
            }

            // The top rows and the player's neighbourhood: the row above, the player's and the row below (blank rows where there
            // is none). Without a score of the player's the neighbourhood is empty for the leaderboard call.
            JObject LeaderboardJson(Contest c, User u, int limit, bool alwaysUserRows)
            {
                var ranked = c.Ranked();
                JObject row(int i) => i < 0 || i >= ranked.Count
                    ? new JObject { ["rank"] = 0, ["name"] = "", ["score"] = 0, ["point"] = 0, ["winningAmount"] = 0 }
                    : new JObject
                    {
                        ["rank"] = i + 1, ["name"] = NameOf(ranked[i].userID), ["score"] = ranked[i].score, ["point"] = ranked[i].score,
                        ["winningAmount"] = c.PrizeFor(i + 1),
                    };
                var top = new JArray(ranked.Take(limit).Select((s, i) => { var r = row(i); r["rank"] = (i + 1).ToString(); return r; }));
                int me = u == null ? -1 : ranked.FindIndex(s => s.userID == u.userID);
                var userRows = new JArray();
                if (me >= 0 || alwaysUserRows)
                {
                    userRows.Add(me >= 0 ? row(me - 1) : row(-1));
                    userRows.Add(row(me));
                    userRows.Add(me >= 0 ? row(me + 1) : row(-1));
                }
                return new JObject { ["leaderboardData"] = top, ["leaderboardUserData"] = userRows };
            }

            string NameOf(string userID) { return users.Values.FirstOrDefault(x => x.userID == userID)?.name ?? userID; }

            // An ended contest is declared an hour after its end: each ranked player with a prize gets it in the wallet and a
            // reward notice.
            void DeclareEnded(DateTime now)
            {
                foreach (var c in contests.Where(x => !x.declared && now > x.end + DeclareAfter))
                {
                    c.declared = true;
                    var ranked = c.Ranked();
                    for (int i = 0; i < ranked.Count; i++)
                    {
                        User w = users.Values.FirstOrDefault(x => x.userID == ranked[i].userID);
                        int prize = c.PrizeFor(i + 1);
                        if (w == null || prize <= 0) continue;
                        w.current += prize;
                        w.allTime += prize;
                        w.transactions.Add(new Transaction { Id = "T" + nextId++, action = "winning " + c.contestName, status = "SUCCESS", amount = prize, mode = "wallet", date = now.ToString("yyyy-MM-dd HH:mm:ss") });
                        w.rewards.Add(new JObject
                        {
                            ["contestName"] = c.contestName, ["campaignID"] = c.campaignID, ["contestID"] = c.contestID, ["winningAmount"] = prize,
                            ["leaderboardId"] = c.leaderboardID, ["stats"] = new JObject { ["userRank"] = i + 1, ["userBestScore"] = ranked[i].score },
                        });
                    }
                }
            }

            // ---- history, hall of fame ----
            public JObject TournamentHistory(User u, JObject d)
            {
                var played = contests.Where(c => !c.Aggregates && c.scores.ContainsKey(u.userID) && c.declared).OrderByDescending(c => c.end).Take(Limit(d)).ToList();
                if (played.Count == 0) throw new Failure(NoHistory, "NO RECORDS FOUND.");
                var history = new JArray(played.Select(c =>
                {
                    int rank = c.Ranked().FindIndex(s => s.userID == u.userID) + 1;
                    return new JObject
                    {
                        ["campaignID"] = c.campaignID, ["contestID"] = c.contestID, ["contestName"] = c.contestName, ["leaderboardID"] = c.leaderboardID,
                        ["startDateTime"] = c.start, ["endDateTime"] = c.end, ["rank"] = rank, ["totalWinnings"] = c.totalWinnings,
                        ["userWinnings"] = c.PrizeFor(rank), ["winningsPerRank"] = ContestJson(c, null)["winningsPerRank"],
                        ["yourTeam"] = c.yourTeam, ["oppoTeam"] = c.oppoTeam,
                    };
                }));
                var ended = new JArray(contests.Where(c => DateTime.UtcNow > c.end).Select(c => c.contestID));
                return Finish(Ok(new JObject { ["contestHistory"] = history, ["endedContestId"] = ended }));
            }

            public JObject HallOfFame(User u, JObject d)
            {
                var ranked = users.Values.OrderByDescending(x => x.allTime).ThenBy(x => x.userID).ToList();
                var fame = new JArray(ranked.Where(x => x.allTime > 0).Take(Limit(d)).Select(x => new JObject
                {
                    ["googleplayProfileName"] = x.name, ["walletAllTimeBalance"] = x.allTime.ToString(),
                }));
                int rank = u.allTime > 0 ? ranked.IndexOf(u) + 1 : 0;
                return Finish(Ok(new JObject
                {
                    ["fameHistory"] = fame,
                    ["userStats"] = new JObject { ["name"] = u.name, ["rank"] = rank, ["walletAllTimeBalance"] = u.allTime.ToString() },
                }));
            }

            // ---- referrals ----
            public JObject ReferralInfo(User u, JObject d)
            {
                return Finish(Ok(new JObject
                {
                    ["referCode"] = u.referCode, ["referralRewardAmount"] = ReferralReward, ["totalReferrals"] = u.referrals.Count,
                    ["totalReferralWinningCash"] = u.referralCash,
                }));
            }

            public JObject ReferralHistory(User u, JObject d)
            {
                return Finish(Ok(new JObject
                {
                    ["totalCash"] = u.referralCash, ["totalTickets"] = 0, ["totalReferrals"] = u.referrals.Count,
                    ["ReferralHistory"] = new JArray(((IEnumerable<JObject>)u.referrals).Reverse().Take(Limit(d))),
                }));
            }

            // A referred player's install credits the sender whose refer code it came with, once per referred player.
            public JObject UpdateReferralReward(User u, JObject d)
            {
                string code = (string)d["referralCode"] ?? "";
                User sender = users.Values.FirstOrDefault(x => x.referCode == code);
                if (sender == null || sender == u || u.referredBy.Count > 0) throw new Failure(NoReferralReward, "NO REFERRAL REWARD.");
                u.referredBy.Add(sender.userID);
                sender.current += ReferralReward;
                sender.allTime += ReferralReward;
                sender.referralCash += ReferralReward;
                sender.referrals.Add(new JObject
                {
                    ["referredUserID"] = u.name, ["createTime"] = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss"),
                    ["referralRewardType"] = "cash", ["referralRewardAmount"] = ReferralReward,
                });
                return Finish(Ok(new JObject { ["referralRewardAmount"] = ReferralReward, ["walletCurrentBalance"] = u.current }));
            }

            // ---- reward notices ----
            public JObject ContestRewardNotification(User u, JObject d)
            {
                int last = (int?)d["lastContestViewedId"] ?? -1;
                var fresh = u.rewards.Where(r => (int)r["contestID"] > last && (int)r["contestID"] > u.lastContestViewedId).ToList();
                return Finish(Ok(new JObject
                {
                    ["rewardInfo"] = new JArray(fresh), ["walletCurrentBalance"] = u.current, ["walletAllTimeBalance"] = u.allTime,
                    ["totalReferralWinningCash"] = u.referralCash,
                }));
            }

            public JObject UpdateRewardNotification(User u, JObject d)
            {
                var viewed = (d["leaderBoardId"] as JArray ?? new JArray()).Select(t => (string)t).ToList();
                var seen = u.rewards.Where(r => viewed.Contains((string)r["leaderboardId"])).ToList();
                if (seen.Count == 0) throw new Failure(NothingViewed, "NOTHING TO UPDATE.");
                u.lastContestViewedId = Math.Max(u.lastContestViewedId, seen.Max(r => (int)r["contestID"]));
                return Finish(Ok(new JObject { ["lastContestViewedId"] = u.lastContestViewedId }));
            }
        }
    }
}
