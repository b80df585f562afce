using Newtonsoft.Json;
using Ixvorio.GProject.Client.Models;
namespace Ixvorio.GProject.Client.Messages
{
    /// <summary>
    /// Each count binds to the JSON key of the same name. A key the server omits stays 0, so an
    /// absent count reads as zero. Event results carry wins and a maximum but no losses. The counts
    /// are int, so a number beyond the int range fails deserialization instead of wrapping.
    /// </summary>
    public class UserPvpHistoryData
    {
		/// <summary>
		/// pvp総戦績・勝利数
		/// </summary>
		[JsonProperty(PropertyName = "WinCount")]
		public int WinCount { get; set; }

		/// <summary>
		/// pvp総戦績・敗北数
		/// </summary>
		[JsonProperty(PropertyName = "LoseCount")]
		public int LoseCount { get; set; }

		/// <summary>
		/// pvp日次戦績・勝利数
		/// </summary>
		[JsonProperty(PropertyName = "DayWinCount")]
		public int DayWinCount { get; set; }

		/// <summary>
		/// pvp日次戦績・敗北数
		/// </summary>
		[JsonProperty(PropertyName = "DayLoseCount")]
		public int DayLoseCount { get; set; }

		/// <summary>
		/// pvp防衛戦総戦績・勝利数
		/// </summary>
		[JsonProperty(PropertyName = "DefenceWinCount")]
		public int DefenceWinCount { get; set; }

		/// <summary>
		/// pvp防衛戦総戦績・敗北数
		/// </summary>
		[JsonProperty(PropertyName = "DefenceLoseCount")]
		public int DefenceLoseCount { get; set; }

		/// <summary>
		/// pvp防衛戦日次戦績・勝利数
		/// </summary>
		[JsonProperty(PropertyName = "DefenceDayWinCount")]
		public int DefenceDayWinCount { get; set; }

        /// <summary>
        /// pvp防衛戦日次戦績・敗北数
        /// </summary>
        [JsonProperty(PropertyName = "DefenceDayLoseCount")]
        public int DefenceDayLoseCount { get; set; }


		/// <summary>
		/// イベントpvp総戦績・勝利数
		/// </summary>
		[JsonProperty(PropertyName = "EventWinCount")]
		public int EventWinCount { get; set; }

        /// <summary>
        /// イベントpvp最大勝利数
        /// </summary>
        [JsonProperty(PropertyName = "EventWinMaxCount")]
        public int EventWinMaxCount { get; set; }

		/// <summary>
		/// ユーザーデータ
		/// </summary>
		[JsonProperty(PropertyName = "User")]
		public User User { get; set; }
    }
}
