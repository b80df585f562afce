// Stand-in for the measurement (ART) SDK's Unity wrapper: hands each call to ArtStandIn.
using System.Collections.Generic;
using jp.co.dramelor.art.sdk;

public static class ArtWrapper
{
    static readonly IArt art = new ArtStandIn();

    public static void sendConversionWithStartPage(string redirect_url) { art.sendConversionWithStartPage(redirect_url); }

    public static void sendLtv(int cvPointId, string trackEvent, string buid) { art.sendLtv(cvPointId, trackEvent, buid); }

    public static void sendLtv(int cvPointId, string trackEvent, string buid, Dictionary<string, string> parameters) { art.sendLtv(cvPointId, trackEvent, buid, parameters); }
}
