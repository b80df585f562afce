/*
 * Forwards store initialization, product lookup and purchase to native iOS functions linked into
 * the app binary, joining product IDs with commas and reporting initialization back by message.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace Assets.Plugins.Iap {
    public class StorePluginIOS: StorePluginInterface {
		[DllImport("__Internal")]
		private static extern void _StorePlugin_Init(string go, string uid, string callbackURL);

		[DllImport("__Internal")]
        private static extern void _StorePlugin_GetProduct(string productIds);

		[DllImport("__Internal")]
		private static extern int _StorePlugin_Purchase(string productID);

		public StorePluginIOS() {
		}

        public void Initialize(string go, string playerID, string callbackURL) {
            // No separator is added before the fixed suffix, so any trailing slash must already be
            // in callbackURL.
            _StorePlugin_Init(go, playerID, callbackURL + "Coin/OrderI");
            GameObject obj = GameObject.Find(go);
            // Success is reported right away without waiting on the native side, and the
            // receiver's Initialized handler sets its ready flag.
            obj.SendMessage("Initialized", "ok");
		}
        public void GetProducts(string[] productIds) {
            string products = String.Join(",", productIds);
            _StorePlugin_GetProduct(products);
		}

        public void Purchase(string productID) {
			_StorePlugin_Purchase(productID);
        }
    }
}
