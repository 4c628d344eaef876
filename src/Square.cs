using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A square of the game field, with what stands on it.
/// </summary>
public class Square : MonoBehaviour
{
    public int cageHPPreview;
    public List<GameObject> block = new List<GameObject>();
    public Item item;
    public SquareTypes type;
}
