using System;
using UnityEngine;

namespace Assets.Plugins.Iap {
    public class StorePluginAndroid: StorePluginInterface {
        AndroidJavaObject storePlugin;

        public StorePluginAndroid() {
        }

        public void Initialize(string go, string playerID, string callbackURL) {

#if UNITY_ANDROID && !UNITY_EDITOR

        Debug.Log("StorePluginAndroid.Initialize()");

        AndroidJavaClass uPlayer = new AndroidJavaClass("jp.ixvorio.android.MainActivity");
        storePlugin = uPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        Debug.Log("StorePluginAndroid.Initializing...:" + storePlugin);

        storePlugin.Call("InitPurchase", go, playerID, callbackURL);

        Debug.Log("StorePluginAndroid.Initialize called." + storePlugin);

#else
            throw new InvalidOperationException("This method can be used in android platform");
#endif
        }

        public void GetProducts(string[] productIds) {

#if UNITY_ANDROID
            storePlugin.Call("GetProducts", String.Join(",", productIds));

#else
            throw new InvalidOperationException("This method can be used in android platform");
#endif
        }
        public void Purchase(string productID) {
            Debug.Log("StorePluginAndroid.Purchase:" + storePlugin);


#if UNITY_ANDROID
                storePlugin.Call("Purchase", productID);
#else
            throw new InvalidOperationException("This method can be used in android platform");
#endif
        }


    }
}
