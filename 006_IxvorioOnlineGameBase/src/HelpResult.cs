using System.Collections.Generic;
using Newtonsoft.Json;
using Ixvorio.OnlineGameBase.Client.ClientModels.Help;

/// <summary>
/// The platform's FAQ answer (GetHelp): categories, each with its questions. Global, as DrawFaq
/// and CommunicationManager name it without a common using.
/// </summary>
public class HelpResult
{
	[JsonProperty( PropertyName = "HelpCategory" )]
	public List<HelpCategory> HelpCategory { get; set; }
}
