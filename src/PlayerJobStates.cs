using UnityEngine;

/// <summary>
/// The player's current job state; SetState remembers the state it leaves, so a timed wait can
/// return to it.
/// </summary>
public class PlayerJobStates : MonoBehaviour
{
    public static PlayerJobStates instance;

    [SerializeField] private PlayerState normalState;
    [SerializeField] private PlayerState washingState;
    [SerializeField] private PlayerState waitState;
    private PlayerState previousState;

    public PlayerState CurrentState { get; private set; }
    public PlayerState NormalState { get => normalState; }
    public PlayerState WashingState { get => washingState; }

    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this);
        }
        else
        {
            instance = this;
        }
        CurrentState = normalState;
    }

    public void SetState(PlayerState state)
    {
        previousState = CurrentState;
        CurrentState = state;
    }
    public void SetNormalState()
    {
        SetState(normalState);
    }
    public void SetWaitState()
    {
        SetState(waitState);
    }
    public void ReturnPreviousState()
    {
        SetState(previousState);
    }
}
