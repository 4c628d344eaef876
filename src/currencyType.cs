/// <summary>
/// Single-member currency enum; gems is 0 and therefore the default value.
/// </summary>
public enum currencyType
{
    gems
}
