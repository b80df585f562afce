using System.Collections.Generic;
using Newtonsoft.Json;

namespace Ixvorio.OnlineGameBase.Client.ClientModels.Help
{
	/// <summary>
	/// One FAQ category: its name and its questions.
	/// </summary>
	public class HelpCategory
	{
		[JsonProperty( PropertyName = "CategoryName" )]
		public string CategoryName { get; set; }

		[JsonProperty( PropertyName = "HelpList" )]
		public List<HelpMaster> HelpList { get; set; }
	}
}
