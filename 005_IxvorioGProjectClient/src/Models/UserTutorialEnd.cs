/*
 * Records when a user finished the tutorial; the DateTime at tag 2 travels as JSON key
 * tutorial_end_time.
 */
using System;
using ProtoBuf;
using Newtonsoft.Json;

namespace Ixvorio.GProject.Client.Models
{
	[ProtoContract]
	public class UserTutorialEnd
	{
		[ProtoMember(1)]
		[JsonProperty(PropertyName = "user_id")]
		public long UserId { get; set; }

		[JsonProperty(PropertyName = "tutorial_end_time")]
		[ProtoMember(2)]
		public System.DateTime TutorialEndTime { get; set; }
	}
}
