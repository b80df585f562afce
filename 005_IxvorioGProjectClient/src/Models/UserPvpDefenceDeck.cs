/*
 * Describes one defence deck of a user: the deck number PvpDefenceDeckId and six Kaiju ids in
 * slots 00 to 05. These are exchanged via snake_case JSON keys and protobuf tags 1 to 8.
 */
using Newtonsoft.Json;
using ProtoBuf;

namespace Ixvorio.GProject.Client.Models
{
	[ProtoContract()]
	public class UserPvpDefenceDeck 
	{
	
		[JsonProperty(PropertyName = "user_id")]
		[ProtoMember(1)]
		public long UserId {get; set; }
		
		[JsonProperty(PropertyName = "pvp_defence_deck_id")]
		[ProtoMember(2)]
		public int PvpDefenceDeckId {get; set; }
		
		/// <summary>
		/// Here slots 00 to 05 map to tags 3 to 8, while UserPvp gives the same-named slots tags 9
		/// to 14. Tag numbers therefore cannot be copied between the two classes.
		/// </summary>
		[ProtoMember(3)]
		[JsonProperty(PropertyName = "user_kaiju_id_00")]
		public long UserKaijuId00 {get; set; }
		
		[JsonProperty(PropertyName = "user_kaiju_id_01")]
		[ProtoMember(4)]
		public long UserKaijuId01 {get; set; }
		
		[ProtoMember(5)]
		[JsonProperty(PropertyName = "user_kaiju_id_02")]
		public long UserKaijuId02 {get; set; }
		
		[ProtoMember(6)]
		[JsonProperty(PropertyName = "user_kaiju_id_03")]
		public long UserKaijuId03 {get; set; }
		
		[ProtoMember(7)]
		[JsonProperty(PropertyName = "user_kaiju_id_04")]
		public long UserKaijuId04 {get; set; }
		
		[JsonProperty(PropertyName = "user_kaiju_id_05")]
		[ProtoMember(8)]
		public long UserKaijuId05 {get; set; }
	}
}
