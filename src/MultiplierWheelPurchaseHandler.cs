/*
 * Starts store purchases tagged as multiplier-wheel purchases and, when the purchase flow hands
 * back the PurchaseModel, passes the sale price to MultiplierWheelWindow through its static
 * HandlePurchased action; failures go to HandlePurchaseFailed. The handler lives on its own
 * GameObject that survives scene loads, and Instance creates one on first use if none exists.
 */
using UnityEngine;

public class MultiplierWheelPurchaseHandler : DefaultHandler 
{
    private static MultiplierWheelPurchaseHandler _instance;

    private void Awake()
    {
        // Detaching first makes the object a scene root, which DontDestroyOnLoad needs in order to
        // keep it across loads.
        gameObject.transform.parent = null;
        DontDestroyOnLoad(gameObject);
        _instance = this;
    }

    public static MultiplierWheelPurchaseHandler Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("MultiplierWheelPurchaseHandler");
                _instance = go.AddComponent<MultiplierWheelPurchaseHandler>();
            }
            return _instance;
        }
    }

    public void ProcessPurchase(ref PurchaseModel currentPurchase)
    {
        // Purchases from any other source pass through untouched.
        if (currentPurchase.PurchaseSource != PurchaseFeatureSource.Multiplier_Wheel)
        {
            return;
        }

        // Wheel purchases skip reopening the store and the tier two and three receipts.
        currentPurchase.ShowStoreAfterReceipts = false;

        currentPurchase.ShowTierTwoReceipts = false;
        currentPurchase.ShowTierThreeReceipts = false;

        if (MultiplierWheelWindow.HandlePurchased == null) { D.LogClientError("MultiplierWheelWindow has no bound action for HandlePurchased. This is bad.", null);}
        MultiplierWheelWindow.HandlePurchased(currentPurchase.SalePrice);
    }

    public void HandlePurchaseFailed()
    {
        if (MultiplierWheelWindow.HandlePurchaseFailed == null) { D.LogClientError("MultiplierWheelWindow has no bound action for HandlePurchaseFailed. This is bad.", null); }
        MultiplierWheelWindow.HandlePurchaseFailed();
    }


    public void Purchase(string storePackageID)
    {
        PurchaseModel pm = new PurchaseModel();
        pm.Id = storePackageID;

        // This tag is what lets ProcessPurchase recognise the purchase when it comes back.
        pm.PurchaseSource = PurchaseFeatureSource.Multiplier_Wheel;

        App.Purchases.Purchase(pm);
    }
}
