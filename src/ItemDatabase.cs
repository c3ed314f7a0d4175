using UnityEngine;

[CreateAssetMenu(fileName = "ItemDatabase", menuName = "Inventory/Database")]
public class ItemDatabase : ScriptableObject
{
    /// <summary>
    /// Indexed by ItemSO.ItemID.
    /// </summary>
    public ItemSO[] items;
}
