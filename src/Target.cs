/// <summary>
/// Goal kinds with implicit values 0 to 5; reordering the members changes their numeric values.
/// </summary>
public enum Target
{
    STARS,
    BLOCKS,
    COLLECT,
    ITEMS,
    CAGES,
    BOMBS
}
