/*
 * Plain data holder for one store product's localized title, description, price, price locale,
 * formatted price and identifier.
 */
namespace Assets.Plugins.Iap {
    public class SkuDetails {
        public string localizedDescription { get; set; }
        public string localizedTitle { get; set; }
        public int price { get; set; }
        public string priceLocale { get; set; }
        public string formatPrice { get; set; }
        public string productIdentifier { get; set; }
    }
}
