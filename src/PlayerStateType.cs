public enum PlayerStateType
{
    Normal,
    Carry,
    Wash,
    Wait,
    Cashier
}
