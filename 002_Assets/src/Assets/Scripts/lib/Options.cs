using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Assets.Scripts.lib
{
	/// <summary>
	/// The init flags that the server hands out before login (GetInitMaster) for the client's version:
	/// maintenance ("maint"), a required update ("upgrade"), store review mode ("ringo"), and the store URL.
	/// </summary>
	public static class Options
	{
		private static Dictionary<string, bool> flags = new Dictionary<string, bool>();

		/// <summary>The client's own version (GameApi.Version), empty until the init master has been read; Scene6 waits for it.</summary>
		public static string VersionName = string.Empty;
		public static string MarketUrl = string.Empty;

		/// <summary>
		/// The answer of GetInitMaster once it has been read and allows play; null before, and
		/// while the server reports maintenance or a required update. Login waits for it.
		/// </summary>
		public static object InitMaster { get; private set; }

		public static bool InitMasterRefreshed { get; private set; }

		/// <summary>Set once maintenance or a required update was found; Scene6 then starts no login.</summary>
		public static bool isShowMenteDialog { get; private set; }

		public static bool Is(string name)
		{
			bool value;
			return flags.TryGetValue(name, out value) && value;
		}

		/// <summary>
		/// Reads the init master from the API host. onMaint runs when the server reports
		/// maintenance or a required update (screen 6-99 tells which), onFail when it can't be read.
		/// </summary>
		public static IEnumerator LoadInitMaster(Action onMaint, Action onFail)
		{
			byte[] body = Encoding.UTF8.GetBytes(new JObject { ["version"] = GameApi.Version }.ToString(Formatting.None));
			WWW www = new WWW(Config.parameter["ApiHost"] + "/GetInitMaster", body, new Dictionary<string, string> { { "Content-Type", "application/json" } });
			yield return www;

			JObject master = null;
			if (string.IsNullOrEmpty(www.error))
			{
				try
				{
					master = JObject.Parse(www.text);
				}
				catch (Exception e)
				{
					UnityEngine.Debug.LogError("GetInitMaster: " + e.Message);
				}
			}
			if (master == null)
			{
				UnityEngine.Debug.LogError("GetInitMaster failed: " + www.error);
				if (onFail != null) onFail();
				yield break;
			}

			var read = new Dictionary<string, bool>();
			JObject flagObj = master["Flags"] as JObject;
			if (flagObj != null)
			{
				foreach (var p in flagObj)
				{
					read[p.Key] = (bool)p.Value;
				}
			}
			flags = read;
			VersionName = GameApi.Version;
			MarketUrl = (string)master["MarketUrl"] ?? string.Empty;

			if (Is("maint") || Is("upgrade"))
			{
				isShowMenteDialog = true;
				if (onMaint != null) onMaint();
				yield break;
			}
			isShowMenteDialog = false;
			InitMaster = master;
			InitMasterRefreshed = true;
		}
	}
}
