/*
 * Carries the numeric device ID that a registration reply returns.
 */
using Newtonsoft.Json;

namespace Ixvorio.GProject.Client.Messages
{
	public class RegisterResult
	{
		[JsonProperty( PropertyName = "DeviceId" )]
		public long DeviceId { get; set; }
	}
}
