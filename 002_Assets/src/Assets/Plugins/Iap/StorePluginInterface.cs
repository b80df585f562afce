/*
 * Platform store contract: initialize, request product details by ID, start a purchase.
 */
namespace Assets.Plugins.Iap {
    public interface StorePluginInterface {
        void Initialize(string go, string playerID, string callbackURL);
		void GetProducts(string[] productIds);
        void Purchase(string productID);
	}
}
