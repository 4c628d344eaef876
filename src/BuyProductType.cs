/// <summary>
/// The product kinds a purchase may name; GEMS is its only value.
/// </summary>
public enum BuyProductType
{
    GEMS
}
