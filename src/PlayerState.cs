using UnityEngine;

[CreateAssetMenu(fileName = "PlayerState", menuName = "Player/State")]
public class PlayerState : ScriptableObject
{
    public PlayerStateType StateType;
    public bool CanMove;
    public bool CanCarry;
    public bool CanWashing;
    public bool CanCashboxWork;
}
