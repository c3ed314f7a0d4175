/*
 * Covers the till: scanning a buyer's products, the price he pays, and entering and leaving the
 * cashier job. ScanAll plays the cashier's input for every item on the belt. The payment test
 * fixes the fruits rack level, the dirt and the buyer's mood, then checks the money that results.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class TillTests
{
    private static Transform Belt => MarketScene.Find("Belt").transform;

    // The cashier drags each product into the belt scanner, then its code into the code scanner.
    private static void ScanAll()
    {
        Game.Do("walk CashierDesk", "press Interract", "mouse 104 0");
        for (int i = 0; i < Belt.childCount; i++)
        {
            // Activating a belt item opens the code panel; after it is deselected, the item's
            // alpha is 0.6.
            Game.Do($"send Belt/{i} TargetActive");
            Game.WaitUntil(() => Game.Shown("CodePanel"), 5);
            Game.Do($"send Belt/{i} TargetDeselect");
            Assert.Equal(0.6f, Belt.GetChild(i).GetComponent<UnityEngine.UI.Image>().color.a);
            // The drag distance is the world-space gap from Code to CodeScanner, scaled by 200.
            Vector3 way = (MarketScene.Find("CodeScanner").transform.position - MarketScene.Find("Code").transform.position) * 200;
            // InvariantCulture keeps a dot as the decimal separator on every locale.
            Game.Do(string.Format(CultureInfo.InvariantCulture, "drag Code {0} {1}", way.x, way.y));
            Game.WaitUntil(() => !Game.Shown("CodePanel"), 1);
        }
    }

    // The first buyer takes a pear from the fruits rack at level 2 (5 * 1.25 = 6.25) and a water
    // at level 1 (3): 9.25. Three of four spots are dirty and he has waited once: 9.25 - 9.25 / 2
    // * 0.75 - 9.25 / 4 * 1 = 3.46875, rounded up to 4.
    [Fact]
    public void WhenAllIsScannedTheBuyerPaysForLevelDirtAndMoodLeavesAndTheNextUnloads()
    {
        Game.Start();
        Game.Get<RackUpgrade>("FruitsRack").SetSaveData(true, 2);
        // Buyers walking to the till who still hold a queue slot, in slot order.
        Func<buyer[]> queued = () => Game.Buyers.Where(b => b.GetComponent<BuyerWalk>().GoToCashbox && b.queueInConveerID != 999).OrderBy(b => b.queueInConveerID).ToArray();
        Game.WaitUntil(() => queued().Length == 2, 120);
        Game.Get<BuyerSpawner>("BuyerSpawner").StopSpawning();
        buyer[] queue = queued();
        Assert.Equal(new[] { "Pear", "Water" }, queue[0].GetBuyerCart().Products.Select(p => p.name));
        DirtSpawner dirtSpawner = Game.Get<DirtSpawner>("DirtSpawner");
        // Spawning is stopped and three spots are dirtied by hand, which fixes the dirt share at
        // 0.75.
        dirtSpawner.StopSpawning();
        for (int spot = 0; spot < 3; spot++)
            dirtSpawner.SpawnDirt(spot);
        // Waits until the mood has dropped one step and both products are on the belt.
        Game.WaitUntil(() => queue[0].MentalLevel == 1 && Belt.childCount == 2, 46);
        ScanAll();
        // The starting 100 plus the 4 paid gives 104, and the revenue statistic records 4.
        Assert.Equal(":104.0$", Game.Text("Money"));
        Assert.Equal(4, MarketStats.instance.MoneyStatistics.Renevue);
        Assert.True(Game.Get<ParticleSystem>("MoneyParticle").isPlaying);
        // After paying, he takes 999, the second buyer moves to slot 0, and that buyer then
        // unloads his cart onto the belt.
        Game.WaitUntil(() => queue[0].queueInConveerID == 999, 10);
        Assert.Equal(0, queue[1].queueInConveerID);
        Game.WaitUntil(() => queue[0] == null, 30);
        Game.WaitUntil(() => Belt.childCount == queue[1].GetBuyerCart().Products.Count, 10);
    }

    [Fact]
    public void TheDeskEntersTheCashierJobAndTheLeaveButtonLeavesIt()
    {
        Game.Start();
        // The desk switches the player to Cashier, hides the walking controls and shows Leave;
        // pressing Interract again keeps the job, and only the button leaves it.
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
