/// <summary>
/// The remote settings, with the values that hold before a fetch.
/// </summary>
public static class UnityRemoteData
{
    public static string seasonOffer = "";
    public static bool sp_active;
    public static bool sp1_active;
    public static bool sp2_active;
    public static bool sp3_active;
    public static int sr_maxDiamonds = 5;
}
