/*
 * Serializable data describing a boost offer: icon, description, counts and gem prices.
 */
using UnityEngine;

[System.Serializable]
public class BoostProduct
{
    public Sprite icon;
    public string description;
    public int[] count;
    public int[] GemPrices;
}
