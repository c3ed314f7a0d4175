/*
 * Groups a product type's display name, sprites, cost and box item with the products of that type.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Product", menuName = "Market/ProductInfo", order = 2)]
public class ProductInfo : ScriptableObject
{
    public string ProductTypeName;
    public Sprite ProductTypeSprite;
    public Sprite BoxProductTypeSprite;
    public float CostProductType;
    public ItemBoxSO itemSO;
    public Product[] Products;
}
