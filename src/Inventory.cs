/*
 * Singleton player inventory with one slot, created in Start; a slot whose Item has null itemData
 * counts as free. AddItem fills the first free slot, shows it in the UI and calls Take. The Drop
 * button instantiates the item's prefab at the player, lets the item handle the drop, then clears
 * the slot.
 */
using UnityEngine;
public class Inventory : MonoBehaviour
{
    #region Singleton
    public static Inventory instance;
    #endregion

    [SerializeField] private InventoryUI UI;
    [SerializeField] private Transform playerTransform;
    [SerializeField] private Item[] items;
    public ItemDatabase database;

    public Item[] Items { get => items; }
    public Item SelectedItem { get => Items[0]; }


    private void Start()
    {
        // A duplicate destroys only this component, not its GameObject.
        if (instance != null && instance != this)
        {
            Destroy(this);
        }

        else
        {
            instance = this;
        }

        items = new Item[1];
        for (int i = 0; i < items.Length; i++)
        {
            items[i] = new Item(null);
        }
    }

    private void Update()
    {
        if (Input.GetButtonDown("Drop") && items[0].itemData != null)
        {
            DropItem(0);
        }
    }
    public void DropItem(int id)
    {
        GameObject Object = Instantiate(items[id].itemData.Prefab, playerTransform.position, Quaternion.identity);
        items[id].Drop(Object);
        // Drop runs before DeleteItem, so the item still holds its data while handling the drop.
        DeleteItem(id);
    }

    public bool AddItem(ItemSO item)
    {
        return AddItem(item.GetItemType());
    }
    public bool AddItem(Item item)
    {
        if(IsInventoryEmpty() == true)
        {
            for (int i = 0; i < items.Length; i++)
            {
                if (items[i].itemData == null)
                {
                    items[i] = item;
                    UI.SetSelectedItem(item);
                    item.Take();
                    return true;
                }
            }
        }
        return false;
    }
    public void DeleteItem(int id)
    {
        items[id].OnDelete();
        items[id] = new Item(null);
        
        UI.ClearInventoryItem();
    }

    /// <summary>
    /// Returns true when any slot is free, so with one slot it means the inventory holds nothing.
    /// </summary>
    public bool IsInventoryEmpty()
    {
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].itemData == null)
            {
                return true;
            }
        }
        return false;
    }

}
