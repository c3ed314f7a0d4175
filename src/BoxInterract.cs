/*
 * Interaction handler for a dropped box. Interract fires an inspector event, and leaving clears
 * the info panel. CheckInterractable refreshes the box's info panel while the player can move, and
 * allows interaction only in a state that can carry but is not the carry state itself.
 */
using UnityEngine;
using UnityEngine.Events;

public class BoxInterract : InterractObject
{
    [SerializeField] private UnityEvent onInterract;
    [SerializeField] private PlayerState carryState;
    private BoxDropped parentBox;

    private void Awake() => parentBox = GetComponent<BoxDropped>();



    public override void Interract()
    {
        onInterract.Invoke();
    }
    public override void InterractWithWait()
    {
        PlayerJobStates.instance.SetWaitState();
        base.InterractWithWait();
    }
    public override bool CheckInterractable()
    {
        if (PlayerJobStates.instance.CurrentState.CanMove)
        {
            parentBox.UpdateUI();
        }
        

        if (PlayerJobStates.instance.CurrentState.CanCarry && PlayerJobStates.instance.CurrentState != carryState)
        {
            return true;
        }
        return false;
    }

    public override void LeaveInterract()
    {
        RackInfoActiveSwicher.instance.DeleteInfoObject(gameObject);
    }
}
