// Stand-in for the game's PvP server: the /pvp/ paths that PvPApisHandler posts to, answering in the PvPResult envelope from
// plain in-memory state built from the requests (registered users, their game data, cards, team, wallet, energy, league,
// matches, stats and history, referrals). The card pool is every player of the game's own player data.
using System;
using System.Collections.Generic;
using System.IO;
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
        static partial void MapPvP(WebApplication app)
        {
            var pvp = new PvPGame(PvPGame.LoadCardPool());
            void post(string path, Func<PvPGame.User, JObject, object> handler, bool needsUser = true)
            {
                app.MapPost("/pvp/" + path, (HttpContext ctx) => pvp.Handle(ctx, handler, needsUser));
            }
            post("register", pvp.Register, false);
            post("login", pvp.Login, false);
            post("gameData", pvp.GameData);
            post("cardCollection", pvp.CardCollection);
            post("leagues", pvp.Leagues);
            post("coinPacks", pvp.CoinPacks);
            post("buyCoins", pvp.BuyCoins);
            post("cricketBags", pvp.CricketBags);
            post("buyCricketBag", pvp.BuyCricketBag);
            post("upgradeCard", pvp.UpgradeCard);
            post("updateTeam", pvp.UpdateTeam);
            post("matchMaking", pvp.MatchMaking);
            post("matchResult", pvp.MatchResult);
            post("updateEnergy", pvp.UpdateEnergy);
            post("leaderboard", pvp.Leaderboard);
            post("stats", pvp.Stats);
            post("history", pvp.History);
            post("referralInfo", pvp.ReferralInfo);
            post("referralReceiver", pvp.ReferralReceiver);
            post("referralBonus", pvp.ReferralBonus);
        }

        public sealed class PvPGame
        {
            // ---- error codes the game shows (their messages reach the player) ----
            public const int InvalidToken = 401, UserNotFound = 404, AlreadyRegistered = 409;
            public const int NotEnoughCards = 450, CannotUpgrade = 451, NotEnoughCoinsToUpgrade = 452;
            public const int NotEnoughCoins = 455, UnknownBag = 456, UnknownCoinPack = 457, NoReferralReward = 458;
            public const int TeamNotEleven = 460, CardNotInCollection = 461, CaptainNotInTeam = 462;
            public const int NoTeam = 465, NotEnoughEnergy = 470, MatchNotFound = 480, InvalidResult = 481;

            public const int StartCoins = 500, MaxLevel = 5, MaxEnergy = 5;
            public static readonly TimeSpan RefillEvery = TimeSpan.FromMinutes(30);
            static readonly int[] commonCost = { 0, 50, 100, 200, 400 };
            static readonly int[] goldCost = { 0, 100, 200, 400, 800 };
            static readonly int[] cardsRequired = { 0, 2, 4, 8, 16 };

            public class PoolEntry { public string keyname; public string role; public bool gold; }

            public class CardState { public string keyname; public bool gold; public int level = 1; public int noOfCards = 1; }
            public class Strategy { public string[] bowlingOrder; public int teamSkillPoints; public string[] team; public string captain; }
            public class StatsData { public int totalMatches, winMatches, loseMatches, tieMatches, totalRunsScored, totalFours, totalSixes, totalWickets, noOf100s, noOf50s; }
            public class HistoryEntry { public string userName; public string oppoName; public string result; }
            public class Reward { public int energy; public int coins; public int unlockedBag; public string receiverName; public int receiverId; }
            public class Energy { public int availableEnergy; public long nextRefillAt; public long lastRefillAt; public int refillAmount = MaxEnergy; }
            public class OpenMatch { public string matchId; public string opponentName; }

            public class User
            {
                public int id;
                public string token, name, email, userType, facebookId, googleId, deviceId;
                public int stars, xpPoints, coins = StartCoins, league;
                public Energy energy = new Energy();
                public Dictionary<string, CardState> cards = new Dictionary<string, CardState>();
                public Strategy strategy = new Strategy();
                public StatsData stats = new StatsData();
                public List<HistoryEntry> history = new List<HistoryEntry>();
                public List<Reward> referralRewards = new List<Reward>();
                public int referredBy;
                public Dictionary<string, OpenMatch> matches = new Dictionary<string, OpenMatch>();
            }

            public class League
            {
                public string name; public int promoteAt, demoteAt, reward, coinsPerMatch; public string cardsToBeUnlocked;
                public int starsLose = 1, starsWin = 1, starsTie = 0, energyToBeDeducted = 1; public bool isUnlocked;
            }
            public class Bag { public int Id; public int price; public string name; public int noOfcards; public int commonPercentage; public int goldPercentage; }
            public class CoinPack { public string productId; public string name; public int price; public string priceTag; public int noOfCoins; }

            static readonly League[] leagues =
            {
                new League { name = "City League", promoteAt = 4, demoteAt = 0, reward = 10, coinsPerMatch = 5, cardsToBeUnlocked = "common batsmen and bowlers" },
                new League { name = "National Champions", promoteAt = 8, demoteAt = 3, reward = 15, coinsPerMatch = 5, cardsToBeUnlocked = "gold batsmen" },
                new League { name = "Caribbean League", promoteAt = 12, demoteAt = 7, reward = 20, coinsPerMatch = 10, cardsToBeUnlocked = "gold bowlers" },
                new League { name = "Premier Cup", promoteAt = 16, demoteAt = 11, reward = 25, coinsPerMatch = 10, cardsToBeUnlocked = "gold all-rounders" },
                new League { name = "World Champion League", promoteAt = int.MaxValue, demoteAt = 15, reward = 30, coinsPerMatch = 15, cardsToBeUnlocked = "gold keepers" },
            };
            static readonly Bag[] bags =
            {
                new Bag { Id = 1, price = 100, name = "Pro Bag", noOfcards = 2, commonPercentage = 90, goldPercentage = 10 },
                new Bag { Id = 2, price = 300, name = "Champion Bag", noOfcards = 4, commonPercentage = 80, goldPercentage = 20 },
                new Bag { Id = 3, price = 900, name = "Star Bag", noOfcards = 8, commonPercentage = 70, goldPercentage = 30 },
            };
            static readonly CoinPack[] coinPacks =
            {
                new CoinPack { productId = "com.nordaro.epiccricket.coin4", name = "Piles of Coins", price = 100, priceTag = "", noOfCoins = 1000 },
                new CoinPack { productId = "com.nordaro.epiccricket.coin5", name = "Bundle of Coins", price = 200, priceTag = "10% off", noOfCoins = 2200 },
                new CoinPack { productId = "com.nordaro.epiccricket.coin6", name = "Bag of Coins", price = 400, priceTag = "20% off", noOfCoins = 4800 },
            };

            readonly List<PoolEntry> pool;
            readonly List<User> users = new List<User>();
            readonly Random random = new Random();
            readonly object gate = new object();

            public PvPGame(List<PoolEntry> pool) { this.pool = pool; }

            // The game's player data (src/Resources/Player_data_demo), found beside the program or above it.
            public static List<PoolEntry> LoadCardPool()
            {
                var dirs = new List<string> { Path.Combine(AppContext.BaseDirectory, "Resources") };
                foreach (var start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
                    for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
                        dirs.Add(Path.Combine(d.FullName, "src", "Resources"));
                string file = dirs.Where(Directory.Exists).SelectMany(d => Directory.GetFiles(d, "Player_data_demo.*")).FirstOrDefault();
                var result = new List<PoolEntry>();
                if (file == null) return result;
                foreach (JObject p in JObject.Parse(File.ReadAllText(file))["results"])
                {
                    string role = (string)p["role"];
                    if (role != "BATSMAN" && role != "BOWLER" && role != "ALL_ROUNDER" && role != "KEEPER") continue;
                    result.Add(new PoolEntry { keyname = (string)p["keyname"], role = role, gold = (int?)p["abilitybatting"] >= 5 || (int?)p["abilitybowling"] >= 5 });
                }
                return result;
            }

            // ---- the envelope ----
            public async Task Handle(HttpContext ctx, Func<User, JObject, object> handler, bool needsUser)
            {
                string body = await ReadBody(ctx);
                JObject reply;
                try
                {
                    JObject request = string.IsNullOrWhiteSpace(body) ? new JObject() : JObject.Parse(body);
                    JObject data = request["requestData"] as JObject ?? new JObject();
                    object payload;
                    lock (gate)
                    {
                        User user = null;
                        if (needsUser)
                        {
                            string token = ctx.Request.Headers["access_token"];
                            user = users.FirstOrDefault(u => u.id.ToString() == (string)request["userId"] && u.token == token);
                            if (user == null) throw new Failure(InvalidToken, "YOUR SESSION HAS EXPIRED. PLEASE LOG IN AGAIN.");
                        }
                        payload = handler(user, data);
                    }
                    reply = Envelope(true, "Data fetched successfully.", 200, JObject.FromObject(payload));
                }
                catch (Failure f)
                {
                    reply = Envelope(false, f.Message, f.code, new JObject());
                }
                catch (JsonException)
                {
                    reply = Envelope(false, "INVALID REQUEST", 400, new JObject());
                }
                await WriteReply(ctx, "PvPResult", reply);
            }

            static JObject Envelope(bool success, string msg, int code, JObject payload)
            {
                return new JObject { ["success"] = success ? "true" : "false", ["errorMsg"] = msg, ["errorCode"] = code, ["payload"] = payload };
            }

            // ---- users ----
            static string AccountOf(JObject d, out string kind)
            {
                foreach (var k in new[] { "googleId", "facebookId", "deviceId" })
                {
                    string v = (string)d[k];
                    if (!string.IsNullOrEmpty(v)) { kind = k; return v; }
                }
                kind = null;
                return null;
            }

            User FindAccount(JObject d)
            {
                string account = AccountOf(d, out string kind);
                if (account == null) throw new Failure(UserNotFound, "NO ACCOUNT GIVEN");
                return users.FirstOrDefault(u => (kind == "googleId" ? u.googleId : kind == "facebookId" ? u.facebookId : u.deviceId) == account);
            }

            public object Register(User _, JObject d)
            {
                if (FindAccount(d) != null) throw new Failure(AlreadyRegistered, "THIS ACCOUNT IS ALREADY REGISTERED");
                var user = new User
                {
                    id = users.Count + 1, name = string.IsNullOrEmpty((string)d["name"]) ? "Guest" + (users.Count + 1) : (string)d["name"],
                    email = (string)d["emailId"] ?? "", userType = (string)d["userType"] ?? "guest", facebookId = (string)d["facebookId"] ?? "",
                    googleId = (string)d["googleId"] ?? "", deviceId = (string)d["deviceId"] ?? "",
                };
                long now = Now();
                user.energy = new Energy { availableEnergy = MaxEnergy, lastRefillAt = now, nextRefillAt = now + (long)RefillEvery.TotalMilliseconds };
                foreach (var pick in StarterCards()) user.cards[pick.keyname] = new CardState { keyname = pick.keyname, gold = pick.gold, noOfCards = cardsRequired[1] };
                users.Add(user);
                return Login(user);
            }

            public object Login(User _, JObject d)
            {
                User user = FindAccount(d);
                if (user == null) throw new Failure(UserNotFound, "USER NOT FOUND");
                return Login(user);
            }

            object Login(User user)
            {
                user.token = Guid.NewGuid().ToString("N");
                return new { userProfile = Profile(user, true) };
            }

            // Two keepers, five batsmen, five bowlers and three all-rounders from the pool: enough for a team within the rules.
            IEnumerable<PoolEntry> StarterCards()
            {
                return pool.Where(p => p.role == "KEEPER").Take(2)
                    .Concat(pool.Where(p => p.role == "BATSMAN").Take(5))
                    .Concat(pool.Where(p => p.role == "BOWLER").Take(5))
                    .Concat(pool.Where(p => p.role == "ALL_ROUNDER").Take(3));
            }

            object Profile(User u, bool withToken)
            {
                return new
                {
                    userid = u.id.ToString(), email = u.email, name = u.name, userType = u.userType, facebookId = u.facebookId, xpPoints = u.xpPoints,
                    googleId = u.googleId, deviceId = u.deviceId, teamSkillPoints = u.strategy.teamSkillPoints, stars = u.stars,
                    access_token = withToken ? u.token : null,
                };
            }

            // ---- game data ----
            public object GameData(User u, JObject d)
            {
                var pending = d["matchResultRequest"] as JObject;
                if (pending != null && pending["match_id"] != null)
                {
                    try { ApplyResult(u, pending); }
                    catch (Failure) { }
                }
                Refill(u);
                return new
                {
                    gameData = new
                    {
                        userProfile = Profile(u, true),
                        metadata = new { stars = u.stars, energySystem = u.energy, currentLeagueName = leagues[u.league].name, isReferralBonusAvailable = u.referralRewards.Count > 0, wallet = Wallet(u) },
                        strategy = u.strategy,
                    }
                };
            }

            static object Wallet(User u) { return new { coins = u.coins }; }

            public object CardCollection(User u, JObject d) { return new { cards = u.cards.Values.Select(CardJson).ToArray() }; }

            // A card's stats are [value at its level, value at the top level]: factors the game applies to the player's own range.
            static object CardJson(CardState c)
            {
                float lo = c.gold ? 0.75f : 0.6f, hi = c.gold ? 1f : 0.85f;
                float v = (float)Math.Round(lo + (hi - lo) * (c.level - 1) / (MaxLevel - 1), 3);
                float[] stat() => new[] { v, hi };
                return new
                {
                    keyname = c.keyname, level = c.level, cardType = c.gold ? "gold" : "common", upgradeClass = "",
                    battingAccuracy = stat(), bowlingAccuracy = stat(), minPower = stat(), maxPower = stat(),
                    minBowlingSpeed = stat(), maxBowlingSpeed = stat(), minTurn = stat(), maxTurn = stat(),
                    skillPoints = SkillPoints(c), noOfCards = c.noOfCards, cost = c.gold ? goldCost : commonCost, cardsRequiredToUpgrade = cardsRequired,
                };
            }

            static int SkillPoints(CardState c) { return c.level * (c.gold ? 15 : 10); }

            public object Leagues(User u, JObject d)
            {
                var list = leagues.Select((l, i) => new
                {
                    l.name, l.promoteAt, l.demoteAt, l.reward, l.coinsPerMatch, l.cardsToBeUnlocked, l.starsLose, l.starsWin, l.starsTie,
                    l.energyToBeDeducted, isUnlocked = i <= u.league,
                }).ToArray();
                return new { leagueInfo = new { leagues = list, curentLeagueName = leagues[u.league].name } };
            }

            // ---- wallet, coin packs and bags ----
            public object CoinPacks(User u, JObject d) { return new { coinPacksInfo = new { coinPacks } }; }

            // Called after the store's purchase went through: credits the pack's coins.
            public object BuyCoins(User u, JObject d)
            {
                var pack = coinPacks.FirstOrDefault(p => p.productId == (string)d["productId"]);
                if (pack == null) throw new Failure(UnknownCoinPack, "UNKNOWN COIN PACK");
                if (!Prime31.GoogleIAB.TakePaidPurchase(pack.productId)) throw new Failure(UnknownCoinPack, "NO PAID PURCHASE OF THIS COIN PACK");
                u.coins += pack.noOfCoins;
                return new { wallet = Wallet(u) };
            }

            public object CricketBags(User u, JObject d) { return new { cricketBagsInfo = new { cricketBags = bags } }; }

            // A bag bought with coins, or a referral bag that a friend's install earned (free, with its coins).
            public object BuyCricketBag(User u, JObject d)
            {
                var bag = bags.FirstOrDefault(b => b.Id == (int?)d["cricketBagId"]);
                if (bag == null) throw new Failure(UnknownBag, "UNKNOWN BAG");
                if ((bool?)d["isReferralBonus"] == true)
                {
                    var reward = u.referralRewards.FirstOrDefault(r => r.receiverId == (int?)d["receiverId"] && r.unlockedBag == bag.Id);
                    if (reward == null) throw new Failure(NoReferralReward, "NO REFERRAL REWARD TO CLAIM");
                    u.referralRewards.Remove(reward);
                    u.coins += reward.coins;
                }
                else
                {
                    if (u.coins < bag.price) throw new Failure(NotEnoughCoins, "YOU DON'T HAVE SUFFICIENT COINS TO BUY THIS BAG");
                    u.coins -= bag.price;
                }
                var acquired = new List<object>();
                for (int i = 0; i < bag.noOfcards; i++)
                {
                    bool gold = random.Next(100) < bag.goldPercentage;
                    var kind = pool.Where(p => p.gold == gold).ToList();
                    if (kind.Count == 0) kind = pool;
                    if (kind.Count == 0) break;
                    var pick = kind[random.Next(kind.Count)];
                    if (u.cards.TryGetValue(pick.keyname, out var card)) card.noOfCards++;
                    else u.cards[pick.keyname] = card = new CardState { keyname = pick.keyname, gold = pick.gold };
                    acquired.Add(CardJson(card));
                }
                return new { cricketBagsRewardInfo = new { accquiredCards = acquired, wallet = Wallet(u) } };
            }

            // The next level costs cost[level] coins and cardsRequiredToUpgrade[level] cards of that player.
            public object UpgradeCard(User u, JObject d)
            {
                if (!u.cards.TryGetValue((string)d["keyname"] ?? "", out var card)) throw new Failure(CannotUpgrade, "CARD NOT IN YOUR COLLECTION");
                if (card.level >= MaxLevel) throw new Failure(CannotUpgrade, "THIS CARD IS ALREADY AT THE MAXIMUM LEVEL");
                int cost = (card.gold ? goldCost : commonCost)[card.level];
                int needed = cardsRequired[card.level];
                if (card.noOfCards < needed) throw new Failure(NotEnoughCards, "YOU DON'T HAVE SUFFICIENT CARDS TO UPGRADE");
                if (u.coins < cost) throw new Failure(NotEnoughCoinsToUpgrade, "YOU DON'T HAVE SUFFICIENT COINS TO UPGRADE");
                u.coins -= cost;
                card.noOfCards -= needed;
                card.level++;
                if (u.strategy.team != null && u.strategy.team.Contains(card.keyname)) u.strategy.teamSkillPoints = TeamSkill(u, u.strategy.team);
                return new { cardUpgradeInfo = new { card = CardJson(card), wallet = Wallet(u) } };
            }

            // ---- team ----
            public object UpdateTeam(User u, JObject d)
            {
                var s = (d["strategy"] as JObject ?? new JObject()).ToObject<Strategy>();
                string[] team = s.team ?? new string[0];
                string[] bowlers = s.bowlingOrder ?? new string[0];
                if (team.Length != 11) throw new Failure(TeamNotEleven, "YOUR TEAM MUST HAVE 11 PLAYERS");
                if (team.Distinct().Count() != team.Length || team.Any(k => k == null || !u.cards.ContainsKey(k)))
                    throw new Failure(CardNotInCollection, "EVERY PLAYER OF YOUR TEAM MUST BE A CARD OF YOUR COLLECTION");
                if (s.captain == null || !team.Contains(s.captain)) throw new Failure(CaptainNotInTeam, "YOUR CAPTAIN MUST BE IN YOUR TEAM");
                if (bowlers.Any(k => !team.Contains(k))) throw new Failure(CaptainNotInTeam, "YOUR BOWLERS MUST BE IN YOUR TEAM");
                u.strategy = new Strategy { team = team, bowlingOrder = bowlers, captain = s.captain, teamSkillPoints = TeamSkill(u, team) };
                return new { strategy = u.strategy };
            }

            static int TeamSkill(User u, string[] team) { return team.Sum(k => u.cards.TryGetValue(k, out var c) ? SkillPoints(c) : 0); }

            // ---- energy ----
            static long Now() { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }

            static void Refill(User u)
            {
                long now = Now();
                if (now < u.energy.nextRefillAt) return;
                u.energy.availableEnergy = Math.Max(u.energy.availableEnergy, u.energy.refillAmount);
                u.energy.lastRefillAt = now;
                u.energy.nextRefillAt = now + (long)RefillEvery.TotalMilliseconds;
            }

            public object UpdateEnergy(User u, JObject d)
            {
                Refill(u);
                if ((bool?)d["isRewarded"] == true) u.energy.availableEnergy++;
                return new { energySystem = u.energy };
            }

            // ---- matches ----
            public object MatchMaking(User u, JObject d)
            {
                if (u.strategy.team == null || u.strategy.team.Length != 11) throw new Failure(NoTeam, "CREATE YOUR TEAM FIRST");
                Refill(u);
                var league = leagues[u.league];
                if (u.energy.availableEnergy < league.energyToBeDeducted) throw new Failure(NotEnoughEnergy, "YOU DON'T HAVE ENOUGH ENERGY TO PLAY");
                u.energy.availableEnergy -= league.energyToBeDeducted;

                var opponent = users.Where(o => o != u && o.strategy.team != null && o.strategy.team.Length == 11)
                    .OrderBy(o => Math.Abs(o.stars - u.stars)).FirstOrDefault();
                object oppProfile; Strategy oppStrategy; object[] oppCards;
                if (opponent != null)
                {
                    oppProfile = Profile(opponent, false);
                    oppStrategy = opponent.strategy;
                    oppCards = opponent.strategy.team.Select(k => CardJson(opponent.cards[k])).ToArray();
                }
                else
                {
                    // No other player has a team yet: a computer team of level-one cards within the team rules.
                    var picks = pool.Where(p => p.role == "KEEPER").Reverse().Take(1)
                        .Concat(pool.Where(p => p.role == "BATSMAN").Reverse().Take(4))
                        .Concat(pool.Where(p => p.role == "ALL_ROUNDER").Reverse().Take(2))
                        .Concat(pool.Where(p => p.role == "BOWLER").Reverse().Take(4)).ToList();
                    var cards = picks.Select(p => new CardState { keyname = p.keyname, gold = p.gold }).ToList();
                    oppStrategy = new Strategy
                    {
                        team = picks.Select(p => p.keyname).ToArray(),
                        bowlingOrder = picks.Where(p => p.role == "BOWLER" || p.role == "ALL_ROUNDER").Select(p => p.keyname).ToArray(),
                        captain = picks.Count > 0 ? picks[0].keyname : null,
                        teamSkillPoints = cards.Sum(SkillPoints),
                    };
                    oppProfile = new { userid = "0", email = "", name = "Computer XI", userType = "bot", facebookId = "", xpPoints = 0, googleId = "", deviceId = "", teamSkillPoints = oppStrategy.teamSkillPoints, stars = u.stars };
                    oppCards = cards.Select(CardJson).ToArray();
                }
                var match = new OpenMatch { matchId = Guid.NewGuid().ToString(), opponentName = opponent != null ? opponent.name : "Computer XI" };
                u.matches[match.matchId] = match;
                string difficulty = u.league < 2 ? "EASY" : u.league < 4 ? "MEDIUM" : "HARD";
                return new
                {
                    matchMakingInfo = new
                    {
                        oppStrategy, oppTeamCards = oppCards, oppProfile, energySystem = u.energy,
                        pvpMatch = new { noOfOvers = 2, noOfWickets = 3, difficulty, result = "", matchId = match.matchId },
                    }
                };
            }

            public object MatchResult(User u, JObject d)
            {
                return new { matchResultResponse = ApplyResult(u, d["matchResultRequest"] as JObject ?? new JObject()) };
            }

            // A win or tie adds the league's stars and coins, a loss takes stars; enough stars promote, too few demote.
            object ApplyResult(User u, JObject r)
            {
                string matchId = (string)r["match_id"] ?? "";
                if (!u.matches.TryGetValue(matchId, out var match)) throw new Failure(MatchNotFound, "MATCH NOT FOUND");
                string status = (string)r["status"];
                if (status != "win" && status != "lost" && status != "tie") throw new Failure(InvalidResult, "INVALID MATCH RESULT");
                u.matches.Remove(matchId);

                var league = leagues[u.league];
                int oldStars = u.stars, coins = 0;
                if (status == "win") { u.stars += league.starsWin; coins = league.reward; u.stats.winMatches++; }
                else if (status == "lost") { u.stars = Math.Max(0, u.stars - league.starsLose); u.stats.loseMatches++; }
                else { u.stars += league.starsTie; coins = league.coinsPerMatch; u.stats.tieMatches++; }
                u.coins += coins;
                int oldLeague = u.league;
                if (u.league < leagues.Length - 1 && u.stars >= league.promoteAt) u.league++;
                else if (u.league > 0 && u.stars < league.demoteAt) u.league--;

                int runs = (int?)r["runsScored"] ?? 0;
                u.stats.totalMatches++;
                u.stats.totalRunsScored += runs;
                u.stats.totalFours += (int?)r["noOf4s"] ?? 0;
                u.stats.totalSixes += (int?)r["noOf6s"] ?? 0;
                u.stats.noOf50s += (int?)r["noOf50s"] ?? 0;
                u.stats.noOf100s += (int?)r["noOf100s"] ?? 0;
                u.history.Add(new HistoryEntry { userName = u.name, oppoName = match.opponentName, result = status });

                return new
                {
                    isRewardAvalable = coins > 0 || u.stars != oldStars,
                    matchResult = status,
                    wallet = new { coin = u.coins },
                    matchReward = new { coin = coins, stars = u.stars - oldStars },
                    leagueReward = new
                    {
                        isAvailable = u.league != oldLeague, leagueName = leagues[u.league].name,
                        reward = new { energy = 0, coins = 0, unlockedCardsInfo = leagues[u.league].cardsToBeUnlocked },
                    },
                    stars = u.stars,
                };
            }

            // ---- leaderboard, stats, history ----
            public object Leaderboard(User u, JObject d)
            {
                int limit = (int?)d["limit"] ?? 50;
                var ranked = users.OrderByDescending(o => o.stars).ThenBy(o => o.id)
                    .Select((o, i) => new { user = o, entry = new { userId = o.id.ToString(), stars = o.stars, rank = i + 1, name = o.name, currentLeagueName = leagues[o.league].name } }).ToList();
                return new
                {
                    leaderboardInfo = new
                    {
                        leaderboard = ranked.Take(Math.Max(0, limit)).Select(x => x.entry).ToArray(),
                        userRank = ranked.First(x => x.user == u).entry,
                    }
                };
            }

            public object Stats(User u, JObject d) { return new { stats = u.stats }; }

            public object History(User u, JObject d) { return new { historyMatches = u.history.ToArray() }; }

            // ---- referrals ----
            public object ReferralInfo(User u, JObject d)
            {
                return new { ReferralSystem = new { referId = u.id.ToString(), referralRewardInfo = new { isAvailable = u.referralRewards.Count > 0, reward = u.referralRewards } } };
            }

            // This player installed through senderId's link: the sender earns coins and a bag.
            public object ReferralReceiver(User u, JObject d)
            {
                var sender = users.FirstOrDefault(o => o.id.ToString() == (string)d["senderId"] && o != u);
                if (sender == null || u.referredBy != 0) throw new Failure(NoReferralReward, "INVALID REFERRAL");
                u.referredBy = sender.id;
                sender.referralRewards.Add(new Reward { energy = 0, coins = 100, unlockedBag = bags[0].Id, receiverName = u.name, receiverId = u.id });
                return new { };
            }

            public object ReferralBonus(User u, JObject d)
            {
                return new { referralBonus = new { isAvailable = u.referralRewards.Count > 0, totalReferrals = users.Count(o => o.referredBy == u.id), reward = u.referralRewards } };
            }
        }
    }
}
