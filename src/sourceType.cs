/// <summary>
/// Single-member source enum; free is 0 and therefore the default value.
/// </summary>
public enum sourceType
{
    free
}
