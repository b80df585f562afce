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

        public EventTrainingMaster[] GetKaijuEventCheck(Call c) => M.Get<EventTrainingMaster>("event_training_master").Where(e => e.StartTime <= DateTime.Now && DateTime.Now <= e.EndTime).ToArray();

        private KaijuLevelMaster LevelRow(KaijuMaster km, int level) => M.Get<KaijuLevelMaster>("kaiju_level_master").FirstOrDefault(l => l.AttributeId == km.AttributeId && l.Level == level);

        private CostRankRateMaster RankCost(int rank) => M.Get<CostRankRateMaster>("cost_rank_rate_master").FirstOrDefault(x => x.Rank == rank) ?? throw new ApiException("cost_rank_rate_master error");

        private static void Pay(PlayerState p, long cost)
        {
            if (p.User.UserStatus.MoneyPoint < cost) throw new ApiException("short money point");
            p.User.UserStatus.MoneyPoint -= cost;
        }

        /// <summary>
        /// Each material gives MaterialExpBase × MaterialExpRate/100 (× its extra rate/100 if listed in the
        /// extra-rate master). A level row's Exp is the total that leaves that level (Scene1_1's gauge), so the
        /// level is 1 + the rows passed, up to MaxLevel. The price is Scene1_1.GetCost's.
        /// </summary>
        public TrainingResult TrainingMonster(Call c)
        {
            var p = c.Player;
            var kaiju = p.FindKaiju(c.Long("baseCharaId"));
            var km = Kaiju(kaiju.KaijuMasterId);
            var materials = Materials(c);
            var extra = M.Get<KaijuMaterialExpExtraRateMaster>("kaiju_material_exp_extra_rate_master");
            var mats = materials.Select(id => Kaiju(p.FindKaiju(id).KaijuMasterId)).ToArray();
            // A material of the base's own character raises the base's first skill, even at max level.
            int same = mats.Count(m => m.CharacterMasterId == km.CharacterMasterId);
            if (materials.Length == 0 || materials.Contains(kaiju.KaijuId) || (kaiju.Level >= km.MaxLevel && same == 0)) throw new ApiException("training error");
            var cost = RankCost(kaiju.Rank).TrainingCostBase * LevelRow(km, kaiju.Level).TrainingCostRate / 100 + mats.Sum(m => m.MaterialCostBase);
            Pay(p, cost - cost % 100);
            kaiju.Exp += mats.Sum(m => (long)m.MaterialExpBase * m.MaterialExpRate / 100 * (extra.FirstOrDefault(x => x.KaijuMasterId == m.KaijuMasterId)?.MaterialExpExtraRate ?? 100) / 100);
            kaiju.Level = Math.Min(km.MaxLevel, 1 + M.Get<KaijuLevelMaster>("kaiju_level_master").Count(l => l.AttributeId == km.AttributeId && l.Exp <= kaiju.Exp));
            var skillUp = new List<int>();
            var beforeAfter = new List<string>();
            var skills = p.SkillLevels.First(x => x.UserKaijuId == kaiju.KaijuId);
            long? skillId = M.Get<SkillListMaster>("skill_list_master").FirstOrDefault(x => x.SkillListMasterId == km.SkillListId)?.SkillId0;
            int max = M.Get<SkillStatusMaster>("skill_status_master").FirstOrDefault(x => x.SkillStatusMasterId == skillId)?.MaxLevel ?? 0;
            if (same > 0 && skills.Skill0 < max)
            {
                skillUp.Add(0);
                beforeAfter.Add(skills.Skill0 + "-" + (skills.Skill0 = Math.Min(max, skills.Skill0 + same)));
            }
            p.RemoveKaiju(materials);
            var list = KaijuList(p);
            return new TrainingResult { UserKaiju = list.UserKaiju, KaijuMasterList = list.KaijuMasterList, ExpUpType = 1, SkillUpPos = skillUp, SkillLevelBeforeAfter = beforeAfter };
        }

        public ResultMassage EvolutionMonster(Call c)
        {
            var kaiju = c.Player.FindKaiju(c.Long("baseCharaId"));
            var km = Kaiju(kaiju.KaijuMasterId);
            var next = M.Get<KaijuMaster>("kaiju_master").FirstOrDefault(k => k.CharacterMasterId == kaiju.CharacterMasterId && k.Rank == kaiju.Rank + 1);
            var materials = Materials(c);
            // Scene1_1.UpdateExeButton's rule: a base at max level and as many materials as its rank, each of
            // that rank and at its max level.
            if (next == null || kaiju.Level < km.MaxLevel || materials.Length != kaiju.Rank || materials.Contains(kaiju.KaijuId)
                || materials.Select(c.Player.FindKaiju).Any(m => m.Rank != kaiju.Rank || m.Level < Kaiju(m.KaijuMasterId).MaxLevel))
                throw new ApiException("evolution error");
            Pay(c.Player, RankCost(kaiju.Rank).EvolutionCostBase * km.EvolutionCostRate / 10000 * 100);
            c.Player.RemoveKaiju(materials);
            kaiju.KaijuMasterId = next.KaijuMasterId;
            kaiju.Rank = next.Rank;
            kaiju.Level = 1;
            kaiju.Exp = 0;
            c.Player.Book.Add(next.KaijuMasterId);
            return Ok;
        }

        public ResultMassage SellMonster(Call c)
        {
            var p = c.Player;
            var materials = Materials(c);
            if (p.Decks.Values.Any(d => d.Intersect(materials).Any())) throw new ApiException("sell in pvp defence deck user_kaiju_id");
            if (materials.Any(p.Locks.Contains)) throw new ApiException("sell error");
            var price = materials.Select(p.FindKaiju).Sum(k => LevelRow(Kaiju(k.KaijuMasterId), k.Level)?.SellPrice ?? 0);
            p.RemoveKaiju(materials);
            p.User.UserStatus.MoneyPoint += price;
            return Ok;
        }

        public ResultMassage AwakeKaiju(Call c)
        {
            var kaiju = c.Player.FindKaiju(c.Long("monsterId"));
            var pattern = M.Get<AwakePatternMaster>("awake_pattern_master").FirstOrDefault(a => a.BaseKaijuId == kaiju.KaijuMasterId);
            if (pattern == null || kaiju.AwakeCount >= Kaiju(kaiju.KaijuMasterId).AwakeMax) throw new ApiException("awake error");
            var need = new[] { (pattern.MaterialItemId1, pattern.MaterialItemNum1), (pattern.MaterialItemId2, pattern.MaterialItemNum2), (pattern.MaterialItemId3, pattern.MaterialItemNum3), (pattern.MaterialItemId4, pattern.MaterialItemNum4), (pattern.MaterialItemId5, pattern.MaterialItemNum5) };
            if (need.Any(n => n.Item1 != 0 && (c.Player.Items.TryGetValue(n.Item1, out var have) ? have : 0) < n.Item2)) throw new ApiException("short item");
            foreach (var n in need) Take(c.Player, n.Item1, n.Item2);
            kaiju.AwakeCount++;
            kaiju.AwakeRank = kaiju.Rank;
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
            return new ResultMassage { Result = c.Player.Kaiju.Count >= s.BoxLimit + s.BoxLimitAdd ? "1" : "0" };
        }

        public ResultMassage AddBox(Call c)
        {
            var s = c.Player.User.UserStatus;
            if (s.BoxLimit + s.BoxLimitAdd >= 200) throw new ApiException("over monster box");
            if (s.GoldPoint < 10) throw new ApiException("short gold point");
            s.GoldPoint -= 10;
            s.BoxLimitAdd += 5;
            c.Player.User.TotalBoxLimit = s.BoxLimit + s.BoxLimitAdd;
            return Ok;
        }

        private PowerCoreMaster[] CoreMasters => M.Get<PowerCoreMaster>("power_core_master");

        /// <summary>The cost row of a core's level and its master's rank, as PowerCoreController and Scene1_6 read it.</summary>
        private PowerCoreCostMaster CoreCost(UserPowerCore core)
        {
            var rank = CoreMasters.FirstOrDefault(m => m.PowerCoreMasterId == core.PowerCoreMasterId && m.Level == core.Level)?.Rank;
            return M.Get<PowerCoreCostMaster>("power_core_cost_master").FirstOrDefault(x => x.Level == core.Level && x.Rank == rank);
        }

        private UserPowerCore Core(PlayerState p, long id) => p.Cores.FirstOrDefault(x => x.PowerCoreId == id) ?? throw new ApiException("power_core_id error");

        public UserPowerCoreList GetPowerCoreList(Call c) => new UserPowerCoreList { UserPowerCoreData = c.Player.Cores.ToArray(), PowerCoreParam = CoreMasters };

        public JContainer SetPowerCore(Call c) => SetCore(c, true);

        public JContainer RemovePowerCore(Call c) => SetCore(c, false);

        private JContainer SetCore(Call c, bool set)
        {
            var kaiju = c.Player.FindKaiju(c.Long("monsterId"));
            var core = Core(c.Player, c.Long("powerCoreId"));
            if (!set) Pay(c.Player, CoreCost(core)?.ReleaseCost ?? 0);
            long? value = set ? core.PowerCoreId : (long?)null;
            var pos = c.Arg<int>("pos");
            var old = new[] { kaiju.Core1, kaiju.Core2, kaiju.Core3, kaiju.Core4, kaiju.Core5, kaiju.Core6 }[Math.Clamp(pos, 1, 6) - 1];
            var replaced = c.Player.Cores.FirstOrDefault(x => x.PowerCoreId == old);
            if (replaced != null) replaced.IsSet = 0;
            switch (pos)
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

        /// <summary>Result is the outcome that UserData_p1 plays (1 success, 2 failure), drawn at the cost row's success rate in percent.</summary>
        public JContainer TrainingPowerCore(Call c)
        {
            var core = Core(c.Player, c.Long("powerCoreId"));
            if (!CoreMasters.Any(m => m.PowerCoreMasterId == core.PowerCoreMasterId && m.Level == core.Level + 1)) throw new ApiException("power core level max");
            var cost = CoreCost(core);
            Pay(c.Player, cost?.Cost ?? 0);
            var success = random.Next(100) < (cost?.SuccessRate ?? 100);
            if (success) core.Level++;
            return new JObject { ["Result"] = success ? 1 : 2, ["UserPowerCore"] = JObject.FromObject(core) };
        }

        public ResultMassage SellPowerCore(Call c)
        {
            foreach (var core in (c.Arg<long[]>("powerCoreIds") ?? new long[0]).Select(id => Core(c.Player, id)).ToList())
            {
                c.Player.Cores.Remove(core);
                c.Player.User.UserStatus.MoneyPoint += CoreCost(core)?.SellPrice ?? 0;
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
            // Items 6xxxx recover BP (PvP stamina), the others stamina.
            if (itemId / 10000 == 6) s.PvpSt = Math.Max(s.PvpSt, s.MaxPvpSt);
            else s.St = Math.Max(s.St, s.MaxSt);
            return Ok;
        }

        public ResultMassage ChangeItem(Call c)
        {
            var change = M.Get<ItemChangeMaster>("item_change_master").FirstOrDefault(x => x.ItemChangeMasterId == c.Long("itemChangeMasterId")) ?? throw new ApiException("item_change_master_id error");
            if (DateTime.Now < change.StartTime || DateTime.Now > change.EndTime) throw new ApiException("item change period error");
            var max = M.Get<ItemMaster>("item_master").FirstOrDefault(x => x.ItemMasterId == change.AfterItemMasterId)?.MaxItemNum ?? int.MaxValue;
            if ((c.Player.Items.TryGetValue(change.AfterItemMasterId, out var held) ? held : 0) >= max) throw new ApiException("change item over limit item");
            Pay(c.Player, change.MoneyPoint);
            Take(c.Player, change.ItemMasterId, change.UseCount);
            Give(c.Player, change.AfterItemMasterId, change.AfterCount);
            return Ok;
        }

        public User RecoverStByStone(Call c) => Recover(c, s => s.St = s.MaxSt);

        public User PvpStRecoverByStone(Call c) => Recover(c, s => s.PvpSt = s.MaxPvpSt);

        private User Recover(Call c, Action<UserStatus> recover)
        {
            var s = c.Player.User.UserStatus;
            if (s.GoldPoint < 10) throw new ApiException("short gold point");
            s.GoldPoint -= 10;
            recover(s);
            return c.Player.Now();
        }

        public long GetBuyCount(Call c) => c.Player.Count("buy" + c.Long("shopDisplayMasterId"));

        /// <summary>currencyType 2 pays opal, 3 coin (ShopItem.OPAL/COIN); the limited tab (3) charges the special price.</summary>
        public ResultMassage BuyItem(Call c)
        {
            var id = c.Long("shopDisplayMasterId");
            var shop = M.Get<ShopDisplayMaster>("shop_display_master").FirstOrDefault(x => x.ShopDisplayMasterId == id) ?? throw new ApiException("shop_display_master_id error");
            if (shop.StartTime > DateTime.Now || shop.EndTime < DateTime.Now) throw new ApiException("outside the specified period");
            if (shop.SellNum > 0 && c.Player.Count("buy" + id) >= shop.SellNum) throw new ApiException("Item exceeds a predetermined number of times.");
            var s = c.Player.User.UserStatus;
            var special = shop.TabType == 3;
            if (c.Arg<int>("currencyType") == 2)
            {
                var price = special ? shop.OpalSpecialPrice : shop.OpalPrice;
                if (s.GoldPoint < price) throw new ApiException("ShortOfStone");
                s.GoldPoint -= price;
            }
            else
            {
                var price = special ? shop.CoinSpecialPrice : shop.CoinPrice;
                if (s.MoneyPoint < price) throw new ApiException("ShortOfStone");
                s.MoneyPoint -= price;
            }
            foreach (var item in M.Get<ShopItemGroupMaster>("shop_item_group_master").Where(x => x.ShopItemGroupMasterId == shop.ShopItemGroupMasterId))
                Give(c.Player, item.ItemMasterId, item.ItemNum, item.Param1, item.Param2);
            c.Player.Count("buy" + id, 1);
            return Ok;
        }

        private GachaMaster Gacha(long id) => M.Get<GachaMaster>("gacha_master").FirstOrDefault(g => g.GachaMasterId == id) ?? throw new ApiException("gacha_master_id error");

        /// <summary>Pays as Scene4.GetPrice does (a variable gacha Price per roll, a fixed one Price once) in the gacha's
        /// item (20001 opal, 30001 coin, 40001 friend points, else an item), then draws from its weighted list.</summary>
        private UserKaiju[] Roll(Call c, GachaMaster g)
        {
            var p = c.Player;
            var s = p.User.UserStatus;
            var count = Math.Max(1, c.Arg<int>("count"));
            if (!p.Set("nonce").Add(c.Long("nonce"))) throw new ApiException("nonce error");
            if (p.Kaiju.Count + count > p.User.TotalBoxLimit) throw new ApiException("over monster box");
            // The rolls left as Scene4 counts them: the gacha's total limit, else its day limit.
            var limit = M.Get<GachaLimitMaster>("gacha_limit_master").FirstOrDefault(x => x.GachaMasterId == g.GachaMasterId);
            var day = M.Get<GachaLimitDayMaster>("gacha_limit_day_master").FirstOrDefault(x => x.GachaMasterId == g.GachaMasterId);
            if (limit != null ? p.Count("gacha" + g.GachaMasterId) + count > limit.LimitCount
                : day != null && p.Count("gacha" + g.GachaMasterId + "_" + DateTime.Today.ToString("yyyyMMdd")) + count > day.LimitDayCount) throw new ApiException("over gacha limit");
            var price = g.IsVariable == 1 ? (long)g.Price * count : g.Price;
            if (s.TutorialState == 4) price = 0; // the tutorial's first draw (at FIRST_TOUCH_REPORT_END) is free
            switch (g.ItemMasterId)
            {
                case 20001: if (s.GoldPoint < price) throw new ApiException("short gold point"); s.GoldPoint -= (int)price; break;
                case 30001: if (s.MoneyPoint < price) throw new ApiException("short money point"); s.MoneyPoint -= price; break;
                case 40001: if (s.FriendPoint < price) throw new ApiException("short friend point"); s.FriendPoint -= price; break;
                default: Take(p, g.ItemMasterId, (int)price); break;
            }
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

        public UserKaiju[] GachaRoll(Call c) => Roll(c, Gacha(c.Long("gachaMasterId")));

        private GachaMaster ByMethod(Call c) => M.Get<GachaMaster>("gacha_master").FirstOrDefault(g => g.ApiMethod == c.Arg<string>("apiMethod")) ?? Gacha(c.Long("gachaMasterId"));

        public UserKaiju[] GachaRollSpecial(Call c) => Roll(c, ByMethod(c));

        /// <summary>Draws as GachaRollSpecial and gives the gacha's bonus reward group (gacha_bonus_master) once.</summary>
        public GachaWithItemResult GachaRollWithItem(Call c)
        {
            var g = ByMethod(c);
            var kaiju = Roll(c, g);
            var group = M.Get<GachaBonusMaster>("gacha_bonus_master").FirstOrDefault(b => b.GachaMasterId == g.GachaMasterId)?.RewardGroupMasterId ?? 0;
            var over = Grant(c.Player, group);
            return new GachaWithItemResult
            {
                userKaijuList = kaiju, rewardGroupMasterId = group, overLimitItemIds = over,
                itemList = Rewards(group).Select(r => new Dictionary<string, long> { ["item_master_id"] = r.ItemMasterId, ["item_num"] = r.ItemNum }).ToList(),
            };
        }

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
