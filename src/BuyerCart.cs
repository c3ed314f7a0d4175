using System.Collections.Generic;

/// <summary>
/// What a buyer has taken, each product with its cost at the rack level it came from.
/// </summary>
[System.Serializable]
public class BuyerCart
{
    public List<Product> Products = new List<Product>();
    public List<ProductCost> ProductsCosts = new List<ProductCost>();

    public void AddProduct(Product product, int rackLevel)
    {
        Products.Add(product);
        ProductsCosts.Add(new ProductCost(product, rackLevel));
    }
}
