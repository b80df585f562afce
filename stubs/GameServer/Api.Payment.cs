// Stand-in for the game's servers: the payment server, which the store plug-in posts each paid purchase's receipt to.
using System;
using System.Linq;
using Ixvorio.GProject.Client.Messages;
using Ixvorio.GProject.Client.Models;

namespace GameServerStub
{
    public partial class Api
    {
        /// <summary>
        /// A paid purchase: credits the product's opal and the rewards of its running shop bonus (the first, as the shop shows it)
        /// to the player, and adds the price to the month's total that GetCoinMonthly answers.
        /// </summary>
        public ResultMassage Payment(Call c)
        {
            var p = S.ByUserId(c.Long("playerId")) ?? throw new ApiException("player not found");
            var product = c.Arg<string>("productId");
            var item = M.Get<PaymentItemMaster>("payment_item_master").FirstOrDefault(x => x.ProductId == product) ?? throw new ApiException("product not found");
            Give(p, 20001, item.Num);
            var running = M.Get<ShopBonusMaster>("shop_bonus_master").Where(b => b.StartTime <= DateTime.Now && b.EndTime >= DateTime.Now).Select(b => b.ShopBonusMasterId).ToList();
            var bonus = M.Get<ShopBonusDetailMaster>("shop_bonus_detail_master").FirstOrDefault(d => d.ProductId == product && running.Contains(d.ShopBonusMasterId));
            if (bonus != null) foreach (var r in Rewards(bonus.RewardGroupMasterId)) Give(p, r.ItemMasterId, r.ItemNum, r.Param1, r.Param2);
            p.Count("coin", c.Arg<int>("price"));
            p.Count("purchases", 1);
            return Ok;
        }
    }
}
