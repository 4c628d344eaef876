using UnityEngine;

/// <summary>
/// A spot or other item on a square.
/// </summary>
public class Item : MonoBehaviour
{
    public ItemsTypes currentType;
    public SpriteRenderer sprRenderer;
}
