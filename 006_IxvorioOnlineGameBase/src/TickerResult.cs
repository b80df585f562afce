using System.Collections.Generic;
using Newtonsoft.Json;
using Ixvorio.OnlineGameBase.Client.ClientModels;

/// <summary>
/// The platform's ticker answer (GetTicker). Global, as DrawTicker and CommunicationManager name
/// it without a common using.
/// </summary>
public class TickerResult
{
	[JsonProperty( PropertyName = "TickerList" )]
	public List<Ticker> TickerList { get; set; }
}
