/*
 * Lets the player take a mop from a locker and put it back. Taking switches to the washing state,
 * adds the mop item and swaps the locker sprite; returning reverses these. The object tagged
 * Player must carry PlayerJobStates and BoxPlayerController, which Start looks up once.
 */
using UnityEngine;
using UnityEngine.Events;

public class Mop : EventInterractObject
{
    private PlayerJobStates jobStates;
    private BoxPlayerController BoxController;
    private SpriteRenderer spriteRenderer;
    [SerializeField] private UnityEvent onPutMop;
    private bool isMopTaked;
    [SerializeField] private ItemSO mopItem;

    [Header("PlayerState")]
    [SerializeField] private PlayerState WashingState;
    [SerializeField] private PlayerState NormalState;

    [Header("Sprites")]
    [SerializeField] private Sprite mopSprite;
    [SerializeField] private Sprite[] lockerSprites;

    [Header("Scripts")]
    [SerializeField] private InventoryUI inventoryUI;

    private void Start()
    {
        GameObject Player = GameObject.FindGameObjectWithTag("Player");
        jobStates = Player.GetComponent<PlayerJobStates>();
        BoxController = Player.GetComponent<BoxPlayerController>();
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    public override void Interract()
    {
        if (jobStates.CurrentState.CanWashing)
        {
            if (isMopTaked == false)
            {
                TakeMop();
            }
            else
            {
                // Returning works only from the Wash state; in other washing-capable states a
                // second interaction does nothing.
                if(jobStates.CurrentState.StateType == PlayerStateType.Wash)
                {
                    jobStates.SetState(NormalState);
                    Inventory.instance.DeleteItem(0);
                    ReturnMop();
                }
            }
        }
        

    }
    private void TakeMop()
    {
        isMopTaked = true;
        inventoryUI.ChangeSelectedItem(mopSprite);
        jobStates.SetState(WashingState);
        Inventory.instance.AddItem(mopItem.GetItemType());
        // lockerSprites needs at least two entries: index 1 while the mop is out and index 0 after
        // it is returned.
        spriteRenderer.sprite = lockerSprites[1];
        OnInterractEvent.Invoke();
    }
    /// <summary>
    /// Interract calls this after changing state and inventory. Called on its own, it resets only
    /// the flag and the sprite and raises onPutMop.
    /// </summary>
    public void ReturnMop()
    {
        isMopTaked = false;
        spriteRenderer.sprite = lockerSprites[0];
        onPutMop.Invoke();
    }

    public override bool CheckInterractable()
    {
        if (BoxController.SelectedBox.BoxProductType == ProductType.Cleaning)
        {
            return true;
        }
        return false;
    }
}
