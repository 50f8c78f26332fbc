// Stand-in for the in-app billing plug-in: a purchase always answers unpaid, calling the listener's
// PurchaseFailed. Only a test's own call to the listener's PurchaseSuccessful makes a purchase succeed.
using UnityEngine;

public interface IGSSInAppPurchases
{
    void PurchaseSuccessful(string id);

    void PurchaseFailed(string id);
}

public class PELDERIXInAppPurchases
{
    public static void PurchaseItem(string id, IGSSInAppPurchases listener)
    {
        Debug.Log("Billing: " + id + " was not paid");
        listener.PurchaseFailed(id);
    }
}
