/*
 * Declares the calls a store plugin offers: setup, product lookup and purchase.
 */
namespace Assets.Plugins.Iap
{
    public interface StorePluginInterface
    {
        void Initialize(string gameObjectName, string playerID, string callbackURL);
        void GetProducts(string[] productIds);
        void Purchase(string productID);
    }
}
