using UnityEngine;

/// <summary>
/// The stock of one rack: a product type, how many are on it and the products it offers.
/// </summary>
public class RackProductsInfo : MonoBehaviour
{
    [SerializeField] private ProductType productType;
    [SerializeField] private int productsInRack;
    [SerializeField] private int maxProductsInRack;
    [SerializeField] private Product[] productList;

    public ProductType ProductType { get => productType; }
    public int ProductsInRack { get => productsInRack; }
    public int MaxProductsInRack { get => maxProductsInRack; }
    public Product[] ProductList { get => productList; }

    /// <summary>
    /// Takes up to count products and returns how many were there to take.
    /// </summary>
    public int DeleteProduct(int count)
    {
        int taken = System.Math.Min(count, productsInRack);
        productsInRack -= taken;
        return taken;
    }

    public void SetSaveData(int count)
    {
        productsInRack = count;
    }
}
