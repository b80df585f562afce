/*
 * JSON-only model whose keys are the property names as written, not snake_case; Json.NET parses
 * Created into a DateTime.
 */
using System;
using Newtonsoft.Json;

namespace Ixvorio.OnlineGameBase.Client.ClientModels
{
	/// <summary>
	/// One news item, with the user's read state.
	/// </summary>
	public class NewsMaster
	{
		[JsonProperty( PropertyName = "NewsMasterId" )]
		public int NewsMasterId { get; set; }

		[JsonProperty( PropertyName = "Title" )]
		public string Title { get; set; }

		[JsonProperty( PropertyName = "Body" )]
		public string Body { get; set; }

		[JsonProperty( PropertyName = "Created" )]
		public DateTime Created { get; set; }

		/// <summary>
		/// Read is false when the key is absent.
		/// </summary>
		[JsonProperty( PropertyName = "Read" )]
		public bool Read { get; set; }
	}
}
