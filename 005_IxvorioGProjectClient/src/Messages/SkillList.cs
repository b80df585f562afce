/*
 * Groups four skill master arrays: skill levels, skill lists, skills and target elements. Each
 * JSON key is the element type's name, and each property adds List to that name.
 */
using Newtonsoft.Json;
using Ixvorio.GProject.Client.Models;

namespace Ixvorio.GProject.Client.Messages
{
	public class SkillList
	{
		[JsonProperty( PropertyName = "SkillLevelMaster" )]
		public SkillLevelMaster[] SkillLevelMasterList { get; set; }

		[JsonProperty( PropertyName = "SkillListMaster" )]
		public SkillListMaster[] SkillListMasterList { get; set; }

		[JsonProperty( PropertyName = "SkillMaster" )]
		public SkillMaster[] SkillMasterList { get; set; }

		[JsonProperty( PropertyName = "TargetElementMaster" )]
		public TargetElementMaster[] TargetElementMasterList { get; set; }

	}
}
