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

        /// <summary>Gives an item: 20001/30001/40001 are opal, coin and friend points, ids 9xxxx are monsters (Param2 the kaiju master),
        /// 3xxxxx power cores (Param1 the level), others are counted.</summary>
        private void Give(PlayerState p, long itemId, int num, long param1 = 0, long param2 = 0)
        {
            var s = p.User.UserStatus;
            switch (itemId) { case 20001: s.GoldPoint += num; return; case 30001: s.MoneyPoint += num; return; case 40001: s.FriendPoint += num; return; }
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

        public UserPresent[] GetPresentList(Call c) => c.Player.Presents.Skip(Math.Max(0, c.Arg<int>("page") - 1) * c.Arg<int>("count")).Take(Math.Max(0, c.Arg<int>("count"))).ToArray();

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

        /// <summary>
        /// Gives a reward group's items at once; when an item would pass its holding limit the group goes
        /// to the present box instead and the over-limit ids are returned, as the client reports them.
        /// </summary>
        private List<long> Grant(PlayerState p, long rewardGroupId)
        {
            var rewards = Rewards(rewardGroupId);
            var over = rewards.Where(r => M.Get<ItemMaster>("item_master").FirstOrDefault(i => i.ItemMasterId == r.ItemMasterId) is ItemMaster i && i.MaxItemNum > 0
                && (p.Items.TryGetValue(r.ItemMasterId, out var n) ? n : 0) + r.ItemNum > i.MaxItemNum).Select(r => r.ItemMasterId).ToList();
            if (over.Count > 0) Present(p, rewardGroupId);
            else foreach (var r in rewards) Give(p, r.ItemMasterId, r.ItemNum, r.Param1, r.Param2);
            return over;
        }

        /// <summary>
        /// Once per server day: today's reward of the schedule open now. LoginBonusCount counts the days
        /// already received (the Days of today's row); it starts over on the schedule's first day, and
        /// past the last row the schedule's own reward is given, as NewsSceneController shows them.
        /// </summary>
        public GetLoginBonusResult GetLoginBonus(Call c)
        {
            var p = c.Player;
            var s = p.User.UserStatus;
            var over = new List<long>();
            var schedule = M.Get<LoginBonusScheduleMaster>("login_bonus_schedule_master").FirstOrDefault(x => x.StartTime <= DateTime.Now && DateTime.Now <= x.EndTime);
            if (schedule != null && p.Read.Add("loginbonus" + Today))
            {
                if (s.LoginBonusScheduleMasterId != schedule.LoginBonusScheduleMasterId || schedule.StartTime.Value.Date == DateTime.Today) s.LoginBonusCount = 0;
                s.LoginBonusScheduleMasterId = schedule.LoginBonusScheduleMasterId;
                var day = M.Get<LoginBonusMaster>("login_bonus_master").FirstOrDefault(b => b.LoginBonusScheduleMasterId == schedule.LoginBonusScheduleMasterId && b.Days == s.LoginBonusCount);
                over = Grant(p, day?.RewardGroupMasterId ?? schedule.RewardGroupMasterId);
                s.LoginBonusCount++;
                s.LoginCount++;
            }
            return new GetLoginBonusResult { user = p.Now(), overLimitItemIds = over };
        }

        /// <summary>How long a friend's kaiju rests after helping in one of the user's missions.</summary>
        private static readonly TimeSpan HelperWait = TimeSpan.FromHours(1);

        /// <summary>When the other user's kaiju may help the user again; a past time when it never has.</summary>
        private static DateTime HelperTime(PlayerState me, long otherId) => me.HelperLimits.TryGetValue(otherId, out var t) ? t : DateTime.MinValue;

        private FriendResult Friend(PlayerState me, PlayerState other) => new FriendResult
        {
            friend = me.Friends.TryGetValue(other.User.UserId, out var f) ? f : null,
            user = other.User,
            missionLimitTime = HelperTime(me, other.User.UserId),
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
            if (list.Length == 0) throw new ApiException("not match friend");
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
            var mine = c.Player.Friends.Values.Count(x => x.Status == 1);
            if (mine >= c.Player.User.FriendLimit) throw new ApiException("user has many friendUsers:" + mine);
            if (other.Friends.Values.Count(x => x.Status == 1) >= other.User.FriendLimit) throw new ApiException("friend has many friendUsers");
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
            if (f.Status == 1) { me.User.NFriends--; other.User.NFriends--; }
            return Ok;
        }

        /// <summary>A greeting a day per friend: 10 points each, 20 for an invite link; a repeat of the day's nonce is answered OK again.</summary>
        public ResultMassage AddHello(Call c)
        {
            var other = Other(c);
            if (!c.Player.Friends.TryGetValue(other.User.UserId, out var f) || (f.Status != 1 && f.Status != 2)) throw new ApiException("not match friend");
            var nonce = "helloNonce" + other.User.UserId + "_" + c.Long("nonce") + "_" + Today;
            if (c.Player.Read.Contains(nonce)) return Ok;
            if (!c.Player.Read.Add("hello" + other.User.UserId + "_" + Today)) throw new ApiException("Not hello time.");
            c.Player.Read.Add(nonce);
            var points = f.Status == 2 ? 20 : 10;
            c.Player.User.UserStatus.FriendPoint += points;
            other.User.UserStatus.FriendPoint += points;
            other.User.UserCounter.HelloCount++;
            return Ok;
        }

        /// <summary>The reward group (reward_group_master) that an accepted invite code gives to both users.</summary>
        private const long InviteReward = 7;

        public List<long> Invited(Call c)
        {
            var code = c.Arg<string>("inviteCode");
            var host = S.Users.Values.FirstOrDefault(u => u.User.InviteCode?.ToString() == code || u.User.UserViewId.ToString() == code);
            if (host == null || host == c.Player || (c.Player.User.InvitedBy ?? 0) != 0 || host.User.UserStatus.InviteCount >= 20) throw new ApiException("InvalidCode");
            c.Player.User.InvitedBy = host.User.UserId;
            host.User.UserStatus.InviteCount++;
            if (!c.Player.Friends.ContainsKey(host.User.UserId)) Link(c.Player, host, 2, 2);
            // Both sides get the invite reward; the answer holds the invitee's items over their holding limit.
            Grant(host, InviteReward);
            return Grant(c.Player, InviteReward);
        }

        /// <summary>Result codes: 1 found, 2 own id, 3 already a friend, 4 request pending, 9 no such user.</summary>
        public FriendSearchResult IDSearch(Call c)
        {
            var u = S.ByViewId(c.Long("userViewId"));
            if (u == null) return new FriendSearchResult { Result = "9" };
            var code = u == c.Player ? "2" : !c.Player.Friends.TryGetValue(u.User.UserId, out var f) ? "1" : f.Status <= 2 ? "3" : "4";
            return new FriendSearchResult { Result = code, FriendUser = u.User, FriendKaiju = u.Kaiju.FirstOrDefault(k => k.KaijuId == u.Favorite) };
        }

        public RecommendUsersResult GetRecommendUsers(Call c) => new RecommendUsersResult
        {
            Friends = S.Users.Values.Where(u => u != c.Player && !c.Player.Friends.ContainsKey(u.User.UserId)).Take(10).Select(u => new RecommendUserResult
            {
                user = u.User, userViewId = u.User.UserViewId, missionLimitTime = HelperTime(c.Player, u.User.UserId), kaijuFavoriteId = u.Favorite,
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

        public UserComment[] GetUserComment(Call c) => Other(c).Comments.OrderByDescending(x => x.CommentId).Skip(Math.Max(0, c.Arg<int>("page") - 1) * 40).Take(40).ToArray();

        public long GetUserCommentCount(Call c) => Other(c).Comments.Count;

        public ResultMassage PostComment(Call c)
        {
            var host = Other(c);
            host.Comments.Add(new UserComment { UserId = host.User.UserId, CommentId = S.NextId(), CommentUserId = c.Player.User.UserId, Body = c.Arg<string>("comment"), Created = DateTime.Now });
            if (host != c.Player) host.User.UserCounter.CommentCount++;
            return Ok;
        }

        /// <summary>
        /// Progress by the achievement's type (AchievementNewMaster.AchievementType): 4 PvP wins, 5 missions cleared, 7 friends,
        /// 8 its points (achievement_opt_point_week_master) cleared, 12 the player level; a day achievement counts today's.
        /// </summary>
        private long Progress(PlayerState p, AchievementNewMaster a)
        {
            var day = a.AchievementIsDay != 0;
            switch (a.AchievementType)
            {
                case 4: return p.Count(day ? "DayWinCount" : "WinCount");
                case 5: return day ? p.Count("dayClear" + Today) : p.Counts.Where(x => x.Key.StartsWith("clear")).Sum(x => x.Value);
                case 7: return p.Friends.Values.Count(f => f.Status == 1);
                case 8: return M.Get<AchievementOptPointWeekMaster>("achievement_opt_point_week_master").Count(w => w.AchievementMasterId == a.AchievementMasterId
                    && (day ? p.Set("dayCleared" + Today).Contains(w.PointMasterId) : p.Count("clear" + w.PointMasterId) > 0));
                case 12: return p.User.Level;
                default: return 0;
            }
        }

        private IEnumerable<AchievementNewMaster> Cleared(PlayerState p) => M.Get<AchievementNewMaster>("achievement_new_master").Where(a => Progress(p, a) >= a.AchievementCount);

        private string AddedKey(AchievementNewMaster a) => a.AchievementIsDay != 0 ? "achDay" + Today : "ach";

        public List<long> GetClearAchievementMasterIds(Call c) => Cleared(c.Player).Select(a => a.AchievementMasterId).ToList();

        public List<long> GetNotAddDayBonusAchievementMasterIds(Call c) => Cleared(c.Player).Where(a => !c.Player.Set(AddedKey(a)).Contains(a.AchievementMasterId)).Select(a => a.AchievementMasterId).ToList();

        public long CheckAchivementNewMasterProgress(Call c) =>
            M.Get<AchievementNewMaster>("achievement_new_master").FirstOrDefault(a => a.AchievementMasterId == c.Long("achievementMasterId")) is AchievementNewMaster a ? Progress(c.Player, a) : 0;

        public ResultMassage AddAchievement(Call c)
        {
            var ids = (c.Arg<string>("achievementIds") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(long.Parse).ToHashSet();
            var cleared = Cleared(c.Player).Where(a => ids.Contains(a.AchievementMasterId)).ToList();
            if (cleared.Count < ids.Count) throw new ApiException("achievement not clear");
            if (cleared.Any(a => c.Player.Set(AddedKey(a)).Contains(a.AchievementMasterId))) throw new ApiException("achievement added bonus");
            foreach (var a in cleared)
                if (c.Player.Set(AddedKey(a)).Add(a.AchievementMasterId)) Grant(c.Player, a.RewardGroupMasterId);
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
            if (!server.Codes.TryGetValue(code, out var codeEvent)) throw new ApiException("InvalidCode");
            if (codeEvent != eventId) throw new ApiException("eventMasterId no much.");
            if (S.Users.Values.Any(u => u != c.Player && u.Set("code").Contains(code))) throw new ApiException("Used Code");
            if (!c.Player.Set("codeEvent").Add(eventId)) throw new ApiException("OtherReceived");
            c.Player.Set("code").Add(code);
            var over = M.Get<EventSerialRewardMaster>("event_serial_reward_master").Where(r => r.EventSerialMasterId == eventId).SelectMany(r => Grant(c.Player, r.RewardGroupMasterId)).ToList();
            return new Dictionary<string, List<long>> { ["OverLimitItemIds"] = over };
        }

        public Dictionary<string, List<long>> EnterPreopenCode(Call c) => EnterCode(c);

        /// <summary>The keyword must be the item's (or, for id -1, any item's) word in GameServer.Keywords.</summary>
        public List<long> AddKeyWordItem(Call c)
        {
            var id = c.Long("keyWordItemMasterId");
            var word = server.Keywords.FirstOrDefault(k => (id == -1 || k.Key == id) && k.Value == c.Arg<string>("keyWord"));
            var ev = M.Get<EventKeywordMaster>("event_keyword_master").FirstOrDefault(e => word.Value != null && e.KeyWordItemMasterId == word.Key);
            if (ev == null) throw new ApiException("key word item word error");
            if (!c.Player.Set("keyword").Add(ev.KeyWordItemMasterId)) throw new ApiException("key word item added");
            return Grant(c.Player, ev.RewardGroupMasterId);
        }
    }
}
