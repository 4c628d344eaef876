/// <summary>
/// Square kinds; NONE is 0, so a Square's type field starts as NONE.
/// </summary>
public enum SquareTypes
{
    NONE,
    WIREBLOCK
}
