[System.Serializable]
public class ProductCost
{
    public float productCost { get; private set; }
    public int RackLevel { get; private set; }

    /// <summary>
    /// RackLevel is never set here and stays 0.
    /// </summary>
    public ProductCost(Product product, int level)
    {
        productCost = product.ProductCost;
        // Level 1 gives full cost; level 3 with cost 100 gives 100 × 1.25 = 125.
        productCost *= 0.75f + (level * 0.25f);
    }
}
