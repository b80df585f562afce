/*
 * Wraps a reply whose only content is a Result string.
 */
using Newtonsoft.Json;

namespace Ixvorio.GProject.Client.Messages
{
	public class ResultMassage
	{
		[JsonProperty( PropertyName = "Result" )]
		public string Result { get; set; }
	}
}
