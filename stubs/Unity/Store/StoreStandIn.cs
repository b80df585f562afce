// Stand-in for the store's native side (the Android activity jp.ixvorio.android.MainActivity and its
// currentActivity, which StorePluginAndroid calls through the Java bridge): answers products from the ids asked, at the prices of
// its catalogue (none unless a test sets them: ¥0), and every purchase as not paid unless a test sets NextPurchaseResult.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

public static class StoreStandIn
{
    internal const string ClassName = "jp.ixvorio.android.MainActivity";
    internal const string NotPaid = "Cancel";

    /// <summary>The answer to the next purchase only; set by tests alone, reset after each purchase.</summary>
    public static string NextPurchaseResult = NotPaid;

    /// <summary>The store's price of each product id in yen; set by tests alone.</summary>
    public static readonly Dictionary<string, int> Prices = new Dictionary<string, int>();

    static string callbackObject;

    internal static object Call(string className, string method, object[] args)
    {
        if (className == null || !className.StartsWith(ClassName)) return null;
        switch (method)
        {
            case "InitPurchase":
                callbackObject = (string)args[0];
                NativeMessageQueue.Send(callbackObject, "Initialized", "ok");
                break;
            case "GetProducts":
                string[] ids = ((string)args[0]).Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                var products = ids.Select(id => new { id, price = Prices.TryGetValue(id, out int yen) ? yen : 0 }).Select(p => new Dictionary<string, object> {
                    { "productIdentifier", p.id }, { "localizedTitle", p.id }, { "localizedDescription", p.id },
                    { "price", p.price }, { "priceLocale", "ja_JP" }, { "formatPrice", "¥" + p.price } });
                NativeMessageQueue.Send(callbackObject, "GetProductFinished", JsonConvert.SerializeObject(products));
                break;
            case "Purchase":
                string result = NextPurchaseResult;
                NextPurchaseResult = NotPaid;
                NativeMessageQueue.Send(callbackObject, "PurchaseFinished", result);
                break;
        }
        return null;
    }
}
