/*
 * Serializable record of one ingredient's name, sprite, check flag and count.
 */
using UnityEngine;
using System;
[Serializable]
public class CollectedIngredients
{
    public string name;
    public Sprite sprite;
    public bool check;
    public int count;
}
