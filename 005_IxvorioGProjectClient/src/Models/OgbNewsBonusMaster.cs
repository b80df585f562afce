/*
 * Holds one record that links a news master id to a reward group master id, with an int parameter
 * and a start and end time. It has no logic beyond field-backed getters and setters.
 */
using System;
using Newtonsoft.Json;
using ProtoBuf;
namespace Ixvorio.GProject.Client.Models
{
	[ProtoContract]
	public class OgbNewsBonusMaster
	{
		private int newsMasterId;

		private long rewardGroupMasterId;

		private int param;

		private DateTime startTime;

		private DateTime endTime;

		/// <summary>
		/// The ProtoMember numbers 1 to 5 are the protobuf field tags, and the JsonProperty names
		/// are the snake_case JSON keys. Renumbering a tag or renaming a key stops existing data
		/// from filling this property.
		/// </summary>
		[ProtoMember(1)]
		[JsonProperty(PropertyName = "news_master_id")]
		public int NewsMasterId
		{
			get
			{
				return newsMasterId;
			}
			set
			{
				newsMasterId = value;
			}
		}

		[ProtoMember(2)]
		[JsonProperty(PropertyName = "reward_group_master_id")]
		public long RewardGroupMasterId
		{
			get
			{
				return rewardGroupMasterId;
			}
			set
			{
				rewardGroupMasterId = value;
			}
		}

		[ProtoMember(3)]
		[JsonProperty(PropertyName = "param")]
		public int Param
		{
			get
			{
				return param;
			}
			set
			{
				param = value;
			}
		}

		[ProtoMember(4)]
		[JsonProperty(PropertyName = "start_time")]
		public DateTime StartTime
		{
			get
			{
				return startTime;
			}
			set
			{
				startTime = value;
			}
		}

		[ProtoMember(5)]
		[JsonProperty(PropertyName = "end_time")]
		public DateTime EndTime
		{
			get
			{
				return endTime;
			}
			set
			{
				endTime = value;
			}
		}
	}
}
