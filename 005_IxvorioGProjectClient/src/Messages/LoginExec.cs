/*
 * Holds a login reply: the user record, the session key string and the server-sent date, which is
 * read from the key "ToDay" into today.
 */
using Newtonsoft.Json;
using System;
using Ixvorio.GProject.Client.Models;
using System.Runtime.CompilerServices;

namespace Ixvorio.GProject.Client.Messages
{
	public class LoginExec
	{
		[JsonProperty( PropertyName = "User" )]
		public User UserData { get; set; }

		[JsonProperty( PropertyName = "SessionKey" )]
		public string sessionKey { get; set; }

		[JsonProperty( PropertyName = "ToDay" )]
		public DateTime today { get; set; }
	}
}
