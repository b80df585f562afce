/*
 * Holds application-wide settings as a static string-to-string table read by key. Flags such as
 * IsSandbox and the debug flag are stored as the strings "true" or "false". SystemInfo.deviceModel
 * is captured once by a static initializer.
 */
using UnityEngine;
using System.Collections.Generic;

public class Config : MonoBehaviour {

	//通信内容
	public static Dictionary<string, string>parameter = new Dictionary<string, string>()
	{
		{"OGBApiHost","https://ogb.example/gproj/Api"},

		{"ApiHost", "http://api.example:80"},

		{"CdnHost", "http://api-cdn.example:80"},

		//課金サーバー（ストアプラグインのコールバック先）
		{"PaymentCallbackUrl", "https://coin.payment.example/gproj/"},

		{"PaymentSandboxCallbackUrl", "https://203.0.113.10:1080/test/"},

		/*
		 * 本番かサンドボックスかの状態。本番は「false」サンドボックスは「true」
		 */
		{"IsSandbox", "false"},

		{"Secret", "YOUR_SECRET"},

		{"Appname", "gproj"},

		//デバッグログ表示
		{"NoahDebugFlag", "false"},

	};

	//通信時に必要なので、起動時に一度だけパラメータを取得させます
	public static string DeviceType = SystemInfo.deviceModel;
}
