using UnityEngine;
using System.Linq;
using System;
using System.Collections;
using Assets.Plugins.Iap;
using Newtonsoft.Json;

namespace Assets.Scripts.Iap {
	public class StorePlugin : MonoBehaviour {
		public StorePlugin() {
		}

		public string[] ProductIds;
		public string callbackUrl;

		public bool IsInitialized { get; private set; }
		public void Initialize(string playerID) {
			if (IsInitialized) return;

#if UNITY_IPHONE
            storePlugin = new StorePluginIOS();
			#elif UNITY_ANDROID
            storePlugin = new StorePluginAndroid();
#else
            throw new System.InvalidOperationException("This platform doesn't have StorePlugin");
#endif
			storePlugin.Initialize(name, playerID, callbackUrl);
		}


		protected Action<SkuDetails[]> getProductCallback;
		public void GetProducts(Action<SkuDetails[]> callback) {
			Debug.Log("GetProducts");
			getProductCallback = callback;
			StartCoroutine(CallGetProducts());
		}

		IEnumerator CallGetProducts() {
			while (!IsInitialized) {
				yield return null;
			}
			while (storePlugin == null) {
				yield return null;
			}
			storePlugin.GetProducts(ProductIds);
		}

		protected Action<string> purchaseCallback;
        protected StorePluginInterface storePlugin;
		SkuDetails productToBuy;
		public void Purchase(string productID, Action<string> callback) {
			productToBuy = Products.FirstOrDefault(x => x.productIdentifier == productID);
			purchaseCallback = callback;
			storePlugin.Purchase(productID);
		}

		public void Initialized(string result) {
			if (result.StartsWith("Failed")) {
				Debug.Log("StorePluiginError:" + result);
				return;
			}
			Debug.Log("Initialized");
			IsInitialized = true;
		}
		//購入完了
		public void PurchaseFinished(string result) {
			Debug.Log("called PurchaseFinished:" + result + ":" + (productToBuy != null ? productToBuy.productIdentifier : "(null)"));

			if (purchaseCallback != null) {
				try {
					purchaseCallback(result);
				}
				catch (Exception e) {
					Debug.Log(e);
				}
			}
		}

		//商品情報取得結果
		public void GetProductFinished(string json) {
			Debug.Log("called GetProductFinished:" + json);
			if (getProductCallback == null) return;

			Products = (SkuDetails[])JsonConvert.DeserializeObject(json, typeof(SkuDetails[]));
			getProductCallback(Products);
		}

		public SkuDetails[] Products {
			get;
			private set;
		}

		public void CallFromSKRequestError(string error) {
			getProductCallback(null);
		}

		public void CallFromPaymentTransactionFail(string error) {
			purchaseCallback(error);
		}

		public void CallFromPaymentTransactionCancel(string cancel) {
			purchaseCallback(cancel);
		}
	}
}
