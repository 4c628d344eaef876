/// <summary>
/// Menu identifiers with implicit values 0 to 3 in the order they are declared.
/// </summary>
public enum RV_Menus
{
    SpinWheel,
    BoosterMenu,
    SpinTokens,
    MapPage
}
