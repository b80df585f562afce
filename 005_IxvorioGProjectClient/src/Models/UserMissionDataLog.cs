/*
 * Holds an id, a user id, a point master id, a mission data string and a creation time, mapped by
 * Newtonsoft.Json to snake_case names. Unlike the other models, it has no ProtoContract or
 * ProtoMember attributes, so protobuf-net has no member map for it.
 */
namespace Ixvorio.GProject.Client.Models
{
	public class UserMissionDataLog
	{
		private long id;

		private long userId;

		private long pointMasterId;

		/// <summary>
		/// MissionData is the only reference-type field. It is a plain string that nothing here
		/// parses, and it stays null until set.
		/// </summary>
		private string missionData;

		private global::System.DateTime created;

		[global::Newtonsoft.Json.JsonProperty(PropertyName = "id")]
		public long Id
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}

		[global::Newtonsoft.Json.JsonProperty(PropertyName = "user_id")]
		public long UserId
		{
			get
			{
				return userId;
			}
			set
			{
				userId = value;
			}
		}

		[global::Newtonsoft.Json.JsonProperty(PropertyName = "point_master_id")]
		public long PointMasterId
		{
			get
			{
				return pointMasterId;
			}
			set
			{
				pointMasterId = value;
			}
		}

		[global::Newtonsoft.Json.JsonProperty(PropertyName = "mission_data")]
		public string MissionData
		{
			get
			{
				return missionData;
			}
			set
			{
				missionData = value;
			}
		}

		[global::Newtonsoft.Json.JsonProperty(PropertyName = "created")]
		public global::System.DateTime Created
		{
			get
			{
				return created;
			}
			set
			{
				created = value;
			}
		}
	}
}
