/// <summary>
/// Whether a level is limited by its moves or by its time.
/// </summary>
public enum LIMIT
{
    MOVES,
    TIME
}
