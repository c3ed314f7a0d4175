/*
 * Checks how buyers behave in the market scene: they take goods from the racks and put them on the
 * belt, spawning stops at a cap, their mood gets worse while they wait at the till, the queue
 * shifts when one leaves, and they leave when the racks are empty. Each test starts a fresh seeded
 * scene and usually takes the first buyer through Game.FirstBuyer, which also stops further
 * spawning. It then runs frames with WaitUntil or "wait" commands and asserts on live scene
 * objects.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BuyerTests
{
    /// <summary>
    /// Sums every rack in the scene each time it is read, so the stock before and after a purchase
    /// can be compared.
    /// </summary>
    private static int StockOnRacks => Object.FindObjectsOfType<RackProductsInfo>().Sum(r => r.ProductsInRack);

    [Fact]
    public void ABuyerTakesFromTheRacksAndHisProductsReachTheBelt()
    {
        Game.Start();
        int stock = StockOnRacks;
        buyer first = Game.FirstBuyer();
        // Counts all units wanted across the list entries; for example, entries of 2 and 1 give 3,
        // which must lie in the range 2..5.
        int wanted = first.GetBuyList().NeedProductList.Sum(p => p.NeedCount);
        Assert.InRange(wanted, 2, 5);
        Assert.DoesNotContain(first.GetBuyList().NeedProductList, p => p.NeedProductType == ProductType.Bakery);

        // Waits until the buyer is first in line and the belt holds exactly one child per wanted
        // unit.
        Game.WaitUntil(() => first.queueInConveerID == 0 && MarketScene.Find("Belt").transform.childCount == wanted, 60);
        Assert.Equal(stock - wanted, StockOnRacks);
        Assert.True(first.BuyedAllProducts());
        // Sorts both sides by name, so the order in which products were laid on the belt does not
        // matter.
        Assert.Equal(first.GetBuyerCart().Products.Select(p => p.ProductTexture.name).OrderBy(n => n),
            Enumerable.Range(0, wanted).Select(i => Game.Get<Image>("Belt/" + i).sprite.name).OrderBy(n => n));
        Assert.Equal(new Vector3(0, -7), first.transform.position);
    }

    [Fact]
    public void SpawningStopsAtTheCap()
    {
        Game.Start();
        // Engine.Set writes the cap field by name; waiting 100 seconds gives the spawner time to
        // go past 2 if the cap were ignored.
        Engine.Set(Game.Get<BuyerSpawner>("BuyerSpawner"), "maxBuyersCount", 2);
        Game.Do("wait 100");
        // Checks both the spawner's counter and the live buyer objects, so the two must agree.
        Assert.Equal(2, Game.Get<BuyerSpawner>("BuyerSpawner").buyerCount);
        Assert.Equal(2, Game.Buyers.Length);
    }

    [Fact]
    public void AnUnservedBuyerWorsensEvery45SecondsAndLeavesUnpaidAfterTheThirdStep()
    {
        Game.Start();
        buyer first = Game.FirstBuyer();
        Game.WaitUntil(() => first.queueInConveerID == 0, 60);
        // Child 0 of the buyer carries the mood sprite.
        SpriteRenderer mood = first.transform.GetChild(0).GetComponent<SpriteRenderer>();
        Assert.Equal("Calm", mood.sprite.name);
        // Each 45 seconds moves the mood one step, Calm to Bored to Angry; the third step, with
        // one second of margin, makes him leave.
        Game.Do("wait 45");
        Assert.Equal("Bored", mood.sprite.name);
        Game.Do("wait 45");
        Assert.Equal("Angry", mood.sprite.name);
        Game.Do("wait 46");
        Assert.Equal(999, first.queueInConveerID);
        Assert.False(first.transform.GetChild(0).gameObject.activeInHierarchy);
        Game.WaitUntil(() => first == null, 30);
        Assert.Equal(0, MarketScene.Find("Belt").transform.childCount);
        // Money stays at its starting 100, so an unserved buyer pays nothing, and his products are
        // taken off the belt.
        Assert.Equal(":100.0$", Game.Text("Money"));
        Assert.False(Game.Get<BuyerSpawner>("BuyerSpawner").IsBuyersInMarket());
    }

    [Fact]
    public void ABuyerWhoLeavesFromBehindTheTillMovesOnlyThoseBehindHimForward()
    {
        Game.Start();
        Game.WaitUntil(() => Game.Buyers.Any(b => b.queueInConveerID == 2), 90);
        buyer[] queue = Game.Buyers.Where(b => b.queueInConveerID <= 2).OrderBy(b => b.queueInConveerID).ToArray();
        // Removes slot 1: slot 0 keeps its place, the removed buyer gets 999, and slot 2 moves up
        // to 1.
        Game.Do("send Till DeleteBuyerFromList 1");
        Assert.Equal(new[] { 0, 999, 1 }, queue.Select(b => b.queueInConveerID));
    }

    [Fact]
    public void ABuyerWhoFindsNothingForTwentySecondsLeavesOrPaysForWhatHeHas()
    {
        Game.Start();
        foreach (RackProductsInfo rack in Object.FindObjectsOfType<RackProductsInfo>())
            rack.SetSaveData(0);
        buyer empty = Game.FirstBuyer();
        // After 20 seconds he is still present; walking out then takes up to 30 more seconds.
        Game.Do("wait 20");
        Assert.True(empty != null);
        Game.WaitUntil(() => empty == null, 30);
        Assert.Equal(0, Game.Get<BuyerSpawner>("BuyerSpawner").buyerCount);

        // A second fresh start; with one unit per rack the buyer gets part of his list and still
        // queues.
        Game.Start();
        foreach (RackProductsInfo rack in Object.FindObjectsOfType<RackProductsInfo>())
            rack.SetSaveData(1);
        buyer partly = Game.FirstBuyer();
        Game.WaitUntil(() => partly.queueInConveerID == 0, 60);
        Assert.NotEmpty(partly.GetBuyerCart().Products);
        // His need list is empty by the time he reaches the till.
        Assert.Empty(partly.GetBuyList().NeedProductList);
    }
}
