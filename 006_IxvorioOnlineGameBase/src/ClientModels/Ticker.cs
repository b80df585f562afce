using System;
using Newtonsoft.Json;

namespace Ixvorio.OnlineGameBase.Client.ClientModels
{
	/// <summary>
	/// One ticker notice. Param packs priority, page and page parameter in decimal (see DrawTicker).
	/// </summary>
	public class Ticker
	{
		[JsonProperty( PropertyName = "Body" )]
		public string Body { get; set; }

		[JsonProperty( PropertyName = "Expires" )]
		public DateTime? Expires { get; set; }

		[JsonProperty( PropertyName = "Param" )]
		public long? Param { get; set; }
	}
}
