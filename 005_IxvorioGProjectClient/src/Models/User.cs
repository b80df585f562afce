/*
 * Describes one player record that the client can read or write both as JSON, through
 * Newtonsoft.Json, and as protobuf, through protobuf-net, so each property carries a JSON key and
 * a protobuf field tag. Fields tagged 1 to 8 use snake_case JSON keys. Fields tagged 100 and above
 * use keys equal to their property names, and most of them hold nested objects that are encoded as
 * embedded messages. The two formats are keyed apart from the property names, so renaming a
 * property changes neither encoding, but changing a tag or a JSON key makes earlier data
 * unreadable.
 */
using System;
using Newtonsoft.Json;
using ProtoBuf;

namespace Ixvorio.GProject.Client.Models
{
    [ProtoContract]
    public class User
    {
        [JsonProperty(PropertyName = "user_id")]
        [ProtoMember(1)]
        public long UserId { get; set; }

        [ProtoMember(2)]
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [ProtoMember(3)]
        [JsonProperty(PropertyName = "level")]
        public int Level { get; set; }

        /// <summary>
        /// Nullable, so a JSON null or an absent protobuf field leaves it null rather than
        /// DateTime.MinValue, which is what the non-nullable Created gets in the same case.
        /// </summary>
        [ProtoMember(4)]
        [JsonProperty(PropertyName = "lastlogin")]
        public DateTime? Lastlogin { get; set; }

        [ProtoMember(5)]
        [JsonProperty(PropertyName = "created")]
        public DateTime Created { get; set; }

        /// <summary>
        /// Nullable like Lastlogin, so with no value it stays null instead of reading as 0.
        /// </summary>
        [ProtoMember(6)]
        [JsonProperty(PropertyName = "invite_code")]
        public int? InviteCode { get; set; }

        [ProtoMember(7)]
        [JsonProperty(PropertyName = "invited_by")]
        public long? InvitedBy { get; set; }

        /// <summary>
        /// Tags up to 15 fit their field key in one byte. From 16 on, as with every tag from 100
        /// upward below, the key takes two bytes.
        /// </summary>
        [ProtoMember(8)]
        [JsonProperty(PropertyName = "n_friends")]
        public int NFriends { get; set; }

        /// <summary>
        /// 今日ボックスガチャを引いてい場合はtrue
        /// </summary>
        [ProtoMember(100)]
        [JsonProperty(PropertyName = "TodayReceived")]
        public bool TodayReceived { get; set; }

        /// <summary>
        /// 今日の残りボックス回数
        /// </summary>
        [ProtoMember(101)]
        [JsonProperty(PropertyName = "TotalBoxLimit")]
        public int TotalBoxLimit { get; set; }

        [ProtoMember(102)]
        [JsonProperty(PropertyName = "UserViewId")]
        public long UserViewId { get; set; }

        /// <summary>
        /// 現状の上限人数
        /// </summary>
        [ProtoMember(103)]
        [JsonProperty(PropertyName = "FriendLimit")]
        public int FriendLimit { get; set; }

        [ProtoMember(104)]
        [JsonProperty(PropertyName = "CurrentServerTime")]
        public DateTime CurrentServerTime { get; set; }

        /// <summary>
        /// Tags jump from 104 to 106. Tag numbers need not be contiguous, and a number is only ever
        /// written for a property that declares it.
        /// </summary>
        [ProtoMember(106)]
        [JsonProperty(PropertyName = "PvpMatchingRankingTmp")]
        public PvpMatchingRankingTmp PvpMatchingRankingTmp { get; set; }

        /// <summary>
        /// This property and every nested-object property after it defaults to null, and
        /// protobuf-net writes nothing for a null member, so code reading a User should test each
        /// one before use.
        /// </summary>
        [ProtoMember(107)]
        [JsonProperty(PropertyName = "Session")]
        public Session Session { get; set; }

        /// <summary>
        /// Tags 127 and 128 are declared ahead of 108. protobuf-net matches fields by number, not
        /// by declaration order, so this placement does not change the encoding.
        /// </summary>
        [ProtoMember(127)]
        [JsonProperty(PropertyName = "UserBirthday")]
        public UserBirthday UserBirthday { get; set; }

        [ProtoMember(128)]
        [JsonProperty(PropertyName = "UserCounter")]
        public UserCounter UserCounter { get; set; }

        [ProtoMember(108)]
        [JsonProperty(PropertyName = "UserDestroyModeTutorial")]
        public UserDestroyModeTutorial UserDestroyModeTutorial { get; set; }

        [ProtoMember(109)]
        [JsonProperty(PropertyName = "UserKaijuFavorite")]
        public UserKaijuFavorite UserKaijuFavorite { get; set; }

        [ProtoMember(110)]
        [JsonProperty(PropertyName = "UserMissionContinue")]
        public UserMissionContinue UserMissionContinue { get; set; }

        [ProtoMember(111)]
        [JsonProperty(PropertyName = "UserMissionData")]
        public UserMissionData UserMissionData { get; set; }

        [ProtoMember(112)]
        [JsonProperty(PropertyName = "UserModelChange")]
        public UserModelChange UserModelChange { get; set; }

        [ProtoMember(113)]
        [JsonProperty(PropertyName = "UserOgbPaymentStatus")]
        public UserOgbPaymentStatus UserOgbPaymentStatus { get; set; }

        [ProtoMember(114)]
        [JsonProperty(PropertyName = "UserPvp")]
        public UserPvp UserPvp { get; set; }

        [ProtoMember(115)]
        [JsonProperty(PropertyName = "UserPvpDefenceHistory")]
        public UserPvpDefenceHistory UserPvpDefenceHistory { get; set; }

        [ProtoMember(116)]
        [JsonProperty(PropertyName = "UserPvpEventWins")]
        public UserPvpEventWins UserPvpEventWins { get; set; }

        [ProtoMember(117)]
        [JsonProperty(PropertyName = "UserPvpHistory")]
        public UserPvpHistory UserPvpHistory { get; set; }

        [ProtoMember(118)]
        [JsonProperty(PropertyName = "UserStatus")]
        public UserStatus UserStatus { get; set; }

        [ProtoMember(119)]
        [JsonProperty(PropertyName = "UserTutorialEnd")]
        public UserTutorialEnd UserTutorialEnd { get; set; }

        [ProtoMember(120)]
        [JsonProperty(PropertyName = "UserView")]
        public UserView UserView { get; set; }

        [ProtoMember(121)]
        [JsonProperty(PropertyName = "UserWebFormData02")]
        public UserWebFormData02 UserWebFormData02 { get; set; }

        [ProtoMember(122)]
        [JsonProperty(PropertyName = "UserWebFormNoahId")]
        public UserWebFormNoahId UserWebFormNoahId { get; set; }
    }
}
