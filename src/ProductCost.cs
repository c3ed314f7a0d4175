[System.Serializable]
public class ProductCost
{
    public float productCost { get; private set; }
    public int RackLevel { get; private set; }

    /// <summary>
    /// RackLevel keeps the level the cost was taken at, so a loaded buyer pays the same price.
    /// </summary>
    public ProductCost(Product product, int level)
    {
        productCost = product.ProductCost;
        RackLevel = level;
        // Level 1 gives full cost; level 3 with cost 100 gives 100 × 1.25 = 125.
        productCost *= 0.75f + (level * 0.25f);
    }
}
