// Stand-in for the Lobi community SDK's LobiManager: the official community cannot be opened here, so the call is logged.
using UnityEngine;

public static class LobiManager
{
    public static void officialCommunityHandler()
    {
        Debug.Log("LobiManager.officialCommunityHandler: Lobi community not available");
    }
}
