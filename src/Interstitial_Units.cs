/// <summary>
/// An interstitial ad placement and its unit id.
/// </summary>
[System.Serializable]
public class Interstitial_Units
{
    public string ad_interstitialID;
}
