/*
 * Declares, without implementing, a launch call, conversion sends, overload families of LTV sends
 * keyed by an int cvPointId, pause and resume hooks, two ways to register a response receiver, and
 * an enabled flag with its getter.
 */
using System.Collections.Generic;
using System;


namespace jp.co.dramelor.art.sdk
{
	public interface IArt
	{
		void appDidLaunch();
		void sendConversion();
		void sendConversionWithStartPage(string redirect_url);
		/// <summary>
		/// Each overload adds trackEvent, then buid, then a string-to-string parameters map; what
		/// shorter forms use for omitted values is left to implementers.
		/// </summary>
		void sendLtv(int cvPointId);
		void sendLtv(int cvPointId, string trackEvent);
		void sendLtv(int cvPointId, string trackEvent, string buid);
		void sendLtv(int cvPointId, string trackEvent, string buid, Dictionary<string, string> parameters);
		void sendLinkageLtv(int cvPointId, string trackEvent);
		void sendLinkageLtv(int cvPointId, string trackEvent, string buid);
		void sendLinkageLtv(int cvPointId, string trackEvent, string buid, Dictionary<string, string> parameters);
		void sendNormalLtv(int cvPointId);
		void sendNormalLtv(int cvPointId, string buid);
		void sendNormalLtv(int cvPointId, string buid, Dictionary<string, string> parameters);
		void onPause();
		void onResume();
		void setResponseDelegate(string sceneName);
		/// <summary>
		/// Takes a callback receiving a string, an alternative to the scene-name registration
		/// above.
		/// </summary>
		void setResponseDelegateString(Action<string> responseDelegate);
		void setEnabled(bool enabled);
		bool isEnabled();
	}
}
