using UnityEngine;

[CreateAssetMenu(fileName = "NewItemData", menuName = "Inventory/Item")]
public class ItemSO : ScriptableObject
{
    /// <summary>
    /// Spawned on the floor when the item is dropped.
    /// </summary>
    public GameObject Prefab;
    public Sprite ItemSprite;
    /// <summary>
    /// The item's index in the ItemDatabase; saves look items up by it.
    /// </summary>
    public int ItemID;

    public virtual Item GetItemType()
    {
        return new Item(this);
    }
}
