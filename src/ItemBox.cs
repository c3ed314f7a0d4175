using UnityEngine;

/// <summary>
/// A box of one product type; dropped, it fills the floor box's BoxDropped.
/// </summary>
[System.Serializable]
public class ItemBox : AmountItem
{
    public ProductType Type;

    public ItemBox(ItemSO data, int amount, int maxAmount, ProductType type) : base(data, amount, maxAmount)
    {
        Type = type;
    }

    public override void Drop(GameObject droppedObject)
    {
        droppedObject.GetComponent<BoxDropped>().FillBox(this);
    }
}
