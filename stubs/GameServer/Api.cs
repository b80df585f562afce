// Stand-in for the game's servers: the endpoints, one public method per GameApi call name (account, masters, platform).
using System;
using System.Linq;
using Ixvorio.GProject.Client.Messages;
using Ixvorio.GProject.Client.Models;
using Ixvorio.OnlineGameBase.Client.ClientModels;
using Ixvorio.OnlineGameBase.Client.ClientModels.Help;

namespace GameServerStub
{
    public partial class Api
    {
        private readonly GameServer server;
        private readonly Random random = new Random();

        public Api(GameServer server)
        {
            this.server = server;
        }

        private Masters M => server.Masters;
        private ServerState S => server.State;
        private static ResultMassage Ok => new ResultMassage { Result = "OK" };
        private static long Unix(DateTime t) => new DateTimeOffset(t).ToUnixTimeSeconds();

        public RegisterResult RegisterDevice(Call c) => new RegisterResult { DeviceId = S.Register(c.Arg<string>("name"), c.Arg<string>("authCode")) };

        public RegisterResult BindDevice(Call c) => new RegisterResult { DeviceId = S.Bind(c.Arg<string>("password"), c.Arg<string>("authCode")) };

        public LoginChallenge LoginChallenge(Call c) => S.Challenge(c.Long("deviceId"));

        public LoginExec Login(Call c)
        {
            var (player, key) = S.Login(c.Long("deviceId"), c.Arg<string>("challenge"), c.Arg<string>("response"));
            return new LoginExec { UserData = player.Now(), sessionKey = key, today = DateTime.Today };
        }

        public User UpdateUser(Call c) => c.Player.Now();

        public User UpdateTutorialState(Call c)
        {
            var status = c.Player.User.UserStatus;
            var state = c.Body.ContainsKey("state") ? c.Arg<int>("state") : status.TutorialState + 1;
            status.TutorialState = Math.Max(status.TutorialState, state);
            if (status.TutorialState >= 6 && c.Player.TutorialEnd == null) c.Player.TutorialEnd = DateTime.Now;
            return c.Player.Now();
        }

        public ResultMassage NameUpdate(Call c)
        {
            c.Player.User.Name = c.Arg<string>("name");
            return Ok;
        }

        /// <summary>OK once the payment server has recorded a purchase of the user's.</summary>
        public ResultMassage Sync(Call c) => new ResultMassage { Result = c.Player.Count("purchases") > 0 ? "OK" : "NoPurchase" };

        public UserModelChange CreatePassword(Call c) => c.Player.User.UserModelChange = new UserModelChange { UserId = c.Player.User.UserId, Password = random.Next(10000000, 99999999) };

        public long GetUserTutorialEndUnixTime(Call c) => c.Player.TutorialEnd is DateTime t ? Unix(t) : 0;

        public UserCounter GetUserCounter(Call c) => c.Player.User.UserCounter;

        public ResultMassage ResetUserCounter(Call c)
        {
            var counter = c.Player.User.UserCounter;
            switch (c.Arg<int>("counterType"))
            {
                case 1: counter.HelpCount = 0; break;
                case 2: counter.CommentCount = 0; break;
                case 3: counter.RequestCount = 0; break;
                case 4: counter.HelloCount = 0; break;
            }
            return Ok;
        }

        public long GetUserBirthday(Call c) => c.Player.Birthday;

        public ResultMassage SetUserBirthday(Call c)
        {
            c.Player.Birthday = c.Long("birthday");
            return Ok;
        }

        public long GetCoinMonthly(Call c) => c.Player.Count("coin");

        public byte[] GetProto(Call c) => M.Proto(c.Arg<string>("table"));

        public Array GetKaijuDataForElementId(Call c) => M.Get<KaijuMaster>("kaiju_master").Where(k => k.ElementId == c.Arg<int>("optionId")).ToArray();

        public KaijuLevelMaster[] GetAllKaijuLevelMasterList(Call c) => M.Get<KaijuLevelMaster>("kaiju_level_master");

        public AwakePatternMaster[] GetAwakeList(Call c) => M.Get<AwakePatternMaster>("awake_pattern_master");

        public CostRankRateMaster[] GetCostRankRateList(Call c) => M.Get<CostRankRateMaster>("cost_rank_rate_master");

        // The platform's results from its tables (masters/ticker.json, help_category.json, news_master.json).
        public TickerResult GetTicker(Call c) => new TickerResult { TickerList = M.Get<Ticker>("ticker").ToList() };

        public HelpResult GetHelp(Call c) => new HelpResult { HelpCategory = M.Get<HelpCategory>("help_category").ToList() };

        /// <summary>The news with the user's read state; GetNews needs no session, so the user comes from userId.</summary>
        public NewsMasterResult GetNews(Call c)
        {
            var p = c.Player ?? S.ByUserId(c.Long("userId"));
            return new NewsMasterResult
            {
                NewsMasterList = M.Get<NewsMaster>("news_master").Select(n => new NewsMaster { NewsMasterId = n.NewsMasterId, Title = n.Title, Body = n.Body, Created = n.Created, Read = p != null && p.Read.Contains("news" + n.NewsMasterId) }).ToArray(),
            };
        }

        public ResultMassage SetNewsRead(Call c)
        {
            c.Player.Read.Add("news" + c.Arg<string>("newsId"));
            return Ok;
        }

        /// <summary>The news item's bonus row whose period holds now.</summary>
        private OgbNewsBonusMaster OgbBonus(Call c) => M.Get<OgbNewsBonusMaster>("ogb_news_bonus_master").FirstOrDefault(b => b.NewsMasterId == c.Long("newsId") && b.StartTime <= DateTime.Now && DateTime.Now <= b.EndTime);

        /// <summary>1 when the news item has a bonus in its period that the user has not received yet.</summary>
        public long CheckOgbBonus(Call c) => c.Player.Read.Contains("ogb" + c.Long("newsId")) || OgbBonus(c) == null ? 0 : 1;

        public ResultMassage AddOgbBonus(Call c)
        {
            var bonus = OgbBonus(c);
            if (bonus != null && c.Player.Read.Add("ogb" + c.Long("newsId"))) Present(c.Player, bonus.RewardGroupMasterId);
            return Ok;
        }
    }
}
