/// <summary>
/// An item holding its data plus a current and a maximum amount.
/// </summary>
[System.Serializable]
public class AmountItem : Item
{
    public int Amount;
    public int MaxAmount;

    public AmountItem(ItemSO data, int amount, int maxAmount) : base(data)
    {
        Amount = amount;
        MaxAmount = maxAmount;
    }
}
