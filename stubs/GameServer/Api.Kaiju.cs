// Stand-in for the game's servers: the endpoints for monsters, power cores, items, shop and gacha.
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvorio.GProject.Client.Messages;
using Ixvorio.GProject.Client.Models;
using Ixvorio.GProject.Client.Models.Gacha;
using Newtonsoft.Json.Linq;

namespace GameServerStub
{
    public partial class Api
    {
        private KaijuMaster Kaiju(long id) => M.Get<KaijuMaster>("kaiju_master").FirstOrDefault(k => k.KaijuMasterId == id);

        private UserKaijuList KaijuList(PlayerState p) => new UserKaijuList
        {
            UserKaiju = p.Kaiju.ToArray(),
            KaijuMasterList = p.Kaiju.Select(k => k.KaijuMasterId).Distinct().Select(Kaiju).Where(k => k != null).ToArray(),
            UserKaijuSkillLevelList = p.SkillLevels.ToArray(),
        };

        public UserKaijuList GetKaijuList(Call c) => KaijuList(c.Player);

        public long GetUserKaijuCount(Call c) => c.Player.Kaiju.Count;

        public long[] GetUserKaijuBook(Call c) => c.Player.Book.ToArray();

        public List<long> GetLockUserKaijuIds(Call c) => c.Player.Locks.ToList();

        public ResultMassage AddLockKaiju(Call c)
        {
            c.Player.Locks.UnionWith(c.Arg<long[]>("kaijuIds") ?? new long[0]);
            return Ok;
        }

        public ResultMassage DeleteLockKaiju(Call c)
        {
            c.Player.Locks.ExceptWith(c.Arg<long[]>("kaijuIds") ?? new long[0]);
            return Ok;
        }

        public long GetFavoriteUserKaijuId(Call c) => c.Player.Favorite;

        public ResultMassage AddFavoriteUserKaijuId(Call c)
        {
            c.Player.Favorite = c.Player.FindKaiju(c.Long("kaijuId")).KaijuId;
            return Ok;
        }

        public EventTrainingMaster[] GetKaijuEventCheck(Call c) => new EventTrainingMaster[0];

        public TrainingResult TrainingMonster(Call c)
        {
            var p = c.Player;
            var kaiju = p.FindKaiju(c.Long("baseCharaId"));
            var materials = Materials(c);
            kaiju.Exp += 100 * materials.Length;
            var attr = Kaiju(kaiju.KaijuMasterId)?.AttributeId;
            var levels = M.Get<KaijuLevelMaster>("kaiju_level_master").Where(l => l.AttributeId == attr && l.Exp <= kaiju.Exp);
            if (levels.Any()) kaiju.Level = Math.Max(kaiju.Level, levels.Max(l => l.Level));
            p.RemoveKaiju(materials);
            var list = KaijuList(p);
            return new TrainingResult { UserKaiju = list.UserKaiju, KaijuMasterList = list.KaijuMasterList, ExpUpType = 1, SkillUpPos = new List<int>(), SkillLevelBeforeAfter = new List<string>() };
        }

        public ResultMassage EvolutionMonster(Call c)
        {
            var kaiju = c.Player.FindKaiju(c.Long("baseCharaId"));
            var next = M.Get<KaijuMaster>("kaiju_master").FirstOrDefault(k => k.CharacterMasterId == kaiju.CharacterMasterId && k.Rank == kaiju.Rank + 1);
            if (next == null) throw new ApiException("evolution error");
            c.Player.RemoveKaiju(Materials(c));
            kaiju.KaijuMasterId = next.KaijuMasterId;
            kaiju.Rank = next.Rank;
            c.Player.Book.Add(next.KaijuMasterId);
            return Ok;
        }

        public ResultMassage SellMonster(Call c)
        {
            var materials = Materials(c);
            c.Player.RemoveKaiju(materials);
            c.Player.User.UserStatus.MoneyPoint += 100 * materials.Length;
            return Ok;
        }

        public ResultMassage AwakeKaiju(Call c)
        {
            var kaiju = c.Player.FindKaiju(c.Long("monsterId"));
            var pattern = M.Get<AwakePatternMaster>("awake_pattern_master").FirstOrDefault(a => a.BaseKaijuId == kaiju.KaijuMasterId);
            if (pattern != null)
            {
                Take(c.Player, pattern.MaterialItemId1, pattern.MaterialItemNum1);
                Take(c.Player, pattern.MaterialItemId2, pattern.MaterialItemNum2);
                Take(c.Player, pattern.MaterialItemId3, pattern.MaterialItemNum3);
            }
            kaiju.AwakeCount++;
            return Ok;
        }

        private long[] Materials(Call c)
        {
            var ids = c.Arg<long[]>("materialCharas") ?? new long[0];
            foreach (var id in ids) c.Player.FindKaiju(id);
            return ids;
        }

        public ResultMassage CheckBoxLimit(Call c)
        {
            var s = c.Player.User.UserStatus;
            return new ResultMassage { Result = c.Player.Kaiju.Count >= s.BoxLimit + s.BoxLimitAdd ? "NG" : "OK" };
        }

        public ResultMassage AddBox(Call c)
        {
            var s = c.Player.User.UserStatus;
            if (s.BoxLimit + s.BoxLimitAdd >= 200) throw new ApiException("over monster box");
            if (s.GoldPoint < 1) throw new ApiException("short gold point");
            s.GoldPoint--;
            s.BoxLimitAdd += 5;
            c.Player.User.TotalBoxLimit = s.BoxLimit + s.BoxLimitAdd;
            return Ok;
        }

        private PowerCoreMaster[] CoreMasters => M.Get<PowerCoreMaster>("power_core_master");

        private UserPowerCore Core(PlayerState p, long id) => p.Cores.FirstOrDefault(x => x.PowerCoreId == id) ?? throw new ApiException("power_core_id error");

        public UserPowerCoreList GetPowerCoreList(Call c) => new UserPowerCoreList { UserPowerCoreData = c.Player.Cores.ToArray(), PowerCoreParam = CoreMasters };

        public JContainer SetPowerCore(Call c) => SetCore(c, true);

        public JContainer RemovePowerCore(Call c) => SetCore(c, false);

        private JContainer SetCore(Call c, bool set)
        {
            var kaiju = c.Player.FindKaiju(c.Long("monsterId"));
            var core = Core(c.Player, c.Long("powerCoreId"));
            long? value = set ? core.PowerCoreId : (long?)null;
            switch (c.Arg<int>("pos"))
            {
                case 1: kaiju.Core1 = value; break;
                case 2: kaiju.Core2 = value; break;
                case 3: kaiju.Core3 = value; break;
                case 4: kaiju.Core4 = value; break;
                case 5: kaiju.Core5 = value; break;
                default: kaiju.Core6 = value; break;
            }
            core.IsSet = set ? 1 : 0;
            return new JObject { ["Result"] = "OK", ["UserKaiju"] = JObject.FromObject(kaiju), ["UserPowerCore"] = JObject.FromObject(core) };
        }

        public JContainer TrainingPowerCore(Call c)
        {
            var core = Core(c.Player, c.Long("powerCoreId"));
            var cost = M.Get<PowerCoreCostMaster>("power_core_cost_master").FirstOrDefault(x => x.Level == core.Level);
            if (cost != null && c.Player.User.UserStatus.MoneyPoint < cost.Cost) throw new ApiException("short money point");
            if (cost != null) c.Player.User.UserStatus.MoneyPoint -= cost.Cost;
            if (CoreMasters.Any(m => m.PowerCoreMasterId == core.PowerCoreMasterId && m.Level == core.Level + 1)) core.Level++;
            return new JObject { ["Result"] = "OK", ["UserPowerCore"] = JObject.FromObject(core) };
        }

        public ResultMassage SellPowerCore(Call c)
        {
            foreach (var core in (c.Arg<long[]>("powerCoreIds") ?? new long[0]).Select(id => Core(c.Player, id)).ToList())
            {
                c.Player.Cores.Remove(core);
                c.Player.User.UserStatus.MoneyPoint += M.Get<PowerCoreCostMaster>("power_core_cost_master").FirstOrDefault(x => x.Level == core.Level)?.SellPrice ?? 0;
            }
            return Ok;
        }

        private static UserItemList[] ItemList(PlayerState p, Func<long, bool> which) =>
            p.Items.Where(i => i.Value > 0 && which(i.Key)).Select(i => new UserItemList { UserId = p.User.UserId, ItemMasterId = i.Key, Num = i.Value }).ToArray();

        public UserItemList[] GetUserItemList(Call c) => ItemList(c.Player, id => true);

        public UserItemList[] GetUserAwakeItemList(Call c) => ItemList(c.Player, id => id / 10000 == 1);

        private static void Take(PlayerState p, long itemId, int num)
        {
            if (itemId == 0 || num == 0) return;
            if (!p.Items.TryGetValue(itemId, out var have) || have < num) throw new ApiException("short item");
            p.Items[itemId] = have - num;
        }

        public ResultMassage UseItem(Call c) => UseItems(c, c.Long("itemId"), 1);

        public ResultMassage UseItemNew(Call c) => UseItems(c, c.Long("itemId"), Math.Max(1, c.Arg<int>("num")));

        private ResultMassage UseItems(Call c, long itemId, int num)
        {
            Take(c.Player, itemId, num);
            var s = c.Player.User.UserStatus;
            s.St = Math.Max(s.St, s.MaxSt);
            return Ok;
        }

        public ResultMassage ChangeItem(Call c)
        {
            var change = M.Get<ItemChangeMaster>("item_change_master").FirstOrDefault(x => x.ItemChangeMasterId == c.Long("itemChangeMasterId")) ?? throw new ApiException("item_change_master_id error");
            Take(c.Player, change.ItemMasterId, change.UseCount);
            Give(c.Player, change.AfterItemMasterId, change.AfterCount);
            return Ok;
        }

        public User RecoverStByStone(Call c) => Recover(c, s => s.St = s.MaxSt);

        public User PvpStRecoverByStone(Call c) => Recover(c, s => s.PvpSt = s.MaxPvpSt);

        private User Recover(Call c, Action<UserStatus> recover)
        {
            var s = c.Player.User.UserStatus;
            if (s.GoldPoint < 1) throw new ApiException("short gold point");
            s.GoldPoint--;
            recover(s);
            return c.Player.Now();
        }

        public long GetBuyCount(Call c) => c.Player.Count("buy" + c.Long("shopDisplayMasterId"));

        public ResultMassage BuyItem(Call c)
        {
            var id = c.Long("shopDisplayMasterId");
            var shop = M.Get<ShopDisplayMaster>("shop_display_master").FirstOrDefault(x => x.ShopDisplayMasterId == id) ?? throw new ApiException("shop_display_master_id error");
            var s = c.Player.User.UserStatus;
            if (c.Arg<int>("currencyType") == 1)
            {
                if (s.GoldPoint < shop.OpalPrice) throw new ApiException("short gold point");
                s.GoldPoint -= shop.OpalPrice;
            }
            else
            {
                if (s.MoneyPoint < shop.CoinPrice) throw new ApiException("short money point");
                s.MoneyPoint -= shop.CoinPrice;
            }
            foreach (var item in M.Get<ShopItemGroupMaster>("shop_item_group_master").Where(x => x.ShopItemGroupMasterId == shop.ShopItemGroupMasterId))
                Give(c.Player, item.ItemMasterId, item.ItemNum, item.Param1, item.Param2);
            c.Player.Count("buy" + id, 1);
            return Ok;
        }

        private GachaMaster Gacha(long id) => M.Get<GachaMaster>("gacha_master").FirstOrDefault(g => g.GachaMasterId == id) ?? throw new ApiException("gacha_master_id error");

        /// <summary>Draws count monsters from the gacha's weighted list and pays its price (gacha type 1 in friend points, else in stones).</summary>
        private UserKaiju[] Roll(PlayerState p, GachaMaster g, int count)
        {
            var s = p.User.UserStatus;
            var price = (long)g.Price * count;
            if (g.GachaType == 1) { if (s.FriendPoint < price) throw new ApiException("short friend point"); s.FriendPoint -= price; }
            else { if (s.GoldPoint < price) throw new ApiException("short gold point"); s.GoldPoint -= (int)price; }
            var pool = M.Get<GachaMonsterMaster>("gacha_monster_master").Where(x => x.GachaMasterId == g.GachaMasterId).ToArray();
            var result = new List<UserKaiju>();
            for (var i = 0; i < count && pool.Length > 0; i++)
            {
                var r = random.Next(pool.Sum(x => Math.Max(1, x.Weight)));
                var pick = pool.First(x => (r -= Math.Max(1, x.Weight)) < 0);
                result.Add(p.AddKaiju(Kaiju(pick.KaijuMasterId)));
            }
            p.Count("gacha" + g.GachaMasterId, count);
            p.Count("gacha" + g.GachaMasterId + "_" + DateTime.Today.ToString("yyyyMMdd"), count);
            return result.ToArray();
        }

        public UserKaiju[] GachaRoll(Call c) => Roll(c.Player, Gacha(c.Long("gachaMasterId")), Math.Max(1, c.Arg<int>("count")));

        private GachaMaster ByMethod(Call c) => M.Get<GachaMaster>("gacha_master").FirstOrDefault(g => g.ApiMethod == c.Arg<string>("apiMethod")) ?? Gacha(c.Long("gachaMasterId"));

        public UserKaiju[] GachaRollSpecial(Call c) => Roll(c.Player, ByMethod(c), Math.Max(1, c.Arg<int>("count")));

        public GachaWithItemResult GachaRollWithItem(Call c) => new GachaWithItemResult
        {
            userKaijuList = Roll(c.Player, ByMethod(c), Math.Max(1, c.Arg<int>("count"))),
            itemList = new List<Dictionary<string, long>>(),
            overLimitItemIds = new List<long>(),
        };

        /// <summary>The draws used so far ("limit"); the client subtracts them from LimitCount.</summary>
        public Dictionary<string, long> GetUserGachaLimitCount(Call c)
        {
            var used = c.Player.Count("gacha" + c.Long("gachaMasterId"));
            if (used == 0) throw new ApiException("user_gacha_limit is null");
            return new Dictionary<string, long> { ["gachaMasterId"] = c.Long("gachaMasterId"), ["limit"] = used };
        }

        /// <summary>Today's draws so far; the client subtracts them from LimitDayCount.</summary>
        public long GetUserGachaLimitDayCount(Call c)
        {
            var used = c.Player.Count("gacha" + c.Long("gachaMasterId") + "_" + DateTime.Today.ToString("yyyyMMdd"));
            return used > 0 ? used : throw new ApiException("user_gacha_limit_day is null");
        }
    }
}
