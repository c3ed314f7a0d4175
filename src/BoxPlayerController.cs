using UnityEngine;

/// <summary>
/// The box the player has selected; it keeps the default type 0, which the mop locker and the
/// cashier desk accept.
/// </summary>
public class BoxPlayerController : MonoBehaviour
{
    [SerializeField] private BoxInfo selectedBox;
    public BoxInfo SelectedBox { get => selectedBox; }

    public static class BoxType
    {
        public const ProductType Red = ProductType.Cleaning;
    }
}
