/// <summary>
/// The values are the numbers of the Boost_ columns on the server.
/// </summary>
public enum BoostType
{
    ExtraMoves = 0,
    Stripes = 1,
    ExtraTime = 2,
    Bomb = 3,
    Colorful_bomb = 4,
    Shovel = 5,
    Energy = 6
}
