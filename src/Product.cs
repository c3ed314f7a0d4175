/*
 * Defines a product asset with its name, sprite, mass, type, cost and color. SetSavedProperties
 * replaces these fields with those of a randomly chosen product of the saved type.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Product", menuName = "Market/Product", order = 1)]
public class Product : ScriptableObject
{
    [SerializeField] private string productName;
    public string ProductName => productName;

    public Sprite ProductTexture;
    public float Mass;
    [SerializeField] private ProductType type;
    public ProductType ProductType => type;

    [SerializeField] private float productCost;
    public float ProductCost => productCost;

    [SerializeField] private Color productColor;
    public Color ProductColor => productColor;

    public void SetSavedProperties(ProductData data)
    {
        ProductsInformation productsInfo = GameObject.FindGameObjectWithTag("ProductsInfo").GetComponent<ProductsInformation>();
        // Random.Range with ints excludes the upper bound, so the index runs from 0 to Length-1.
        // For example, with 3 products it yields 0, 1 or 2.
        int randomProductIndex = Random.Range(0, productsInfo.Products[(int)data.productType].Products.Length);
        Product product = productsInfo.Products[(int)data.productType].Products[randomProductIndex];
        productName = product.name;
        ProductTexture = product.ProductTexture;
        type = product.type;
        productCost = product.productCost;
        productColor = product.productColor;
        Mass = product.Mass;
    }
}
