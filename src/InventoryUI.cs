using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the image of the item the player holds.
/// </summary>
public class InventoryUI : MonoBehaviour
{
    [SerializeField] private Image selectedItemImage;

    public void SetSelectedItem(Item item)
    {
        ChangeSelectedItem(item.itemData.ItemSprite);
    }

    public void ClearInventoryItem()
    {
        selectedItemImage.sprite = null;
        selectedItemImage.gameObject.SetActive(false);
    }

    public void ChangeSelectedItem(Sprite sprite)
    {
        selectedItemImage.sprite = sprite;
        selectedItemImage.gameObject.SetActive(true);
    }
}
