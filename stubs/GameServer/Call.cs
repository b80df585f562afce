// Stand-in for the game's servers: one API call, its JSON body and the logged-in player.
using System;
using Newtonsoft.Json.Linq;

namespace GameServerStub
{
    public class Call
    {
        public readonly JObject Body;
        public readonly PlayerState Player;

        public Call(JObject body, PlayerState player)
        {
            Body = body;
            Player = player;
        }

        /// <summary>The body value under the GameApi parameter's name, or default when absent.</summary>
        public T Arg<T>(string key)
        {
            var token = Body.GetValue(key, StringComparison.OrdinalIgnoreCase);
            return token == null || token.Type == JTokenType.Null ? default : token.ToObject<T>();
        }

        public long Long(string key) => Arg<long>(key);
    }
}
