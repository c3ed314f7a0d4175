/*
 * Holds the market score. Whenever the score changes, every rack and decoration under the given
 * parents checks whether it unlocks them, and the new total goes to the buyer spawner.
 */
using UnityEngine;

public class Market : MonoBehaviour
{
    [SerializeField] private int marketScore;
    [SerializeField] private Transform rackParent;
    [SerializeField] private Transform DecorationsParent;
    [SerializeField] private BuyerSpawner buyerSpawer;
    public int MarketScore { get { return marketScore; } }

    private void Start()
    {
        CheckRackAvailability();
    }
    public void AddScore(int addedScore)
    {
        marketScore = marketScore + addedScore;
        CheckRackAvailability();
        CheckMarketDecorations();
        buyerSpawer.AddBonus(marketScore);
    }
    private void CheckRackAvailability()
    {
        for (int i = 0; i < rackParent.childCount; i++)
        {
            // Each child must carry a Rack; otherwise GetComponent returns null and the call
            // throws.
            rackParent.GetChild(i).GetComponent<Rack>().CheckUnlock(marketScore);
        }
    }
    private void CheckMarketDecorations()
    {
        for(int i = 0; i < DecorationsParent.childCount; i++)
        {
            DecorationsParent.GetChild(i).GetComponent<MarketDecoration>().CheckUnlock(marketScore);
        }
    }
}
