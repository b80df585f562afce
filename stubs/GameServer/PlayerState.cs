// Stand-in for the game's servers: one user's state, seeded on RegisterDevice and kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvorio.GProject.Client.Models;

namespace GameServerStub
{
    public class PlayerState
    {
        public readonly User User;
        public readonly List<UserKaiju> Kaiju = new List<UserKaiju>();
        public readonly List<UserKaijuSkillLevel> SkillLevels = new List<UserKaijuSkillLevel>();
        public readonly List<UserPowerCore> Cores = new List<UserPowerCore>();
        public readonly Dictionary<long, int> Items = new Dictionary<long, int>();
        public readonly HashSet<long> Locks = new HashSet<long>();
        public readonly HashSet<long> Book = new HashSet<long>();
        public readonly Dictionary<int, List<long>> Decks = new Dictionary<int, List<long>>();
        public readonly List<UserComment> Comments = new List<UserComment>();
        /// <summary>Friend user id → UserFriend (Status 1 established, 2 invite, 3 request sent, 4 request received).</summary>
        public readonly Dictionary<long, UserFriend> Friends = new Dictionary<long, UserFriend>();
        public readonly List<UserPresent> Presents = new List<UserPresent>();
        /// <summary>Achievement ids per kind ("new", "pvp", "serial", …) that the user has cleared or received.</summary>
        public readonly Dictionary<string, HashSet<long>> Achieved = new Dictionary<string, HashSet<long>>();
        public readonly Dictionary<string, long> Counts = new Dictionary<string, long>();
        public readonly HashSet<string> Read = new HashSet<string>();
        public long Favorite;
        public long Birthday;
        public DateTime? TutorialEnd;
        public long? MissionPoint;
        public long? PvpEnemy;
        /// <summary>The StartMission answer of the mission under way, whose enemies EndMission16 credits.</summary>
        public Dictionary<string, object> Mission;
        /// <summary>Friend user id → when that friend's kaiju may help in a mission again (UserMissionFriend.LimitTime).</summary>
        public readonly Dictionary<long, DateTime> HelperLimits = new Dictionary<long, DateTime>();
        /// <summary>The user ids of the PvP opponent list and when it was drawn.</summary>
        public readonly List<long> Matching = new List<long>();
        public DateTime MatchingTime;
        private readonly ServerState state;

        public PlayerState(long userId, string name, Masters masters, ServerState state)
        {
            this.state = state;
            User = new User
            {
                UserId = userId, Name = name ?? "", Level = 1, Created = DateTime.Now, UserViewId = 100000000 + userId, InviteCode = (int)(userId * 7919 % 900000 + 100000),
                FriendLimit = 20, TotalBoxLimit = 50, CurrentServerTime = DateTime.Now,
                UserCounter = new UserCounter { UserId = userId },
                UserStatus = new UserStatus
                {
                    UserId = userId, St = 30, MaxSt = 30, PvpSt = 5, MaxPvpSt = 5, GoldPoint = 50, MoneyPoint = 10000,
                    BoxLimit = 50, LoginBonusScheduleMasterId = 1, TutorialState = 0, GoldPointSyncTime = DateTime.Now, LastInfoRead = DateTime.Now,
                },
            };
            foreach (var k in masters.Get<KaijuMaster>("kaiju_master").Take(3)) AddKaiju(k);
            Favorite = Kaiju.FirstOrDefault()?.KaijuId ?? 0;
            foreach (var i in masters.Get<ItemMaster>("item_master").Take(3)) Items[i.ItemMasterId] = 5;
            foreach (var c in masters.Get<PowerCoreMaster>("power_core_master").Take(1)) AddCore(c);
        }

        public User Now()
        {
            User.CurrentServerTime = DateTime.Now;
            User.TodayReceived = Read.Contains("loginbonus" + DateTime.Today.ToString("yyyyMMdd"));
            return User;
        }

        public UserKaiju AddKaiju(KaijuMaster m, int level = 1)
        {
            var k = new UserKaiju { UserId = User.UserId, KaijuId = state.NextId(), KaijuMasterId = m.KaijuMasterId, CharacterMasterId = m.CharacterMasterId, Rank = m.Rank, Level = level, Created = DateTime.Now };
            Kaiju.Add(k);
            SkillLevels.Add(new UserKaijuSkillLevel { UserId = User.UserId, UserKaijuId = k.KaijuId, Skill0 = 1, Skill1 = 1, Skill2 = 1, Skill3 = 1, Skill4 = 1, LeaderSkill = 1, CombinationSkill = 1, PvpSkill = 1 });
            Book.Add(m.KaijuMasterId);
            return k;
        }

        public UserPowerCore AddCore(PowerCoreMaster m)
        {
            var c = new UserPowerCore { UserId = User.UserId, PowerCoreId = state.NextId(), PowerCoreMasterId = m.PowerCoreMasterId, Level = m.Level };
            Cores.Add(c);
            return c;
        }

        public void RemoveKaiju(IEnumerable<long> ids)
        {
            var set = new HashSet<long>(ids);
            var cores = Kaiju.Where(k => set.Contains(k.KaijuId)).SelectMany(k => new[] { k.Core1, k.Core2, k.Core3, k.Core4, k.Core5, k.Core6 }).ToList();
            Cores.RemoveAll(c => cores.Contains(c.PowerCoreId));
            Kaiju.RemoveAll(k => set.Contains(k.KaijuId));
            SkillLevels.RemoveAll(s => set.Contains(s.UserKaijuId));
            Locks.ExceptWith(set);
        }

        public UserKaiju FindKaiju(long id) => Kaiju.FirstOrDefault(k => k.KaijuId == id) ?? throw new ApiException("monster_id error");

        public HashSet<long> Set(string kind) => Achieved.TryGetValue(kind, out var s) ? s : Achieved[kind] = new HashSet<long>();

        public long Count(string key, long add = 0) => Counts[key] = (Counts.TryGetValue(key, out var n) ? n : 0) + add;
    }
}
