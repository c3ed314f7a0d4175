/// <summary>
/// A saved product: only its type is kept.
/// </summary>
[System.Serializable]
public class ProductData
{
    public ProductType productType;
}
