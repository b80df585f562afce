/*
 * Holds a training reply: the updated kaiju, their master parameters, an exp-up type code and
 * skill level-up details given as positions and before-after strings. Its first two keys are the
 * same as in UserKaijuList.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Ixvorio.GProject.Client.Models;

namespace Ixvorio.GProject.Client.Messages
{
	public class TrainingResult
	{
		[JsonProperty( PropertyName = "UserKaijuList" )]
		public UserKaiju[] UserKaiju { get; set; }

		[JsonProperty( PropertyName = "KaijuParam" )]
		public KaijuMaster[] KaijuMasterList { get; set; }

		[JsonProperty( PropertyName = "ExpUpType" )]
		public int ExpUpType { get; set; }

		[JsonProperty( PropertyName = "SkillUpPos" )]
		public List<int> SkillUpPos { get; set; }

		[JsonProperty( PropertyName = "SkillLevelBeforeAfter" )]
		public List<string> SkillLevelBeforeAfter { get; set; }

		[JsonProperty( PropertyName = "IsSkillLevelUp" )]
		public bool IsSkillLevelUp { get; set; }

	}
}
