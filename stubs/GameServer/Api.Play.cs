// Stand-in for the game's servers: the endpoints for missions and PvP battles.
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvorio.GProject.Client.Messages;
using Ixvorio.GProject.Client.Models;

namespace GameServerStub
{
    public partial class Api
    {
        private readonly Dictionary<long, (long nonce, EndMissionResult res)> ends = new Dictionary<long, (long, EndMissionResult)>();

        private PointMaster Point(long id) => M.Get<PointMaster>("point_master").FirstOrDefault(p => p.PointMasterId == id);

        /// <summary>UserMission.CanChallenge (1 no, 2 yes): a point opens first in the point order (no point names it next) or once a point that names it is cleared.</summary>
        private bool Opened(PlayerState p, long id)
        {
            var before = M.Get<PointMaster>("point_master").Where(x => (x.NextPoint ?? "").Split('/').Contains("" + id)).ToArray();
            return before.Length == 0 || before.Any(x => p.Count("clear" + x.PointMasterId) > 0);
        }

        public AllMissionList GetAllMission(Call c) => new AllMissionList
        {
            WorldMasterList = M.Get<WorldMaster>("world_master"),
            BlockMasterList = M.Get<BlockMaster>("block_master"),
            AreaMasterList = M.Get<AreaMaster>("area_master"),
            PointMasterList = M.Get<PointMaster>("point_master"),
            OpenEventPointMasterList = new PointMaster[0],
            OpenEventAreaMasterList = new AreaMaster[0],
            EventPointList = new long[0],
            UserMissionList = M.Get<PointMaster>("point_master").Select(p => new UserMission { UserId = c.Player.User.UserId, PointMasterId = p.PointMasterId, CanChallenge = Opened(c.Player, p.PointMasterId) ? 2 : 1, ClearCount = (int)c.Player.Count("clear" + p.PointMasterId) }).ToArray(),
            EventMasterList = new EventMissionMaster[0],
            PointEventMaster = M.Get<PointEventMaster>("point_event_master").Where(e => e.StartDate <= DateTime.Now && DateTime.Now < e.EndDate).ToArray(),
            AreaEventMaster = new AreaEventMaster[0],
        };

        /// <summary>The point's stamina after its running stamina events (type 1), each taking its Param per cent off, as Scene2_2 shows it.</summary>
        private int StCost(PointMaster point) => (int)(point.St * M.Get<PointEventMaster>("point_event_master")
            .Where(e => e.PointMasterId == point.PointMasterId && e.EventType == 1 && e.StartDate <= DateTime.Now && DateTime.Now < e.EndDate)
            .Aggregate(1d, (rate, e) => rate * (1d - e.Param / 100d)));

        /// <summary>Index of a weighted pick among the weights, or -1 when none is positive.</summary>
        private int Pick(IList<int> weights)
        {
            var r = random.Next(Math.Max(1, weights.Sum(w => Math.Max(0, w))));
            for (var i = 0; i < weights.Count; i++)
                if (weights[i] > 0 && (r -= weights[i]) < 0) return i;
            return -1;
        }

        /// <summary>
        /// The point's waves as the client decodes them: "sub-main", waves split by '#', three slots by ','. Each front row
        /// (isFront 1) is a main wave and the rear row of the same wave its sub wave. Up to max times, with rate per cent,
        /// one more enemy drops a stamina (or G-opal) point, picked by its weight.
        /// </summary>
        public Dictionary<string, object> StartMission(Call c)
        {
            var p = c.Player;
            var point = Point(c.Long("pointMasterId")) ?? throw new ApiException("start mission point_master_id error");
            var ids = c.Arg<long[]>("kaijuIds") ?? new long[0];
            if (ids.Length == 0) throw new ApiException("start mission error on attackKaiju");
            // "userId,kaijuId" pairs split by '#': the kaiju must be a friend's, and that friend free to help.
            var helpers = new Dictionary<long, long>();
            foreach (var pair in (c.Arg<string>("friendUserIdsKaijuIds") ?? "").Split('#', StringSplitOptions.RemoveEmptyEntries).Select(x => x.Split(',')))
            {
                var friend = pair.Length == 2 && long.TryParse(pair[0], out var uid) && p.Friends.TryGetValue(uid, out var f) && (f.Status == 1 || f.Status == 2) ? S.ByUserId(uid) : null;
                if (friend == null || !long.TryParse(pair[1], out var kid) || friend.Kaiju.All(k => k.KaijuId != kid)) throw new ApiException("start mission error on friends");
                if (HelperTime(p, friend.User.UserId) > DateTime.Now) throw new ApiException("start mission friend time error");
                helpers[kid] = friend.User.UserId;
            }
            if (ids.Any(id => id != 0 && !helpers.ContainsKey(id) && p.Kaiju.All(k => k.KaijuId != id))) throw new ApiException("start mission monster_id error");
            if (p.User.UserStatus.St < StCost(point)) throw new ApiException("start mission under st");
            var rows = M.Get<WaveMaster>("wave_master").Where(w => w.WaveGroupId == point.WaveGroupId).ToArray();
            var fronts = rows.Where(w => w.IsFront != 0).OrderBy(w => w.Wave).ToArray();
            EnemyMaster[] Slots(WaveMaster w) => (w == null ? new EnemyMaster[0] : M.Get<EnemyMaster>("enemy_master").Where(e => e.EnemyGroupId == w.EnemyGroupId).Take(3)).Concat(new EnemyMaster[3]).Take(3).ToArray();
            var slots = fronts.SelectMany(f => Slots(rows.FirstOrDefault(w => w.IsFront == 0 && w.Wave == f.Wave))).Concat(fronts.SelectMany(Slots)).ToArray();
            long[] Drops(int rate, int max, Func<EnemyMaster, int> weight)
            {
                var flags = new long[slots.Length];
                for (var i = 0; i < max; i++)
                {
                    if (random.Next(100) >= rate) continue;
                    var j = Pick(slots.Select((e, k) => e == null || flags[k] != 0 ? 0 : weight(e)).ToList());
                    if (j >= 0) flags[j] = 1;
                }
                return flags;
            }
            string Encode(IEnumerable<long> values)
            {
                var v = values.ToArray();
                string Side(int side) => string.Join("#", fronts.Select((_, w) => string.Join(",", v.Skip(side * v.Length / 2 + w * 3).Take(3))));
                return Side(0) + "-" + Side(1);
            }
            var st = Drops(point.DropStRate, point.DropStMax, e => e.StWeight);
            var gold = Drops(point.DropGoldPointRate, point.DropGoldPointMax, e => e.GoldPointWeight);
            var objects = M.Get<DestroyObjectWeightMaster>("destroy_object_weight_master").Where(w => w.DestroyObjectGroupId == point.DestroyObjectGroupId).ToArray();
            var pick = Pick(objects.Select(w => w.Weight).ToList());
            p.MissionPoint = point.PointMasterId;
            foreach (var h in helpers.Values) p.HelperLimits[h] = DateTime.Now.Add(HelperWait);
            return p.Mission = new Dictionary<string, object>
            {
                ["waveMonsterIds"] = Encode(slots.Select(e => e?.EnemyMasterId ?? 0)),
                ["waveEnemyMoneyPoints"] = Encode(slots.Select(e => (long)(e?.MoneyPoint ?? 0))),
                ["waveEnemyMonsterExps"] = Encode(slots.Select(e => (long)(e?.ExpMonster ?? 0))),
                ["waveEnemySt"] = Encode(st),
                ["waveEnemyGoldPoint"] = Encode(gold),
                ["destroyFlag"] = point.DestroyModeRate > 0 && pick >= 0 ? 1L : 0L,
                ["destoryObjectMasterId"] = pick >= 0 ? objects[pick].DestroyObjectMasterId : 0L,
                ["destroyTime"] = 30L,
                ["monsterExp"] = (long)slots.Sum(e => e?.ExpMonster ?? 0),
                ["goldPoint"] = gold.Sum(),
                ["st"] = st.Sum(),
                ["moneyPoint"] = (long)slots.Sum(e => e?.MoneyPoint ?? 0),
                ["dropRewardGroupMasterId"] = point.DropGroupId,
                ["userExp"] = (long)point.ExpUser,
            };
        }

        public ResultMassage ConfirmMission(Call c)
        {
            var p = c.Player;
            if (p.MissionPoint == null) throw new ApiException("confirm mission not start mission");
            var st = Point(p.MissionPoint.Value) is PointMaster point ? StCost(point) : 0;
            if (p.User.UserStatus.St < st) throw new ApiException("confirm mission under st");
            p.User.UserStatus.St -= st;
            return Ok;
        }

        public ResultMassage ContinueMission(Call c)
        {
            var p = c.Player;
            if (p.MissionPoint == null || p.MissionPoint != c.Long("pointMasterId")) throw new ApiException("mission continue error");
            // A continue costs the 10 G-opals BattleController's dialog names.
            if (p.User.UserStatus.GoldPoint < 10) throw new ApiException("mission continue under gold_point");
            p.User.UserStatus.GoldPoint -= 10;
            p.User.UserMissionContinue = new UserMissionContinue { UserId = p.User.UserId, PointMasterId = p.MissionPoint.Value, Wave = c.Arg<int>("wave"), MissionContinueData = c.Arg<string>("missionContinueData"), Created = DateTime.Now };
            return Ok;
        }

        private RewardItemMaster[] Rewards(long group) => M.Get<RewardItemMaster>("reward_item_master").Where(r => r.RewardGroupMasterId == group).ToArray();

        public RewardItemMaster[] ClearMission(Call c)
        {
            var p = c.Player;
            var ids = c.Arg<long[]>("userKaijuIds") ?? new long[0];
            var exps = c.Arg<int[]>("kaijuGetExps") ?? new int[0];
            for (var i = 0; i < ids.Length && i < exps.Length; i++)
            {
                var k = p.Kaiju.FirstOrDefault(x => x.KaijuId == ids[i]);
                if (k != null) k.Exp += exps[i];
            }
            GainExp(p, c.Long("userGetExp"));
            p.User.UserStatus.MoneyPoint += c.Long("getMoneyPoint");
            p.Count("clear" + c.Long("pointId"), 1);
            p.Set("point").Add(c.Long("pointId"));
            p.MissionPoint = null;
            p.User.UserMissionContinue = null;
            var rewards = Rewards(c.Long("dropId"));
            foreach (var r in rewards) Give(p, r.ItemMasterId, r.ItemNum, r.Param1, r.Param2);
            return rewards;
        }

        public RewardItemMaster[] GetDestroyReword(Call c)
        {
            c.Player.User.UserStatus.MoneyPoint += c.Long("getMoneyPoint");
            var rewards = Rewards(c.Long("dropId"));
            foreach (var r in rewards) Give(c.Player, r.ItemMasterId, r.ItemNum, r.Param1, r.Param2);
            return rewards;
        }

        /// <summary>A wave string ("sub-main", '#', ',') as one list of slots: the sub waves' then the main waves'.</summary>
        private static long[] Flat(object waves) => ((string)waves ?? "").Split('-', '#', ',').Select(x => long.TryParse(x, out var v) ? v : 0).ToArray();

        /// <summary>
        /// A clear credits the enemies that enemyIsDead names (money, each party kaiju's exp, dropped stamina and G-opals),
        /// the point's user exp and its drop group. A loss credits what the lose screen shows: 5% of the mission's money, and
        /// the kaiju exp of MonsterController.GetExpOnLose (5% of the cleared waves' money and the dead enemies' exp of the wave lost in).
        /// </summary>
        public EndMissionResult EndMission16(Call c)
        {
            var p = c.Player;
            // A resend with the same nonce gets the first answer again and grants nothing twice.
            if (ends.TryGetValue(p.User.UserId, out var last) && last.nonce == c.Long("nonce")) return last.res;
            var point = p.MissionPoint is long id ? Point(id) : null;
            var res = new EndMissionResult { resMission = new Dictionary<string, long>(), resDestroy = new Dictionary<string, long>(), missionOverLimitItemIds = new List<long>(), destroyOverLimitItemIds = new List<long>() };
            if (point != null && p.Mission != null)
            {
                var s = p.User.UserStatus;
                var dead = Flat(c.Arg<string>("enemyIsDead"));
                var enemies = Flat(p.Mission["waveMonsterIds"]);
                var money = Flat(p.Mission["waveEnemyMoneyPoints"]);
                var exps = Flat(p.Mission["waveEnemyMonsterExps"]);
                long Dead(long[] values) => values.Where((v, i) => i < dead.Length && dead[i] == 1 && enemies[i] != 0).Sum();
                long kaijuExp;
                if (c.Arg<bool>("isMissionCleared"))
                {
                    var before = p.User.Level;
                    GainExp(p, point.ExpUser);
                    res.resMission["beforeLevel"] = before;
                    res.resMission["afterLevle"] = p.User.Level;
                    res.IsOverLevelUp = p.User.Level > before;
                    kaijuExp = Dead(exps);
                    s.MoneyPoint += Dead(money);
                    s.St += (int)Dead(Flat(p.Mission["waveEnemySt"]));
                    s.GoldPoint += (int)Dead(Flat(p.Mission["waveEnemyGoldPoint"]));
                    p.Count("clear" + point.PointMasterId, 1);
                    p.Count("dayClear" + Today, 1);
                    p.Set("dayCleared" + Today).Add(point.PointMasterId);
                    res.resMission["rewardGroupMasterId"] = point.DropGroupId;
                    res.missionOverLimitItemIds = Grant(p, point.DropGroupId);
                }
                else
                {
                    s.MoneyPoint += (long)((long)p.Mission["moneyPoint"] * 0.05f);
                    // The wave lost in: the first with a main enemy alive; the main slots are the second half.
                    int half = enemies.Length / 2, waves = half / 3;
                    var wave = Enumerable.Range(0, waves).FirstOrDefault(w => Enumerable.Range(half + w * 3, 3).Any(i => enemies[i] != 0 && (i >= dead.Length || dead[i] != 1)), waves - 1);
                    long lost = 0;
                    for (var i = 0; wave > 0 && i < wave * 3; i++)
                    {
                        if (enemies[half + i] == 0) continue;
                        lost += exps[half + i];
                        if (enemies[i] != 0) lost += exps[i];
                    }
                    foreach (var i in new[] { 0, half }.SelectMany(side => Enumerable.Range(side + wave * 3, 3)))
                        if (wave > 0 && enemies[i] != 0 && i < dead.Length && dead[i] == 1) lost += exps[i];
                    kaijuExp = (long)(lost * 0.05f);
                }
                var ids = c.Arg<long[]>("kaijuIds") ?? new long[0];
                foreach (var k in p.Kaiju.Where(k => ids.Contains(k.KaijuId))) k.Exp += kaijuExp;
            }
            p.MissionPoint = null;
            p.Mission = null;
            p.User.UserMissionContinue = null;
            ends[p.User.UserId] = (c.Long("nonce"), res);
            return res;
        }

        public long EndDestroyModeTutorial(Call c)
        {
            if (!c.Player.Set("tutorial").Add(1)) throw new ApiException("end destroy tutorial not add");
            c.Player.User.UserDestroyModeTutorial = new UserDestroyModeTutorial { UserId = c.Player.User.UserId };
            // One G-opal a win, granted directly.
            c.Player.User.UserStatus.GoldPoint += c.Arg<int>("numDestroyWin");
            return c.Arg<int>("numDestroyWin");
        }

        private void GainExp(PlayerState p, long exp)
        {
            var s = p.User.UserStatus;
            s.Exp += exp;
            var levels = M.Get<PlayerLevelMaster>("player_level_master").Where(l => l.Exp <= s.Exp).ToArray();
            if (levels.Length == 0) return;
            var top = levels.OrderBy(l => l.Level).Last();
            if (top.Level <= p.User.Level) return;
            p.User.Level = top.Level;
            s.MaxSt = top.St;
            s.St = Math.Max(s.St, top.St);
        }

        private List<long> Deck(PlayerState p, int type) => p.Decks.TryGetValue(type, out var d) ? d : p.Kaiju.Take(3).Select(k => k.KaijuId).ToList();

        public long CheckSetDeck(Call c) => c.Player.Decks.ContainsKey(1) ? 1 : 0;

        /// <summary>The deck by position; empty slots (id 0) come as entries without a monster unless dropped.</summary>
        private PvpConfirmList Confirm(PlayerState p, List<long> ids, bool dropEmpty) => new PvpConfirmList
        {
            KaijuDatas = ids.Select((id, i) => new PvpConfirmResult
            {
                userKaijuId = id,
                userKaiju = p.Kaiju.FirstOrDefault(k => k.KaijuId == id),
                userKaijuSkillLevel = p.SkillLevels.Where(s => s.UserKaijuId == id).ToArray(),
                position = i,
            }).Where(r => !dropEmpty || r.userKaiju != null).ToArray(),
        };

        public PvpConfirmList GetDeck(Call c)
        {
            var p = S.ByUserId(c.Long("userId")) ?? throw new ApiException("user_id error");
            return Confirm(p, Deck(p, c.Arg<int>("deckType")), false);
        }

        public ResultMassage SetDeck(Call c)
        {
            var ids = c.Arg<List<long>>("kaijuIds") ?? new List<long>();
            if (ids.All(id => id <= 0)) throw new ApiException("set deck error on kaijuIds");
            foreach (var id in ids.Where(id => id > 0)) c.Player.FindKaiju(id);
            c.Player.Decks[c.Arg<int>("deckType")] = ids.Select(id => Math.Max(id, 0)).ToList();
            return Ok;
        }

        public PvpConfirmList StartPvp(Call c)
        {
            if (!M.Get<PvpMaster>("pvp_master").Any(m => m.StartTime <= DateTime.Now && DateTime.Now <= m.EndTime)) throw new ApiException("start pvp not start pvp");
            var enemy = S.ByUserId(c.Long("enemyUserId")) ?? throw new ApiException("start pvp user_id error");
            var ids = (c.Arg<List<long>>("kaijuIds") ?? new List<long>()).Where(id => id > 0).ToList();
            if (ids.Count == 0) throw new ApiException("start pvp error on attackKaiju");
            foreach (var id in ids) c.Player.FindKaiju(id);
            c.Player.PvpEnemy = enemy.User.UserId;
            c.Player.Set("pvpFought").Add(enemy.User.UserId);
            return Confirm(enemy, Deck(enemy, c.Arg<int>("deckType")), true);
        }

        public ResultMassage ConfirmPvp(Call c)
        {
            var s = c.Player.User.UserStatus;
            if (c.Player.PvpEnemy == null) throw new ApiException("confirm pvp not start pvp");
            if (s.PvpSt < 1) throw new ApiException("confirm pvp under pvp_st");
            s.PvpSt--;
            return Ok;
        }

        /// <summary>Counts the result for both sides and clears the achievements the wins reach.</summary>
        public EndPvpResult EndPvp(Call c)
        {
            var p = c.Player;
            var enemy = (p.PvpEnemy is long e ? S.ByUserId(e) : null) ?? throw new ApiException("end pvp not start pvp");
            var win = c.Arg<int>("isWin") != 0;
            p.Count(win ? "WinCount" : "LoseCount", 1);
            p.Count(win ? "DayWinCount" : "DayLoseCount", 1);
            enemy.Count(win ? "DefenceLoseCount" : "DefenceWinCount", 1);
            enemy.Count(win ? "DefenceDayLoseCount" : "DefenceDayWinCount", 1);
            p.PvpEnemy = null;
            foreach (var a in M.Get<AchievementPvpMaster>("achievement_pvp_master").Where(a => a.AchievementCount <= p.Count(a.AchievementIsDay != 0 ? "DayWinCount" : "WinCount")))
                p.Set(PvpKinds[Math.Clamp(a.AchievementTabType, 1, 3) - 1] + "Clear").Add(a.AchievementPvpMasterId);
            var before = p.User.Level;
            // A win gives the exp of the user's band (pvp_matching_master: the rankings that hold the user's place by wins)
            // and one of the band's bonus groups (pvp_bonus_master), drawn by weight.
            var rank = 1 + S.Users.Values.Count(u => u.Counts.GetValueOrDefault("WinCount") > p.Count("WinCount"));
            var band = win ? M.Get<PvpMatchingMaster>("pvp_matching_master").FirstOrDefault(m => m.StartRanking <= rank && rank <= m.EndRanking) : null;
            var bonus = M.Get<PvpBonusMaster>("pvp_bonus_master").Where(b => band != null && b.PvpMatchingGroup == band.PvpMatchingGroup).ToArray();
            var pick = Pick(bonus.Select(b => b.BonusWeight).ToList());
            var group = pick >= 0 ? bonus[pick].RewardGroupMasterId : 0;
            GainExp(p, band?.ExpUser ?? 0);
            return new EndPvpResult
            {
                BeforeLevel = before, AfterLevle = p.User.Level, IsOverLevelUp = p.User.Level > before, ExpUser = band?.ExpUser ?? 0,
                RewardGroupMasterId = group, OverLimitItemIds = group == 0 ? new List<long>() : Grant(p, group),
                WinCount = (int)p.Count("WinCount"), LoseCount = (int)p.Count("LoseCount"), DayWinCount = (int)p.Count("DayWinCount"), DayLoseCount = (int)p.Count("DayLoseCount"),
            };
        }

        /// <summary>The player's opponents, drawn again once the list is 60 minutes old (or on a paid update).</summary>
        public PvpMatchingUserList GetMatchingUserList(Call c)
        {
            var p = c.Player;
            if (p.Matching.Count == 0 || p.MatchingTime.AddMinutes(60) <= DateTime.Now) DrawMatching(p);
            var kaiju = M.Get<KaijuMaster>("kaiju_master");
            return new PvpMatchingUserList
            {
                Friends = p.Matching.Select(S.ByUserId).Where(u => u != null).Select(u => new PvpMatchingUserResult
                {
                    user = u.User, kaijuFavoriteId = u.Favorite, kaijuFavoriteData = u.Kaiju.FirstOrDefault(k => k.KaijuId == u.Favorite),
                    kaijuSkillLevel = u.SkillLevels.Where(s => s.UserKaijuId == u.Favorite).ToArray(), UserViewId = u.User.UserViewId,
                    PartyPoint = Deck(u, 1).Select(id => u.Kaiju.FirstOrDefault(k => k.KaijuId == id)).Where(k => k != null)
                        .Select(k => kaiju.FirstOrDefault(m => m.KaijuMasterId == k.KaijuMasterId)).Sum(m => m == null ? 0 : m.Attack + m.Defense + m.Hp),
                    WinCount = (int)u.Count("WinCount"), LoseCount = (int)u.Count("LoseCount"),
                    DefenceWinCount = (int)u.Count("DefenceWinCount"), DefenceLoseCount = (int)u.Count("DefenceLoseCount"),
                    ListUpdateTime = p.MatchingTime, missionLimitTime = p.MatchingTime.AddMinutes(60), IsBattled = p.Set("pvpFought").Contains(u.User.UserId),
                }).ToArray(),
            };
        }

        private void DrawMatching(PlayerState p)
        {
            p.Matching.Clear();
            p.Matching.AddRange(S.Users.Values.Where(u => u != p).OrderBy(_ => random.Next()).Take(5).Select(u => u.User.UserId));
            p.MatchingTime = DateTime.Now;
            p.Set("pvpFought").Clear();
        }

        public PvpMatchingUserList UpdateMatchingUserList(Call c)
        {
            var s = c.Player.User.UserStatus;
            if (s.GoldPoint < 5) throw new ApiException("short gold point");
            s.GoldPoint -= 5;
            DrawMatching(c.Player);
            return GetMatchingUserList(c);
        }

        private static readonly string[] HistoryKeys = { "WinCount", "LoseCount", "DayWinCount", "DayLoseCount", "DefenceWinCount", "DefenceLoseCount", "DefenceDayWinCount", "DefenceDayLoseCount" };

        private static Dictionary<string, int> History(PlayerState p) => HistoryKeys.ToDictionary(k => k, k => (int)p.Count(k));

        public Dictionary<string, int> GetPvpHistory(Call c) => History(c.Player);

        public UserPvpHistoryData GetPvpHistoryAndUserData(Call c)
        {
            var enemy = S.ByUserId(c.Long("enemyUserId")) ?? throw new ApiException("user_id error");
            var data = Newtonsoft.Json.Linq.JObject.FromObject(History(enemy)).ToObject<UserPvpHistoryData>();
            data.User = enemy.User;
            return data;
        }

        /// <summary>Achievement id sets per tab type 1–3: "pvp" (total), "pvpDay", "pvpEvent"; +"Clear" when reached, +"Added" when claimed.</summary>
        private static readonly string[] PvpKinds = { "pvp", "pvpDay", "pvpEvent" };

        private List<long> NotAdded(Call c, string kind) => c.Player.Set(kind + "Clear").Except(c.Player.Set(kind + "Added")).ToList();

        public List<long> GetClearAchievementPvpMasterIds(Call c) => c.Player.Set("pvpAdded").ToList();
        public List<long> GetClearDayAchievementPvpMasterIds(Call c) => c.Player.Set("pvpDayAdded").ToList();
        public List<long> GetClearEventAchievementPvpMasterIds(Call c) => c.Player.Set("pvpEventAdded").ToList();
        public List<long> GetNotAddBonusAchievementPvpMasterIds(Call c) => NotAdded(c, "pvp");
        public List<long> GetNotAddDayBonusAchievementPvpMasterIds(Call c) => NotAdded(c, "pvpDay");
        public List<long> GetNotAddEventBonusAchievementPvpMasterIds(Call c) => NotAdded(c, "pvpEvent");
        public ResultMassage AddPvpAchievement(Call c) => AddAchieved(c, "pvp");
        public ResultMassage AddPvpDayAchievement(Call c) => AddAchieved(c, "pvpDay");
        public ResultMassage AddPvpEventAchievement(Call c) => AddAchieved(c, "pvpEvent");

        private ResultMassage AddAchieved(Call c, string kind)
        {
            var ids = c.Arg<List<long>>("achievementIds") ?? new List<long>();
            if (ids.Except(NotAdded(c, kind)).Any()) throw new ApiException("achievement not clear");
            foreach (var id in ids)
                if (c.Player.Set(kind + "Added").Add(id))
                    Present(c.Player, M.Get<AchievementPvpMaster>("achievement_pvp_master").FirstOrDefault(a => a.AchievementPvpMasterId == id)?.RewardGroupMasterId ?? 0);
            return Ok;
        }
    }
}
