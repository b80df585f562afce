using Newtonsoft.Json;
using Ixvorio.OnlineGameBase.Client.ClientModels;

/// <summary>
/// The platform's news answer (GetNews). Global, as NewsList and FriendAcceptController name it
/// without a common using.
/// </summary>
public class NewsMasterResult
{
	[JsonProperty( PropertyName = "NewsMasterList" )]
	public NewsMaster[] NewsMasterList { get; set; }
}
