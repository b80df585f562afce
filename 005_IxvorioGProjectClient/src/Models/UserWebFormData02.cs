/*
 * Pairs a user ID with one form_list_value string, carried as-is without parsing here.
 */
using ProtoBuf;
using Newtonsoft.Json;

namespace Ixvorio.GProject.Client.Models
{
	[ProtoContract]
	public class UserWebFormData02
	{
		[ProtoMember(1)]
		[JsonProperty(PropertyName = "user_id")]
		public long UserId { get; set; }

		[ProtoMember(2)]
		[JsonProperty(PropertyName = "form_list_value")]
		public string FormListValue { get; set; }
	}
}
