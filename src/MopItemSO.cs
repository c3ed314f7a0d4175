/*
 * Asset menu entry for mop items; each built item is a MopItem.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewItemData", menuName = "Inventory/Mop")]
public class MopItemSO : ItemSO
{
    public override Item GetItemType()
    {
        return new MopItem(this);
    }
}
