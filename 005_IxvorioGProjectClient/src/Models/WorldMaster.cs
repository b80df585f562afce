/*
 * Maps one world master entry for protobuf-net (tags 1 and 2) and Json.NET; Name stays null until
 * assigned.
 */
using Newtonsoft.Json;
using ProtoBuf;

namespace Ixvorio.GProject.Client.Models
{
    [ProtoContract]
    public class WorldMaster
    {
		public WorldMaster ()
		{
		}
		
		
		long _world_master_id;
		/// <summary>
		/// Tag numbers must stay fixed for encoded data.
		/// </summary>
		[ProtoMember(1)]
		[JsonProperty("world_master_id")]
		public long WorldMasterId
		{
			get {return _world_master_id;}
			set {_world_master_id = value;}
		}
		
		string _name;
		[ProtoMember(2)]
		[JsonProperty("name")]
		public string Name
		{
			get {return _name;}
			set {_name = value;}
		}
	}
}
