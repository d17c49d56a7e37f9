// Stand-in for the in-app billing plug-in (not rebuilt): there is no store, so a purchase is not
// paid and raises no event. Only a test's own call sets Paid.
using System;

public static class IAPPlugin
{
    public static event Action<string, string, float> onPurchaseSuccessfullEvent;
    public static event Action<string, string, float> onRestorePurchasesEvent;
    public static bool Paid;

    public static void BuyProduct(string productId)
    {
        Console.WriteLine("[billing] " + productId + (Paid ? ": paid" : ": not paid"));
        if (Paid) onPurchaseSuccessfullEvent?.Invoke("non-consumable", productId, 0f);
    }
}
