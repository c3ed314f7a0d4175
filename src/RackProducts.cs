/// <summary>
/// Serializable pairing of a product type with a count, which starts at zero.
/// </summary>
[System.Serializable]
public class RackProducts
{
    public ProductType TypeOfProduct;
    public int CountOfProduct;
    public RackProducts (ProductType type)
    {
        TypeOfProduct = type;
    }
}
