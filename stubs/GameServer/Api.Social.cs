// Stand-in for the game's servers: the endpoints for friends, comments, presents, bonuses, achievements and codes.
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvorio.GProject.Client.Messages;
using Ixvorio.GProject.Client.Models;

namespace GameServerStub
{
    public partial class Api
    {
        /// <summary>UserFriend.Status values: 1 established, 2 invite, 3 request sent, 4 request received.</summary>
        private static readonly Dictionary<string, int> FriendStates = new Dictionary<string, int> { ["Established"] = 1, ["Invite"] = 2, ["SendRequest"] = 3, ["RecvRequest"] = 4 };

        private string Today => DateTime.Today.ToString("yyyyMMdd");

        /// <summary>Gives an item: ids 9xxxx are monsters (Param2 the kaiju master), 3xxxxx power cores (Param1 the level), others are counted.</summary>
        private void Give(PlayerState p, long itemId, int num, long param1 = 0, long param2 = 0)
        {
            for (var i = 0; i < Math.Max(num, 1); i++)
            {
                if (itemId / 10000 == 9 && Kaiju(param2) is KaijuMaster k) p.AddKaiju(k);
                else if (itemId / 100000 == 3 && CoreMasters.FirstOrDefault(m => m.PowerCoreMasterId == itemId && m.Level == Math.Max(1, param1)) is PowerCoreMaster c) p.AddCore(c);
                else if (itemId / 10000 != 9 && itemId / 100000 != 3) { p.Items[itemId] = (p.Items.TryGetValue(itemId, out var n) ? n : 0) + num; return; }
            }
        }

        private void Present(PlayerState p, long rewardGroupId)
        {
            if (rewardGroupId == 0) return;
            p.Presents.Add(new UserPresent { UserId = p.User.UserId, PresentId = S.NextId(), RewardGroupMasterId = rewardGroupId, LimitTime = DateTime.Now.AddDays(30) });
        }

        public long GetPresentCount(Call c) => c.Player.Presents.Count;

        public UserPresent[] GetPresentList(Call c) => c.Player.Presents.ToArray();

        public ResultMassage AddPresent(Call c)
        {
            var p = c.Player;
            foreach (var id in c.Arg<List<string>>("presentIds") ?? new List<string>())
            {
                var present = p.Presents.FirstOrDefault(x => x.PresentId.ToString() == id) ?? throw new ApiException("present error user_id");
                if (present.LimitTime < DateTime.Now) throw new ApiException("pressent time over");
                var rewards = Rewards(present.RewardGroupMasterId);
                var over = rewards.Where(r => M.Get<ItemMaster>("item_master").FirstOrDefault(i => i.ItemMasterId == r.ItemMasterId) is ItemMaster i && i.MaxItemNum > 0
                    && (p.Items.TryGetValue(r.ItemMasterId, out var n) ? n : 0) + r.ItemNum > i.MaxItemNum).Select(r => r.ItemMasterId).ToList();
                if (over.Count > 0) throw new ApiException("item max error:" + string.Join(",", over));
                foreach (var r in rewards) Give(p, r.ItemMasterId, r.ItemNum, r.Param1, r.Param2);
                p.Presents.Remove(present);
            }
            return Ok;
        }

        public GetLoginBonusResult GetLoginBonus(Call c)
        {
            var p = c.Player;
            var s = p.User.UserStatus;
            if (p.Read.Add("loginbonus" + Today))
            {
                s.LoginBonusCount++;
                s.LoginCount++;
                var bonus = M.Get<LoginBonusMaster>("login_bonus_master").Where(b => b.LoginBonusScheduleMasterId == s.LoginBonusScheduleMasterId).OrderBy(b => b.Days).ToArray();
                var day = bonus.FirstOrDefault(b => b.Days == s.LoginBonusCount) ?? bonus.LastOrDefault();
                if (day != null) Present(p, day.RewardGroupMasterId);
            }
            return new GetLoginBonusResult { user = p.Now(), overLimitItemIds = new List<long>() };
        }

        private FriendResult Friend(PlayerState me, PlayerState other) => new FriendResult
        {
            friend = me.Friends.TryGetValue(other.User.UserId, out var f) ? f : null,
            user = other.User,
            missionLimitTime = DateTime.Now.AddMinutes(-1),
            kaijuFavoriteId = other.Favorite,
            kaijuFavoriteData = other.Kaiju.FirstOrDefault(k => k.KaijuId == other.Favorite),
            kaijuSkillLevel = other.SkillLevels.Where(s => s.UserKaijuId == other.Favorite).ToArray(),
            HelloButtonActive = !me.Read.Contains("hello" + other.User.UserId + "_" + Today),
            FriendPowerCoreList = new UserPowerCoreList { UserPowerCoreData = other.Cores.Where(x => x.IsSet != 0).ToArray(), PowerCoreParam = CoreMasters },
        };

        public FriendListResult GetFriendList(Call c)
        {
            var names = (c.Arg<string>("status") ?? "Established").Split(',');
            var states = names.Where(FriendStates.ContainsKey).Select(n => FriendStates[n]).ToList();
            var list = c.Player.Friends.Values.Where(f => states.Contains(f.Status)).Select(f => S.ByUserId(f.FriendUserId)).Where(u => u != null).Select(u => Friend(c.Player, u)).ToArray();
            if (list.Length == 0 && names.Contains("Established")) throw new ApiException("not match friend");
            return new FriendListResult { Friends = list };
        }

        public long GetFriendRequestCount(Call c) => c.Player.Friends.Values.Count(f => f.Status == 4);

        private PlayerState Other(Call c) => S.ByUserId(c.Long("userId")) ?? throw new ApiException("user_id error");

        private static void Link(PlayerState a, PlayerState b, int aState, int bState)
        {
            a.Friends[b.User.UserId] = new UserFriend { UserId = a.User.UserId, FriendUserId = b.User.UserId, Status = aState, Updated = DateTime.Now };
            b.Friends[a.User.UserId] = new UserFriend { UserId = b.User.UserId, FriendUserId = a.User.UserId, Status = bState, Updated = DateTime.Now };
        }

        public ResultMassage SendFriendRequest(Call c)
        {
            var me = c.Player;
            var other = Other(c);
            if (me.Friends.ContainsKey(other.User.UserId) || other == me) return Ok;
            if (me.Friends.Values.Count(f => f.Status == 1 || f.Status == 3) >= me.User.FriendLimit) throw new ApiException("max request count");
            if (other.Friends.Values.Count(f => f.Status == 1 || f.Status == 4) >= other.User.FriendLimit) throw new ApiException("max get request count");
            Link(me, other, 3, 4);
            other.User.UserCounter.RequestCount++;
            return Ok;
        }

        public ResultMassage SetFriendAccept(Call c)
        {
            var other = Other(c);
            if (!c.Player.Friends.TryGetValue(other.User.UserId, out var f) || f.Status != 4) throw new ApiException("not match friend");
            Link(c.Player, other, 1, 1);
            c.Player.User.NFriends++;
            other.User.NFriends++;
            return Ok;
        }

        public ResultMassage SetFriendReject(Call c)
        {
            var me = c.Player;
            var other = Other(c);
            if (!me.Friends.TryGetValue(other.User.UserId, out var f)) throw new ApiException("not match friend");
            if (f.Status == 1 && me.Friends.Values.Count(x => x.Status == 1) <= 1) throw new ApiException("friend zero error");
            me.Friends.Remove(other.User.UserId);
            other.Friends.Remove(me.User.UserId);
            return Ok;
        }

        public ResultMassage AddHello(Call c)
        {
            var other = Other(c);
            if (!c.Player.Friends.TryGetValue(other.User.UserId, out var f) || f.Status != 1) throw new ApiException("not match friend");
            if (!c.Player.Read.Add("hello" + other.User.UserId + "_" + Today)) throw new ApiException("Not hello time.");
            c.Player.User.UserStatus.FriendPoint += 10;
            other.User.UserStatus.FriendPoint += 10;
            other.User.UserCounter.HelloCount++;
            return Ok;
        }

        public List<long> Invited(Call c)
        {
            var code = c.Arg<string>("inviteCode");
            var host = S.Users.Values.FirstOrDefault(u => u.User.InviteCode?.ToString() == code || u.User.UserViewId.ToString() == code);
            if (host == null || host == c.Player || c.Player.User.InvitedBy != null) throw new ApiException("InvalidCode");
            c.Player.User.InvitedBy = host.User.UserId;
            host.User.UserStatus.InviteCount++;
            return new List<long>();
        }

        public FriendSearchResult IDSearch(Call c)
        {
            var u = S.ByViewId(c.Long("userViewId"));
            return u == null ? new FriendSearchResult { Result = "NotFound" }
                : new FriendSearchResult { Result = "OK", FriendUser = u.User, FriendKaiju = u.Kaiju.FirstOrDefault(k => k.KaijuId == u.Favorite) };
        }

        public RecommendUsersResult GetRecommendUsers(Call c) => new RecommendUsersResult
        {
            Friends = S.Users.Values.Where(u => u != c.Player && !c.Player.Friends.ContainsKey(u.User.UserId)).Take(10).Select(u => new RecommendUserResult
            {
                user = u.User, missionLimitTime = DateTime.Now, kaijuFavoriteId = u.Favorite,
                kaijuFavoriteData = u.Kaiju.FirstOrDefault(k => k.KaijuId == u.Favorite), kaijuSkillLevel = u.SkillLevels.Where(s => s.UserKaijuId == u.Favorite).ToArray(),
            }).ToArray(),
        };

        public UserProfile GetUserProfile(Call c)
        {
            var u = Other(c);
            return new UserProfile
            {
                UserName = u.User.Name, UserLevel = u.User.Level, UserViewId = u.User.UserViewId, FavoriteUserKaiju = u.Kaiju.FirstOrDefault(k => k.KaijuId == u.Favorite),
                FriendCount = u.Friends.Values.Count(f => f.Status == 1), KaijuBookCount = u.Book.Count,
            };
        }

        public UserComment[] GetUserComment(Call c) => Other(c).Comments.OrderByDescending(x => x.CommentId).Skip(Math.Max(0, c.Arg<int>("page") - 1) * 10).Take(10).ToArray();

        public long GetUserCommentCount(Call c) => Other(c).Comments.Count;

        public ResultMassage PostComment(Call c)
        {
            var host = Other(c);
            host.Comments.Add(new UserComment { UserId = host.User.UserId, CommentId = S.NextId(), CommentUserId = c.Player.User.UserId, Body = c.Arg<string>("comment"), Created = DateTime.Now });
            if (host != c.Player) host.User.UserCounter.CommentCount++;
            return Ok;
        }

        /// <summary>Progress: day achievements count today's login, the others the missions cleared.</summary>
        private long Progress(PlayerState p, AchievementNewMaster a) => a.AchievementIsDay != 0 ? 1 : p.Counts.Where(x => x.Key.StartsWith("clear")).Sum(x => x.Value);

        private IEnumerable<AchievementNewMaster> Cleared(PlayerState p) => M.Get<AchievementNewMaster>("achievement_new_master").Where(a => Progress(p, a) >= a.AchievementCount);

        private string AddedKey(AchievementNewMaster a) => a.AchievementIsDay != 0 ? "achDay" + Today : "ach";

        public List<long> GetClearAchievementMasterIds(Call c) => Cleared(c.Player).Select(a => a.AchievementMasterId).ToList();

        public List<long> GetNotAddDayBonusAchievementMasterIds(Call c) => Cleared(c.Player).Where(a => !c.Player.Set(AddedKey(a)).Contains(a.AchievementMasterId)).Select(a => a.AchievementMasterId).ToList();

        public long CheckAchivementNewMasterProgress(Call c) =>
            M.Get<AchievementNewMaster>("achievement_new_master").FirstOrDefault(a => a.AchievementMasterId == c.Long("achievementMasterId")) is AchievementNewMaster a ? Progress(c.Player, a) : 0;

        public ResultMassage AddAchievement(Call c)
        {
            var ids = (c.Arg<string>("achievementIds") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(long.Parse).ToHashSet();
            foreach (var a in Cleared(c.Player).Where(a => ids.Contains(a.AchievementMasterId)))
                if (c.Player.Set(AddedKey(a)).Add(a.AchievementMasterId)) Present(c.Player, a.RewardGroupMasterId);
            return Ok;
        }

        public UserAchievementSerialHistory[] GetAchievementSerialData(Call c) => M.Get<AchievementSerialMaster>("achievement_serial_master")
            .Where(a => c.Player.Counts.Where(x => x.Key.StartsWith("clear")).Sum(x => x.Value) >= a.AchievementCount)
            .Select(a => new UserAchievementSerialHistory
            {
                UserId = c.Player.User.UserId, AchievementSerialMasterId = a.AchievementSerialMasterId,
                AchievementSerial = (c.Player.User.UserViewId * 1000 + a.AchievementSerialMasterId).ToString(),
                IsRead = c.Player.Set("serialRead").Contains(a.AchievementSerialMasterId) ? 1 : 0,
            }).ToArray();

        public ResultMassage ReadAchievementSerial(Call c)
        {
            c.Player.Set("serialRead").Add(c.Long("achievementSerialMasterId"));
            return Ok;
        }

        public Dictionary<string, List<long>> EnterCode(Call c)
        {
            var code = c.Long("code");
            var eventId = c.Long("eventId");
            if (!server.Codes.TryGetValue(code, out var codeEvent) || codeEvent != eventId) throw new ApiException("InvalidCode");
            if (S.Users.Values.Any(u => u != c.Player && u.Set("code").Contains(code))) throw new ApiException("Used Code");
            if (!c.Player.Set("codeEvent").Add(eventId)) throw new ApiException("OtherReceived");
            c.Player.Set("code").Add(code);
            foreach (var r in M.Get<EventSerialRewardMaster>("event_serial_reward_master").Where(r => r.EventSerialMasterId == eventId)) Present(c.Player, r.RewardGroupMasterId);
            return new Dictionary<string, List<long>> { ["OverLimitItemIds"] = new List<long>() };
        }

        public Dictionary<string, List<long>> EnterPreopenCode(Call c) => EnterCode(c);

        public List<long> AddKeyWordItem(Call c)
        {
            var id = c.Long("keyWordItemMasterId");
            var ev = M.Get<EventKeywordMaster>("event_keyword_master").FirstOrDefault(e => e.KeyWordItemMasterId == id);
            if (ev == null || string.IsNullOrEmpty(c.Arg<string>("keyWord"))) throw new ApiException("InvalidCode");
            if (!c.Player.Set("keyword").Add(id)) throw new ApiException("OtherReceived");
            Present(c.Player, ev.RewardGroupMasterId);
            return new List<long>();
        }
    }
}
