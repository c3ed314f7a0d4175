using UnityEngine;

/// <summary>
/// An item in the inventory; an empty slot holds an Item whose itemData is null.
/// </summary>
[System.Serializable]
public class Item
{
    public ItemSO itemData;

    public Item(ItemSO data)
    {
        itemData = data;
    }

    public virtual void Take()
    {
    }

    /// <summary>
    /// The object left on the floor shows the item.
    /// </summary>
    public virtual void Drop(GameObject droppedObject)
    {
        droppedObject.GetComponent<SpriteRenderer>().sprite = itemData.ItemSprite;
    }

    /// <summary>
    /// Empty hands put the player back in the normal state.
    /// </summary>
    public virtual void OnDelete()
    {
        PlayerJobStates.instance.SetNormalState();
    }
}
