/*
 * Carries an error message and numeric error code deserialized from JSON by Newtonsoft.Json.
 */
using Newtonsoft.Json;

namespace Ixvorio.GProject.Client.Messages
{
    /// <summary>
    /// The message is read from the JSON key "Error", not "ErrorMessage".
    /// </summary>
    public class ErrorResult
    {

		/// <summary>
		/// エラーメッセージ
		/// </summary>
		[JsonProperty(PropertyName = "Error")]
		public string ErrorMessage { get; set; }

		/// <summary>
		/// エラーコード
		/// </summary>
		[JsonProperty(PropertyName = "ErrorCode")]
		public int ErrorCode { get; set; }
    }
}
