/*
 * A dropped mop that goes back to the Mop storage once its countdown ends, unless the player picks
 * it up first. Picking it up adds mopItem to the inventory and puts the player in the washing
 * state.
 */
using UnityEngine;
using static UnityEngine.GraphicsBuffer;
public class MopDropped : InterractObject
{
    private Mop MopStorage;
    [SerializeField] private int timeToReturn;
    [SerializeField] private ItemSO mopItem;
    private int timeRemaining;
    void Start()
    {
        MopStorage = FindObjectOfType<Mop>();
        timeRemaining = timeToReturn;
        StartCoroutine(TimerCoroutine());

    }

    private System.Collections.IEnumerator TimerCoroutine()
    {
        // Counts whole seconds: timeToReturn 5 returns the mop after about 5 seconds, and 0 or
        // less returns it on the first coroutine step.
        while (timeRemaining > 0)
        {
            yield return new WaitForSeconds(1f);
            timeRemaining--;
        }
        ReturnToStorage();
    }

    public void ReturnToStorage()
    {
        MopStorage.ReturnMop();
        Destroy(gameObject);
    }

    public override bool CheckInterractable()
    {
        if(Inventory.instance.IsInventoryEmpty() == true)
        {
            return true;
        }
        return false;
    }

    public override void Interract()
    {
        if (Inventory.instance.IsInventoryEmpty() == true)
        {
            Inventory.instance.AddItem(mopItem);
            PlayerJobStates.instance.SetState(PlayerJobStates.instance.WashingState);
            RackInfoActiveSwicher.instance.DeleteInfoObject(gameObject);
            Destroy(gameObject);
        }
    }
}
