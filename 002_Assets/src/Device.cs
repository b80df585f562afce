using System;
using System.Security.Cryptography;
using UnityEngine;

/// <summary>
/// This device's registration, kept in PlayerPrefs: "DeviceId" (written by Login after
/// RegisterDevice) and "AuthCode" (a random secret made on first use).
/// </summary>
public static class Device
{
	public static string deviceType;

	public static long DeviceId {
		get {
			long id;
			return long.TryParse(PlayerPrefs.GetString("DeviceId", ""), out id) ? id : 0;
		}
	}

	public static bool IsRegistered { get { return DeviceId != 0; } }

	public static string AuthCode {
		get {
			var code = PlayerPrefs.GetString("AuthCode", "");
			if (code == "") {
				code = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
				PlayerPrefs.SetString("AuthCode", code);
			}
			return code;
		}
	}
}
