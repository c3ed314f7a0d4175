/*
 * Builds an AmountItem from this asset, passing 1 for both numeric arguments.
 */
using UnityEngine;

public class AmountItemSO : ItemSO
{
    public override Item GetItemType()
    {
        return new AmountItem(this, 1, 1);
    }
}
