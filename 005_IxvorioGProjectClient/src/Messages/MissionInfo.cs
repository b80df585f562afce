/*
 * Bundles the master tables and user mission rows that a mission setup reply sends, and
 * deserializes each of them as an array from its own key. Several C# names differ from their JSON
 * keys, so only the JsonProperty names have to match the server.
 */
using Newtonsoft.Json;
using Ixvorio.GProject.Client.Models;

namespace Ixvorio.GProject.Client.Messages
{
	public class MissionInfo
	{
		[JsonProperty( PropertyName = "DestroyModeDropMaster" )]
		public DestroyModeDropMaster[] DestroyModeDropMasterList { get; set; }
		[JsonProperty( PropertyName = "DestroyObjectMaster" )]
		public DestroyObjectMaster[] DestroyObjectMasterList { get; set; }
		/// <summary>
		/// Reads the key DestroyObjectRateList into a weight-master array, and renaming the
		/// property would leave this key unchanged.
		/// </summary>
		[JsonProperty( PropertyName = "DestroyObjectRateList" )]
		public DestroyObjectWeightMaster[] DestroyObjectWeightList { get; set; }
		[JsonProperty( PropertyName = "EnemyDropList" )]
		public MissionDropMaster[] EnemyDropList { get; set; }
		[JsonProperty( PropertyName = "EnemyMaster" )]
		public EnemyMaster[] EnemyMasterList { get; set; }
		[JsonProperty( PropertyName = "UserMission" )]
		public UserMission[] UserMissionList { get; set; }
		[JsonProperty( PropertyName = "EventMaster" )]
		public EventMissionMaster[] EventMissionMasterList { get; set; }
		/// <summary>
		/// The keys kaijuMaster, kaijuLevelMaster and waveInfo start in lowercase, unlike the other
		/// keys, and are kept exactly as written.
		/// </summary>
		[JsonProperty( PropertyName = "kaijuMaster" )]
		public KaijuMaster[] KaijuMasterList { get; set; }
		[JsonProperty( PropertyName = "kaijuLevelMaster" )]
		public KaijuLevelMaster[] KaijuLevelMasterList { get; set; }

		//使用しないものもあるけど念のためここに出しておく。
		[JsonProperty( PropertyName = "PowerCoreMaster" )]
		public PowerCoreMaster[] PowerCoreMasterList { get; set; }

		[JsonProperty( PropertyName = "PowerCoreBonusPatternMaster" )]
		public PowerCoreBonusPatternMaster[] PowerCoreBonusPatternMasterList { get; set; }

		[JsonProperty( PropertyName = "waveInfo" )]
		public WaveMaster[] WaveInfoList{ get; set; }

	}
}
