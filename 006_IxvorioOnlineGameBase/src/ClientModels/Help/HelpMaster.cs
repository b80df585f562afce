using Newtonsoft.Json;

namespace Ixvorio.OnlineGameBase.Client.ClientModels.Help
{
	/// <summary>
	/// One FAQ question and its answer.
	/// </summary>
	public class HelpMaster
	{
		[JsonProperty( PropertyName = "Title" )]
		public string Title { get; set; }

		[JsonProperty( PropertyName = "Body" )]
		public string Body { get; set; }
	}
}
