/*
 * Connects the game to Google Play billing through Prime31's GoogleIAB and turns owned products
 * into saved PlayerPrefs flags. On Start it initializes billing, subscribes four handlers and
 * queries the inventory of two product IDs. A successful purchase or inventory result sets
 * NoAdsBuy to 1 or TotalUnlockedLevels to 20. A failed purchase re-queries the inventory, so an
 * item that is already owned is still recorded.
 */
using Prime31;
using UnityEngine;

public class AndroidInApps : MonoBehaviour
{
    /// <summary>
    /// Static reference assigned in Start; it is null until Start has run.
    /// </summary>
    public static AndroidInApps obj;

    private void Start()
    {
        obj = this;
        // This is the public key found in the Google Developers Console.
        // Base64-encoded RSA public key generated for your apps 
        const string key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

        // Initializes the billing system. Should only be called once!
        GoogleIAB.init(key);

        // Subscribing before queryInventory means the handlers are attached when the query's
        // result event is raised.
        GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
        string[] skus = { "com.real.robot.boxing.noads", "com.real.robot.boxing.unlocklevels" };
        GoogleIAB.queryInventory(skus);
    }

    private void purchaseSucceededEvent(GooglePurchase purchase)
    {
        if (purchase.productId == "com.real.robot.boxing.noads")
        {
            PlayerPrefs.SetInt("NoAdsBuy", 1);
        }
        if (purchase.productId == "com.real.robot.boxing.unlocklevels")
        {
            // Writes a fixed level count of 20, replacing whatever value was saved before.
            PlayerPrefs.SetInt("TotalUnlockedLevels", 20);
        }
    }

    private void purchaseFailedEvent(string error, int errorcode)
    {
        string[] skus = { "com.real.robot.boxing.noads", "com.real.robot.boxing.unlocklevels" };
        GoogleIAB.queryInventory(skus);
    }

    private void queryInventoryFailedEvent(string error)
    {

    }

    private void queryInventorySucceededEvent(System.Collections.Generic.List<GooglePurchase> purchases, System.Collections.Generic.List<GoogleSkuInfo> skus)
    {
        Debug.Log(string.Format("queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count));
        Utils.logObject(purchases);
        Utils.logObject(skus);
        // Every owned purchase is applied again, so the flags are restored on each launch even if
        // PlayerPrefs was cleared.
        foreach (var purchase in purchases)
        {
            if (purchase.productId == "com.real.robot.boxing.noads")
            {
                PlayerPrefs.SetInt("NoAdsBuy", 1);
            }
            if (purchase.productId == "com.real.robot.boxing.unlocklevels")
            {
                PlayerPrefs.SetInt("TotalUnlockedLevels", 20);
            }
        }
    }
}
