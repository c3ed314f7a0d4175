/*
 * Lets the player switch into and out of a cashier job state. Interaction is allowed only with a
 * red box selected and a current state that permits cashbox work; entering hides the walking UI,
 * and leaving restores it and fires the leave event.
 */
using UnityEngine;
using UnityEngine.UI;


public class CashierJobObject : EventInterractObject
{
    [SerializeField] private BoxPlayerController boxPlayerControl;
    [SerializeField] private PlayerJobStates jobStates;
    [SerializeField] private PlayerUI playerUI;


    [Header("PlayerState")]
    [SerializeField] private PlayerState CashierJobState;
    [SerializeField] private PlayerState NormalState;
    public override bool CheckInterractable()
    {
        if (boxPlayerControl.SelectedBox.BoxProductType == BoxPlayerController.BoxType.Red 
            && jobStates.CurrentState.CanCashboxWork)     
            { 
            return true; 
        }
        else
        {
            return false;
        }
    }

    public void EnterOnCashierJob()
    {   
        playerUI.UnShowWalkUI();
        jobStates.SetState(CashierJobState);
    }
    public void LeaveCashierJob()
    {
        jobStates.SetState(NormalState);
        playerUI.ShowWalkUI();
        // Fires after the state and UI are restored, so listeners see the normal state.
        OnLeaveEvent.Invoke();
    }
}
