using UnityEngine;

[CreateAssetMenu(fileName = "NewItemData", menuName = "Inventory/Box")]
public class ItemBoxSO : ItemSO
{
}
