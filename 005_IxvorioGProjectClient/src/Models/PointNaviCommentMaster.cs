/*
 * Pairs a point navi master id with its comment text, read from JSON keys or protobuf tags 1 and
 * 2.
 */
using Newtonsoft.Json;
using ProtoBuf;
namespace Ixvorio.GProject.Client.Models
{
	[ProtoContract]
	public class PointNaviCommentMaster
	{
		private long pointNaviMasterId;

		private string pointNaviComment;

		[ProtoMember(1)]
		[JsonProperty(PropertyName = "point_navi_master_id")]
		public long PointNaviMasterId
		{
			get
			{
				return pointNaviMasterId;
			}
			set
			{
				pointNaviMasterId = value;
			}
		}

		/// <summary>
		/// The comment is a string, so it stays null when the key or tag is absent from the input.
		/// </summary>
		[ProtoMember(2)]
		[JsonProperty(PropertyName = "point_navi_comment")]
		public string PointNaviComment
		{
			get
			{
				return pointNaviComment;
			}
			set
			{
				pointNaviComment = value;
			}
		}
	}
}
