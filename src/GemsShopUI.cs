/*
 * Fills the gem shop's count and price labels each time the panel is enabled, first from
 * LevelManager.gemsProducts with a dollar sign in front, then, when online and the store is
 * initialized, overwriting the prices with the store's localized strings. Each opening also clears
 * InitScript.isInappPurchased.
 */
using UnityEngine;
using TheNextFlow.UnityPlugins;
using UnityEngine.UI;

public class GemsShopUI: MonoBehaviour
{
    public Text[] prices;
    public Text[] count;


   void OnEnable()
    {
        InitScript.Instance.isInappPurchased = false;
        // count and gemsProducts are indexed by the prices index, so both need at least as many
        // entries as prices.
        for (int i = 0; i < prices.Length; i++)
        {
						count[i].text = "" + LevelManager.Instance.gemsProducts[i].count;
            prices[i].text = "$" + LevelManager.Instance.gemsProducts[i].price;
        }
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (UnityInAppsIntegration.THIS != null && UnityInAppsIntegration.THIS.IsInitialized())
            {
                if (UnityInAppsIntegration.localPrices.Length != 0)
                {
                    for (int i = 0; i < prices.Length; i++)
                    {
                        // A null entry or the "$0.01" value keeps the default price; a non-empty
                        // localPrices needs at least as many entries as prices.
                        if (UnityInAppsIntegration.localPrices[i] != "$0.01" && UnityInAppsIntegration.localPrices[i]!=null)
                        {
                            prices[i].text = UnityInAppsIntegration.localPrices[i];
                        }
                    }
                }                
            }
        }
    }
}
