/*
 * A box lying in the world that carries an ItemBox, shows the box sprite for its product type, and
 * can be picked up into the inventory. Picking it up also switches the player into the configured
 * carry state. Its position, box data and item ID are saved as JSON through GetState and rebuilt
 * by OnLoadState.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
public class BoxDropped : StateObject
{
    [SerializeField] private ItemBox itemInfo;
    [SerializeField] private PlayerState playerCarryState;
    [System.Serializable]
    public class BoxDroppedData
    {
        public float posX;
        public float posY;
        public ItemBox boxInfo;
        public int itemID;
    }
    public void FillBox(ItemBox info)
    {
        itemInfo = info;
        // The product type enum is cast to an index into Products, so the enum order must match
        // that list.
        GetComponent<SpriteRenderer>().sprite = Singleton<ProductsInformation>.Instance.Products[(int)itemInfo.Type].BoxProductTypeSprite;
    }

    public void SetProducts(int count)
    {
        itemInfo.Amount = count;
    }
    public void PickupBox()
    {
        // The player is reset to the normal state before the free-slot check, so this reset
        // happens even when the pickup fails.
        PlayerJobStates.instance.SetNormalState();
        if (Inventory.instance.IsInventoryEmpty() == true)
        {
            itemInfo.itemData.ItemSprite = Singleton<ProductsInformation>.Instance.Products[(int)itemInfo.Type].BoxProductTypeSprite;
            Inventory.instance.AddItem(itemInfo);
            RackInfoActiveSwicher.instance.DeleteInfoObject(gameObject);
            PlayerJobStates.instance.SetState(playerCarryState);
            Destroy(gameObject);
        }
    }

    public void UpdateUI()
    {
        RackInfoActiveSwicher.instance.SetInfoObject(gameObject); 
        RackInfoActiveSwicher.instance.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = Singleton<ProductsInformation>.Instance.Products[(int)itemInfo.Type].BoxProductTypeSprite;
        RackInfoActiveSwicher.instance.transform.GetChild(0).GetChild(1).GetComponent<TextMeshProUGUI>().text = itemInfo.Amount.ToString() + "/" + PlayerCharacteristics.instance.MaxBoxPortability.ToString();

    }

    public override void OnLoadState(int ID)
    {
        // An ID of -1 keeps the object's current ID.
        if (ID != -1)
        {
            this.ID = ID;
        }
        BoxDroppedData data = JsonUtility.FromJson<BoxDroppedData>(Singleton<Save>.Instance.GetGameData().objectsData.GetStateByID[id].data);
        transform.position = new Vector2(data.posX, data.posY);
        itemInfo = data.boxInfo;
        // itemData is relinked through database.items indexed by the saved ItemID, so each item's
        // ItemID must equal its position in that array.
        itemInfo.itemData = Inventory.instance.database.items[data.itemID];
        GetComponent<SpriteRenderer>().sprite = Singleton<ProductsInformation>.Instance.Products[(int)itemInfo.Type].BoxProductTypeSprite;
    }

    public override string GetState()
    {
        return JsonUtility.ToJson(new BoxDroppedData { posX = transform.position.x, posY = transform.position.y, boxInfo = itemInfo, itemID = itemInfo.itemData.ItemID });
    }
}
