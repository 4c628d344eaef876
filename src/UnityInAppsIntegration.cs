/*
 * Start needs LevelManager.Instance to exist, because it registers each of its InAppIDs as a
 * consumable with Unity IAP; the store then calls back OnInitialized or OnInitializeFailed.
 * BuyProductID can start a purchase only after OnInitialized has stored the controller, and the
 * store reports the outcome in ProcessPurchase or OnPurchaseFailed. ProcessPurchase reads
 * InitScript.product, waitedPurchaseGems and purchasePriceValue, so the caller sets them before
 * buying.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The in-app store: it initialises with LevelManager.InAppIDs and keeps their store prices in the
/// same order. A completed purchase gives the pending gems, is counted in otherData and turns ads
/// off.
/// </summary>
public class UnityInAppsIntegration : MonoBehaviour, IStoreListener
{
    public static UnityInAppsIntegration THIS;
    /// <summary>
    /// These arrays stay empty until OnInitialized, so code that reads prices before then gets
    /// zero-length arrays rather than null.
    /// </summary>
    public static string[] localPrices = new string[0];
    public static float[] localpriceValues = new float[0];
    private IStoreController controller;

    void Awake()
    {
        THIS = this;
    }

    void Start()
    {
        ConfigurationBuilder builder = new ConfigurationBuilder();
        foreach (string id in LevelManager.Instance.InAppIDs)
        {
            builder.AddProduct(id, ProductType.Consumable);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    public bool IsInitialized()
    {
        return controller != null;
    }

    public void OnInitialized(IStoreController storeController)
    {
        controller = storeController;
        string[] ids = LevelManager.Instance.InAppIDs;
        localPrices = new string[ids.Length];
        localpriceValues = new float[ids.Length];
        for (int i = 0; i < ids.Length; i++)
        {
            // Index i follows InAppIDs[i]; for example, the third id's price lands in
            // localPrices[2] and localpriceValues[2].
            Product product = controller.WithID(ids[i]);
            localPrices[i] = product.metadata.localizedPriceString;
            localpriceValues[i] = (float)product.metadata.localizedPrice;
        }
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("In-app store not initialised: " + error);
    }

    public void BuyProductID(string productId)
    {
        // Before initialisation the controller is null, so the product counts as unavailable and
        // the purchase is skipped with a log line.
        Product product = IsInitialized() ? controller.WithID(productId) : null;
        if (product == null || !product.availableToPurchase)
        {
            Debug.Log("BuyProductID: product " + productId + " not available");
            return;
        }
        controller.InitiatePurchase(product);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        // Only a GEMS purchase adds gems, but every completed purchase updates the totals and the
        // ad setting below.
        if (InitScript.product == BuyProductType.GEMS)
        {
            InitScript.Instance.AddGems(InitScript.waitedPurchaseGems);
        }
        int count = PlayerPrefs.GetInt("InApp_PurchaseCount") + 1;
        // The totals keep running; for example, two earlier purchases worth 3.98 plus one at 1.99
        // store a count of 3 and a value of 5.97.
        float value = PlayerPrefs.GetFloat("InApp_PurchaseValue") + InitScript.purchasePriceValue;
        PlayerPrefs.SetInt("InApp_PurchaseCount", count);
        PlayerPrefs.SetFloat("InApp_PurchaseValue", value);
        InitScript.otherData["InApp_PurchaseCount"] = count;
        InitScript.otherData["InApp_PurchaseValue"] = value;
        PlayerPrefs.SetInt("DisableAds", 1);
        InitScript.Instance.isInappPurchased = true;
        PlayerPrefs.Save();
        // Complete tells Unity IAP that the consumable has been granted, so this transaction is
        // not processed again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        Debug.Log("Purchase of " + product.id + " failed: " + reason);
    }
}
