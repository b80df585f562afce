// Stand-in for the measurement (ART) SDK itself: implements IArt by logging each event and keeping
// it in Events instead of sending it.
using System;
using System.Collections.Generic;
using System.Linq;
using jp.co.dramelor.art.sdk;
using UnityEngine;

public class ArtStandIn : IArt
{
    /// <summary>Every event received, e.g. "sendLtv 1275 token userId" or "... _price=120".</summary>
    public static readonly List<string> Events = new List<string>();

    bool enabled = true;

    static void Record(params object[] parts)
    {
        string e = string.Join(" ", parts.Select(p => p is Dictionary<string, string> d ? string.Join("&", d.Select(kv => kv.Key + "=" + kv.Value)) : "" + p));
        lock (Events) Events.Add(e);
        Debug.Log("ArtSdk: " + e);
    }

    public void appDidLaunch() { if (enabled) Record("appDidLaunch"); }
    public void sendConversion() { if (enabled) Record("sendConversion"); }
    public void sendConversionWithStartPage(string redirect_url) { if (enabled) Record("sendConversionWithStartPage", redirect_url); }
    public void sendLtv(int cvPointId) { if (enabled) Record("sendLtv", cvPointId); }
    public void sendLtv(int cvPointId, string trackEvent) { if (enabled) Record("sendLtv", cvPointId, trackEvent); }
    public void sendLtv(int cvPointId, string trackEvent, string buid) { if (enabled) Record("sendLtv", cvPointId, trackEvent, buid); }
    public void sendLtv(int cvPointId, string trackEvent, string buid, Dictionary<string, string> parameters) { if (enabled) Record("sendLtv", cvPointId, trackEvent, buid, parameters); }
    public void sendLinkageLtv(int cvPointId, string trackEvent) { if (enabled) Record("sendLinkageLtv", cvPointId, trackEvent); }
    public void sendLinkageLtv(int cvPointId, string trackEvent, string buid) { if (enabled) Record("sendLinkageLtv", cvPointId, trackEvent, buid); }
    public void sendLinkageLtv(int cvPointId, string trackEvent, string buid, Dictionary<string, string> parameters) { if (enabled) Record("sendLinkageLtv", cvPointId, trackEvent, buid, parameters); }
    public void sendNormalLtv(int cvPointId) { if (enabled) Record("sendNormalLtv", cvPointId); }
    public void sendNormalLtv(int cvPointId, string buid) { if (enabled) Record("sendNormalLtv", cvPointId, buid); }
    public void sendNormalLtv(int cvPointId, string buid, Dictionary<string, string> parameters) { if (enabled) Record("sendNormalLtv", cvPointId, buid, parameters); }
    public void onPause() { }
    public void onResume() { }
    public void setResponseDelegate(string sceneName) { }
    public void setResponseDelegateString(Action<string> responseDelegate) { }
    public void setEnabled(bool enabled) { this.enabled = enabled; }
    public bool isEnabled() { return enabled; }
}
