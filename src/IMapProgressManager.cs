/// <summary>
/// Where the map reads the stars of each level from.
/// </summary>
public interface IMapProgressManager
{
    int LoadLevelStarsCount(int level);
}
