using UnityEngine;

public class MoneyManager : MonoBehaviour, IDataLoad
{
    [SerializeField] private float money;
    [SerializeField] private char moneyChar = '$';
    [SerializeField] private MoneyUI UI;

    public float Money { get => money; }

    private void Start()
    {
        UI.UpdateMoneyUI(money, moneyChar);
    }

    public void AddMoney(float amount)
    {
        money += amount;
        UI.UpdateMoneyUI(money, moneyChar);
    }

    public void RemoveMoney(float amount)
    {
        money -= amount;
        UI.UpdateMoneyUI(money, moneyChar);
    }

    public void Load(GameData gameData)
    {
        money = gameData.marketData.money;
        UI.UpdateMoneyUI(money, moneyChar);
    }

    public int GetInitPlace()
    {
        return 0;
    }
}
