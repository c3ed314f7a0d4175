using System;
using UnityEngine;

/// <summary>
/// Counts the stock on bought racks for each sold product type; entry i is type i+1.
/// </summary>
public class MarketProductManager : MonoBehaviour
{
    public RackProducts[] ProductsOnRacks
    {
        get
        {
            RackProducts[] products = new RackProducts[Enum.GetValues(typeof(ProductType)).Length - 1];
            for (int i = 0; i < products.Length; i++)
            {
                products[i] = new RackProducts((ProductType)(i + 1));
            }
            foreach (Rack rack in FindObjectsOfType<Rack>())
            {
                if (rack.RackUpgradeing.RackBuyed)
                {
                    products[(int)rack.RackProducts.ProductType - 1].CountOfProduct += rack.RackProducts.ProductsInRack;
                }
            }
            return products;
        }
    }

    public bool EmptyMarket
    {
        get
        {
            foreach (RackProducts products in ProductsOnRacks)
            {
                if (products.CountOfProduct > 0)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
