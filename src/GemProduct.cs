/// <summary>
/// A gem pack of the shop: how many gems, at what price in dollars.
/// </summary>
[System.Serializable]
public class GemProduct
{
    public int count;
    public float price;
}
