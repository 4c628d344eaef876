/// <summary>
/// Plain data for one map location: its prefab, its level range and count, and its order.
/// </summary>
public class MapLocationInfo
{
	public MapLocation prefab;
	public int levelCount;
	public int firstLevel;
	public int lastLevel;
	public int order;
}
