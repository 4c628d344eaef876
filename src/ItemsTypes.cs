/// <summary>
/// The kinds an Item can be: none, a bomb or an ingredient.
/// </summary>
public enum ItemsTypes
{
    NONE,
    BOMB,
    INGREDIENT
}
