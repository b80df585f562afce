/*
 * Returns a user's kaiju along with their master parameters and skill levels. The kaiju array is
 * named UserKaiju, the same name as its element type, which C# allows.
 */
using Newtonsoft.Json;
using Ixvorio.GProject.Client.Models;

namespace Ixvorio.GProject.Client.Messages
{
	public class UserKaijuList
	{
		[JsonProperty( PropertyName = "UserKaijuList" )]
		public UserKaiju[] UserKaiju { get; set; }

		[JsonProperty( PropertyName = "KaijuParam" )]
		public KaijuMaster[] KaijuMasterList { get; set; }

		/// <summary>
		/// ユーザーの獣のスキルレベルの情報を取得する。
		/// </summary>
		[JsonProperty( PropertyName = "UserKaijuSkillLevel" )]
		public UserKaijuSkillLevel[] UserKaijuSkillLevelList { get; set; }
	}
}
