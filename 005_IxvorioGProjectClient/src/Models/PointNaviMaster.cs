/*
 * Describes one navi entry, keyed by its point navi master id and tied to a point master id. It
 * also holds a navi character id and three int settings for cut-in type, display type and
 * position. Values are stored as they arrive.
 */
using Newtonsoft.Json;
using ProtoBuf;
namespace Ixvorio.GProject.Client.Models
{
	[ProtoContract]
	public class PointNaviMaster
	{
		private long pointNaviMasterId;

		private long pointMasterId;

		private int naviCharaId;

		private int cutInType;

		private int displayType;

		private int position;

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

		[ProtoMember(2)]
		[JsonProperty(PropertyName = "point_master_id")]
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

		[JsonProperty(PropertyName = "navi_chara_id")]
		[ProtoMember(3)]
		public int NaviCharaId
		{
			get
			{
				return naviCharaId;
			}
			set
			{
				naviCharaId = value;
			}
		}

		/// <summary>
		/// CutInType, DisplayType and Position are plain ints with no enum or range check in this
		/// class. Any value in the data is kept, and a missing field leaves 0.
		/// </summary>
		[ProtoMember(4)]
		[JsonProperty(PropertyName = "cut_in_type")]
		public int CutInType
		{
			get
			{
				return cutInType;
			}
			set
			{
				cutInType = value;
			}
		}

		[JsonProperty(PropertyName = "display_type")]
		[ProtoMember(5)]
		public int DisplayType
		{
			get
			{
				return displayType;
			}
			set
			{
				displayType = value;
			}
		}

		[ProtoMember(6)]
		[JsonProperty(PropertyName = "position")]
		public int Position
		{
			get
			{
				return position;
			}
			set
			{
				position = value;
			}
		}
	}
}
