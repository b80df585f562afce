// Stand-in for the game's servers: devices, login challenges, sessions and users, in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Ixvorio.GProject.Client.Models;
using DeviceRecord = Ixvorio.GProject.Client.Models.Device;

namespace GameServerStub
{
    public class ServerState
    {
        public readonly Dictionary<long, DeviceRecord> Devices = new Dictionary<long, DeviceRecord>();
        public readonly Dictionary<long, PlayerState> Users = new Dictionary<long, PlayerState>();
        private readonly Dictionary<string, LoginChallenge> challenges = new Dictionary<string, LoginChallenge>();
        private readonly Dictionary<string, PlayerState> sessions = new Dictionary<string, PlayerState>();
        private readonly Masters masters;
        private long lastId = 1000;

        public ServerState(Masters masters)
        {
            this.masters = masters;
            var helper = new PlayerState(NextId(), "Helper", masters, this);
            Users[helper.User.UserId] = helper;
        }

        public long NextId() => ++lastId;

        public long Register(string name, string authCode)
        {
            var player = new PlayerState(NextId(), name, masters, this);
            // Every new user starts with the server's helper as a friend, so missions can pick one.
            var helper = Users.Values.First();
            player.Friends[helper.User.UserId] = new UserFriend { UserId = player.User.UserId, FriendUserId = helper.User.UserId, Status = 1, Updated = DateTime.Now };
            helper.Friends[player.User.UserId] = new UserFriend { UserId = helper.User.UserId, FriendUserId = player.User.UserId, Status = 1, Updated = DateTime.Now };
            player.User.NFriends = 1;
            Users[player.User.UserId] = player;
            var device = new DeviceRecord { DeviceId = NextId(), AuthCode = authCode, UserId = player.User.UserId, Created = DateTime.Now };
            Devices[device.DeviceId] = device;
            return device.DeviceId;
        }

        /// <summary>Binds a new device to the user whose CreatePassword gave this password.</summary>
        public long Bind(string password, string authCode)
        {
            var player = Users.Values.FirstOrDefault(p => p.User.UserModelChange != null && p.User.UserModelChange.Password.ToString() == password) ?? throw new ApiException("password error");
            var device = new DeviceRecord { DeviceId = NextId(), AuthCode = authCode, UserId = player.User.UserId, Created = DateTime.Now };
            Devices[device.DeviceId] = device;
            player.User.UserModelChange = null;
            return device.DeviceId;
        }

        public LoginChallenge Challenge(long deviceId)
        {
            if (!Devices.ContainsKey(deviceId)) throw new ApiException("Device Not registered. RegisterDevice first.");
            var c = new LoginChallenge { DeviceId = deviceId, Challenge = Guid.NewGuid().ToString("N"), Expires = DateTime.Now.AddMinutes(5) };
            challenges[c.Challenge] = c;
            return c;
        }

        /// <summary>Checks hex(SHA256(challenge + authCode)) and opens a session.</summary>
        public (PlayerState, string) Login(long deviceId, string challenge, string response)
        {
            if (!Devices.TryGetValue(deviceId, out var device)) throw new ApiException("Device Not registered. RegisterDevice first.");
            if (challenge == null || !challenges.Remove(challenge, out var c) || c.DeviceId != deviceId || c.Expires < DateTime.Now)
                throw new ApiException("Challenge expired.");
            var expected = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(challenge + device.AuthCode)));
            if (!string.Equals(expected, response, StringComparison.OrdinalIgnoreCase)) throw new ApiException("Login failed.");
            var player = Users[device.UserId];
            player.User.Lastlogin = DateTime.Now;
            var key = Guid.NewGuid().ToString("N");
            sessions[key] = player;
            return (player, key);
        }

        public PlayerState BySession(string key) => key != null && sessions.TryGetValue(key, out var p) ? p : null;

        public PlayerState ByUserId(long userId) => Users.TryGetValue(userId, out var p) ? p : null;

        public PlayerState ByViewId(long viewId) => Users.Values.FirstOrDefault(p => p.User.UserViewId == viewId);
    }
}
