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
        private PointMaster Point(long id) => M.Get<PointMaster>("point_master").FirstOrDefault(p => p.PointMasterId == id);

        public AllMissionList GetAllMission(Call c) => new AllMissionList
        {
            WorldMasterList = M.Get<WorldMaster>("world_master"),
            BlockMasterList = M.Get<BlockMaster>("block_master"),
            AreaMasterList = M.Get<AreaMaster>("area_master"),
            PointMasterList = M.Get<PointMaster>("point_master"),
            OpenEventPointMasterList = new PointMaster[0],
            OpenEventAreaMasterList = new AreaMaster[0],
            EventPointList = new long[0],
            UserMissionList = M.Get<PointMaster>("point_master").Select(p => new UserMission { UserId = c.Player.User.UserId, PointMasterId = p.PointMasterId, CanChallenge = 1, ClearCount = (int)c.Player.Count("clear" + p.PointMasterId) }).ToArray(),
            EventMasterList = new EventMissionMaster[0],
            PointEventMaster = new PointEventMaster[0],
            AreaEventMaster = new AreaEventMaster[0],
        };

        /// <summary>The point's waves as the client decodes them: "sub-main", waves split by '#', three slots by ','.</summary>
        public Dictionary<string, object> StartMission(Call c)
        {
            var p = c.Player;
            var point = Point(c.Long("pointMasterId")) ?? throw new ApiException("start mission point_master_id error");
            var ids = c.Arg<long[]>("kaijuIds") ?? new long[0];
            if (ids.Length == 0) throw new ApiException("start mission error on attackKaiju");
            if (ids.Any(id => id != 0 && p.Kaiju.All(k => k.KaijuId != id))) throw new ApiException("start mission monster_id error");
            if (p.User.UserStatus.St < point.St) throw new ApiException("start mission under st");
            var waves = M.Get<WaveMaster>("wave_master").Where(w => w.WaveGroupId == point.WaveGroupId && w.IsFront != 0).OrderBy(w => w.Wave)
                .Select(w => M.Get<EnemyMaster>("enemy_master").Where(e => e.EnemyGroupId == w.EnemyGroupId).Take(3).ToArray()).ToArray();
            string Encode(Func<EnemyMaster, long> f) => string.Join("#", waves.Select(_ => "0,0,0")) + "-" +
                string.Join("#", waves.Select(w => string.Join(",", w.Select(f).Concat(new long[3]).Take(3))));
            p.MissionPoint = point.PointMasterId;
            var all = waves.SelectMany(w => w).ToArray();
            return new Dictionary<string, object>
            {
                ["waveMonsterIds"] = Encode(e => e.EnemyMasterId),
                ["waveEnemyMoneyPoints"] = Encode(e => e.MoneyPoint),
                ["waveEnemyMonsterExps"] = Encode(e => e.ExpMonster),
                ["waveEnemySt"] = Encode(e => 0),
                ["waveEnemyGoldPoint"] = Encode(e => 0),
                ["destroyFlag"] = point.DestroyModeRate > 0 ? 1L : 0L,
                ["destoryObjectMasterId"] = M.Get<DestroyObjectMaster>("destroy_object_master").FirstOrDefault()?.DestroyObjectMasterId ?? 0L,
                ["destroyTime"] = 30L,
                ["monsterExp"] = (long)all.Sum(e => e.ExpMonster),
                ["goldPoint"] = 0L,
                ["st"] = 0L,
                ["moneyPoint"] = (long)all.Sum(e => e.MoneyPoint),
                ["dropRewardGroupMasterId"] = point.DropGroupId,
                ["userExp"] = (long)point.ExpUser,
            };
        }

        public ResultMassage ConfirmMission(Call c)
        {
            var p = c.Player;
            if (p.MissionPoint == null) throw new ApiException("confirm mission not start mission");
            var st = Point(p.MissionPoint.Value)?.St ?? 0;
            if (p.User.UserStatus.St < st) throw new ApiException("confirm mission under st");
            p.User.UserStatus.St -= st;
            return Ok;
        }

        public ResultMassage ContinueMission(Call c)
        {
            var p = c.Player;
            if (p.MissionPoint == null || p.MissionPoint != c.Long("pointMasterId")) throw new ApiException("mission continue error");
            if (p.User.UserStatus.GoldPoint < 1) throw new ApiException("mission continue under gold_point");
            p.User.UserStatus.GoldPoint--;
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

        public EndMissionResult EndMission16(Call c)
        {
            var p = c.Player;
            var point = p.MissionPoint is long id ? Point(id) : null;
            var res = new EndMissionResult { resMission = new Dictionary<string, long>(), resDestroy = new Dictionary<string, long>(), missionOverLimitItemIds = new List<long>(), destroyOverLimitItemIds = new List<long>() };
            if (c.Arg<bool>("isMissionCleared") && point != null)
            {
                var before = p.User.Level;
                GainExp(p, point.ExpUser);
                res.IsOverLevelUp = p.User.Level > before;
                p.Count("clear" + point.PointMasterId, 1);
                res.resMission["rewardGroupMasterId"] = point.DropGroupId;
                foreach (var r in Rewards(point.DropGroupId)) Give(p, r.ItemMasterId, r.ItemNum, r.Param1, r.Param2);
            }
            p.MissionPoint = null;
            return res;
        }

        public long EndDestroyModeTutorial(Call c)
        {
            if (!c.Player.Set("tutorial").Add(1)) throw new ApiException("end destroy tutorial not add");
            c.Player.User.UserDestroyModeTutorial = new UserDestroyModeTutorial { UserId = c.Player.User.UserId };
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

        public long CheckSetDeck(Call c) => c.Player.Decks.Count > 0 ? 1 : 0;

        private PvpConfirmList Confirm(PlayerState p, List<long> ids) => new PvpConfirmList
        {
            KaijuDatas = ids.Select((id, i) => new PvpConfirmResult
            {
                userKaijuId = id,
                userKaiju = p.Kaiju.FirstOrDefault(k => k.KaijuId == id),
                userKaijuSkillLevel = p.SkillLevels.Where(s => s.UserKaijuId == id).ToArray(),
                position = i,
            }).Where(r => r.userKaiju != null).ToArray(),
        };

        public PvpConfirmList GetDeck(Call c)
        {
            var p = S.ByUserId(c.Long("userId")) ?? throw new ApiException("user_id error");
            return Confirm(p, Deck(p, c.Arg<int>("deckType")));
        }

        public ResultMassage SetDeck(Call c)
        {
            var ids = c.Arg<List<long>>("kaijuIds") ?? new List<long>();
            foreach (var id in ids) c.Player.FindKaiju(id);
            c.Player.Decks[c.Arg<int>("deckType")] = ids;
            return Ok;
        }

        public PvpConfirmList StartPvp(Call c)
        {
            var enemy = S.ByUserId(c.Long("enemyUserId")) ?? throw new ApiException("user_id error");
            c.Player.PvpEnemy = enemy.User.UserId;
            return Confirm(enemy, Deck(enemy, c.Arg<int>("deckType")));
        }

        public ResultMassage ConfirmPvp(Call c)
        {
            var s = c.Player.User.UserStatus;
            if (s.PvpSt < 1) throw new ApiException("confirm pvp under pvp_st");
            s.PvpSt--;
            return Ok;
        }

        public EndPvpResult EndPvp(Call c)
        {
            var p = c.Player;
            var win = c.Arg<int>("isWin") != 0;
            p.Count(win ? "WinCount" : "LoseCount", 1);
            p.Count(win ? "DayWinCount" : "DayLoseCount", 1);
            var enemy = p.PvpEnemy is long e ? S.ByUserId(e) : null;
            enemy?.Count(win ? "DefenceLoseCount" : "DefenceWinCount", 1);
            p.PvpEnemy = null;
            foreach (var a in M.Get<AchievementPvpMaster>("achievement_pvp_master").Where(a => a.AchievementCount <= p.Count("WinCount")))
                p.Set(a.AchievementIsDay != 0 ? "pvpDayClear" : "pvpClear").Add(a.AchievementPvpMasterId);
            var before = p.User.Level;
            GainExp(p, win ? 10 : 2);
            return new EndPvpResult
            {
                BeforeLevel = before, AfterLevle = p.User.Level, IsOverLevelUp = p.User.Level > before, ExpUser = win ? 10 : 2, OverLimitItemIds = new List<long>(),
                WinCount = (int)p.Count("WinCount"), LoseCount = (int)p.Count("LoseCount"), DayWinCount = (int)p.Count("DayWinCount"), DayLoseCount = (int)p.Count("DayLoseCount"),
            };
        }

        public PvpMatchingUserList GetMatchingUserList(Call c) => new PvpMatchingUserList
        {
            Friends = S.Users.Values.Where(u => u != c.Player).Take(5).Select(u => new PvpMatchingUserResult
            {
                user = u.User, kaijuFavoriteId = u.Favorite, kaijuFavoriteData = u.Kaiju.FirstOrDefault(k => k.KaijuId == u.Favorite),
                kaijuSkillLevel = u.SkillLevels.Where(s => s.UserKaijuId == u.Favorite).ToArray(), UserViewId = u.User.UserViewId,
                WinCount = (int)u.Count("WinCount"), LoseCount = (int)u.Count("LoseCount"), ListUpdateTime = DateTime.Now, missionLimitTime = DateTime.Now,
            }).ToArray(),
        };

        public PvpMatchingUserList UpdateMatchingUserList(Call c) => GetMatchingUserList(c);

        private static readonly string[] HistoryKeys = { "WinCount", "LoseCount", "DayWinCount", "DayLoseCount", "DefenceWinCount", "DefenceLoseCount", "DefenceDayWinCount", "DefenceDayLoseCount" };

        public Dictionary<string, int> GetPvpHistory(Call c) => HistoryKeys.ToDictionary(k => k, k => (int)c.Player.Count(k));

        public UserPvpHistoryData GetPvpHistoryAndUserData(Call c) => Newtonsoft.Json.Linq.JObject.FromObject(GetPvpHistory(c)).ToObject<UserPvpHistoryData>();

        public List<long> GetClearAchievementPvpMasterIds(Call c) => c.Player.Set("pvpClear").ToList();
        public List<long> GetClearDayAchievementPvpMasterIds(Call c) => c.Player.Set("pvpDayClear").ToList();
        public List<long> GetClearEventAchievementPvpMasterIds(Call c) => c.Player.Set("pvpEventClear").ToList();
        public List<long> GetNotAddBonusAchievementPvpMasterIds(Call c) => c.Player.Set("pvpClear").Except(c.Player.Set("pvpAdded")).ToList();
        public List<long> GetNotAddDayBonusAchievementPvpMasterIds(Call c) => c.Player.Set("pvpDayClear").Except(c.Player.Set("pvpDayAdded")).ToList();
        public List<long> GetNotAddEventBonusAchievementPvpMasterIds(Call c) => c.Player.Set("pvpEventClear").Except(c.Player.Set("pvpEventAdded")).ToList();
        public ResultMassage AddPvpAchievement(Call c) => AddAchieved(c, "pvpAdded");
        public ResultMassage AddPvpDayAchievement(Call c) => AddAchieved(c, "pvpDayAdded");
        public ResultMassage AddPvpEventAchievement(Call c) => AddAchieved(c, "pvpEventAdded");

        private ResultMassage AddAchieved(Call c, string kind)
        {
            foreach (var id in c.Arg<List<long>>("achievementIds") ?? new List<long>())
                if (c.Player.Set(kind).Add(id))
                    Present(c.Player, M.Get<AchievementPvpMaster>("achievement_pvp_master").FirstOrDefault(a => a.AchievementPvpMasterId == id)?.RewardGroupMasterId ?? 0);
            return Ok;
        }
    }
}
