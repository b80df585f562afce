// Stand-in for the store's native side (the Android activity jp.ixvorio.android.MainActivity and its
// currentActivity, which StorePluginAndroid calls through the Java bridge): answers products from the ids asked, at the prices of
// its catalogue (none unless a test sets them: ¥0), and every purchase as not paid unless a test sets NextPurchaseResult.
// A purchase answered "completed" first posts its receipt (player, product id, price) to the payment server at the
// callback URL that InitPurchase gave, as the store plug-in does.
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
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
    static string playerId;
    static string callbackUrl;
    static readonly HttpClient http = new HttpClient();

    static int Price(string productId) => Prices.TryGetValue(productId, out int yen) ? yen : 0;

    internal static object Call(string className, string method, object[] args)
    {
        if (className == null || !className.StartsWith(ClassName)) return null;
        switch (method)
        {
            case "InitPurchase":
                callbackObject = (string)args[0];
                playerId = (string)args[1];
                callbackUrl = (string)args[2];
                NativeMessageQueue.Send(callbackObject, "Initialized", "ok");
                break;
            case "GetProducts":
                string[] ids = ((string)args[0]).Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                var products = ids.Select(id => new { id, price = Price(id) }).Select(p => new Dictionary<string, object> {
                    { "productIdentifier", p.id }, { "localizedTitle", p.id }, { "localizedDescription", p.id },
                    { "price", p.price }, { "priceLocale", "ja_JP" }, { "formatPrice", "¥" + p.price } });
                NativeMessageQueue.Send(callbackObject, "GetProductFinished", JsonConvert.SerializeObject(products));
                break;
            case "Purchase":
                string result = NextPurchaseResult;
                NextPurchaseResult = NotPaid;
                if (result == "completed")
                {
                    string receipt = JsonConvert.SerializeObject(new { playerId, productId = (string)args[0], price = Price((string)args[0]) });
                    HttpResponseMessage answer = http.PostAsync(callbackUrl, new StringContent(receipt, Encoding.UTF8, "application/json")).Result;
                    if (!answer.IsSuccessStatusCode) result = "Failed: " + (int)answer.StatusCode;
                }
                NativeMessageQueue.Send(callbackObject, "PurchaseFinished", result);
                break;
        }
        return null;
    }
}
