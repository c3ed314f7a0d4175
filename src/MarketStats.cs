using UnityEngine;

public class MarketStats : MonoBehaviour
{
    public static MarketStats instance;

    public MoneyStatistics MoneyStatistics;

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
    }
}
