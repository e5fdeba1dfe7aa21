// Stand-in for the ad service's Unity plugin: it shows no ads and only logs what it is asked to show.
using UnityEngine;

public static class IMobileSdkAdsUnityPlugin
{
    public static void registerFullScreen(string publisherId, string mediaId, string spotId)
    {
        Debug.Log("Ad: full-screen spot " + spotId + " registered (publisher " + publisherId + ", media " + mediaId + ")");
    }

    public static void start(string spotId) { Debug.Log("Ad: spot " + spotId + " started"); }

    public static void show(string spotId) { Debug.Log("Ad: spot " + spotId + " shown"); }
}
