using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class TillTests
{
    private static Transform Belt => MarketScene.Find("Belt").transform;

    // Two buyers queue; the first one's products are all on the belt.
    private static buyer[] TwoQueuedBuyers()
    {
        Game.Start();
        Func<buyer[]> queued = () => Game.Buyers.Where(b => b.GetComponent<BuyerWalk>().GoToCashbox && b.queueInConveerID != 999).OrderBy(b => b.queueInConveerID).ToArray();
        Game.WaitUntil(() => queued().Length == 2, 120);
        Game.Get<BuyerSpawner>("BuyerSpawner").StopSpawning();
        buyer[] queue = queued();
        Game.WaitUntil(() => Belt.childCount == queue[0].GetBuyerCart().Products.Count, 10);
        return queue;
    }

    // The cashier drags each product into the belt scanner, then its code into the code scanner.
    private static void ScanAll()
    {
        Game.Do("walk CashierDesk", "press Interract", "mouse 104 0");
        for (int i = 0; i < Belt.childCount; i++)
        {
            Game.Do($"send Belt/{i} TargetActive");
            Game.WaitUntil(() => Game.Shown("CodePanel"), 5);
            Game.Do($"send Belt/{i} TargetDeselect");
            Assert.Equal(0.6f, Belt.GetChild(i).GetComponent<UnityEngine.UI.Image>().color.a);
            Vector3 way = (MarketScene.Find("CodeScanner").transform.position - MarketScene.Find("Code").transform.position) * 200;
            Game.Do(string.Format(CultureInfo.InvariantCulture, "drag Code {0} {1}", way.x, way.y));
            Game.WaitUntil(() => !Game.Shown("CodePanel"), 1);
        }
    }

    private static float Sum(buyer buyer) => buyer.GetBuyerCart().ProductsCosts.Sum(c => c.productCost);

    [Fact]
    public void WhenAllIsScannedTheBuyerPaysLeavesAndTheNextUnloads()
    {
        buyer[] queue = TwoQueuedBuyers();
        float sum = Sum(queue[0]);
        float dirt = Game.Get<DirtSpawner>("DirtSpawner").DirtPercent;
        float expected = (float)Math.Ceiling(sum - sum / 2 * dirt - sum / 4 * queue[0].MentalLevel);
        ScanAll();
        Assert.Equal($":{100 + expected:0.0}$", Game.Text("Money"));
        Assert.Equal(expected, MarketStats.instance.MoneyStatistics.Renevue);
        Assert.True(Game.Get<ParticleSystem>("MoneyParticle").isPlaying);
        Game.WaitUntil(() => queue[0].queueInConveerID == 999, 10);
        Assert.Equal(0, queue[1].queueInConveerID);
        Game.WaitUntil(() => queue[0] == null, 30);
        Game.WaitUntil(() => Belt.childCount == queue[1].GetBuyerCart().Products.Count, 10);
    }

    [Fact]
    public void DirtAndABadMoodLowerThePrice()
    {
        buyer[] queue = TwoQueuedBuyers();
        DirtSpawner dirtSpawner = Game.Get<DirtSpawner>("DirtSpawner");
        dirtSpawner.StopSpawning();
        foreach (DirtSpawn spot in dirtSpawner.GetSpawns().Where(s => s.SpawnedDirt != null))
            UnityEngine.Object.Destroy(spot.SpawnedDirt.gameObject);
        Engine.Frame();
        dirtSpawner.SpawnDirt(0);
        dirtSpawner.SpawnDirt(1);
        Game.WaitUntil(() => queue[0].MentalLevel == 1, 46);
        float sum = Sum(queue[0]);
        ScanAll();
        Assert.Equal($":{100 + Math.Ceiling(sum - sum / 2 * 0.5f - sum / 4 * 1):0.0}$", Game.Text("Money"));
    }

    [Fact]
    public void TheDeskEntersTheCashierJobAndTheLeaveButtonLeavesIt()
    {
        Game.Start();
        Game.Do("walk CashierDesk", "press Interract");
        Assert.Equal(PlayerStateType.Cashier, PlayerJobStates.instance.CurrentState.StateType);
        Assert.False(Game.Shown("WalkUI"));
        Assert.True(Game.Shown("LeaveButton"));
        Game.Do("press Interract");
        Assert.Equal(PlayerStateType.Cashier, PlayerJobStates.instance.CurrentState.StateType);
        Game.Do("click LeaveButton");
        Assert.Equal(PlayerStateType.Normal, PlayerJobStates.instance.CurrentState.StateType);
        Assert.True(Game.Shown("WalkUI"));
        Assert.False(Game.Shown("LeaveButton"));
    }
}
