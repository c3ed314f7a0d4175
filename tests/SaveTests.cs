/*
 * Checks that quitting and then starting again with the save kept restores what the player sees.
 * Parts gathers, in a fixed order, strings for the player, clock, money, dirt, buyers, belt,
 * taxes, storage, racks and dropped boxes. The test builds a busy state, records it, quits,
 * restarts with keepSave and compares the two.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveTests
{
    // What a player sees of the saved parts, in a fixed order.
    private static string[] Parts()
    {
        Transform belt = MarketScene.Find("Belt").transform;
        return new[]
        {
            MarketScene.Find("Player").transform.position.ToString(), Game.Text("Day"), Game.Text("Time"), Game.Text("Money"),
            string.Join(",", Game.Get<DirtSpawner>("DirtSpawner").GetSpawns().Select(s => s.SpawnedDirt != null)),
            string.Join(",", Game.Buyers.OrderBy(b => b.transform.position.y).ThenBy(b => b.transform.position.x).Select(b =>
                $"{b.transform.position} {b.BuyerPrefabID} {b.queueInConveerID} {b.MentalLevel} {b.GetComponent<BuyerWalk>().SelectedPath} " +
                string.Join(" ", b.GetBuyerCart().Products.Select(p => p.ProductType)) + " " + string.Join(" ", b.GetBuyerCart().ProductsCosts.Select(c => c.productCost)) +
                " " + string.Join(" ", b.GetBuyList().NeedProductList.Select(n => n.NeedProductType + "x" + n.NeedCount)))),
            string.Join(",", Enumerable.Range(0, belt.childCount).Select(i => belt.GetChild(i).GetComponent<ProductInConveer>().conveer != null)),
            Game.Text("RentTax"), Game.Text("ElectricityTax"), Game.Get<TaxManager>("Taxes").TaxDay.ToString(),
            string.Join(",", Game.Get<BoxStorage>("Storage").GetProducts().Select(p => p.productType + ":" + p.amount)),
            string.Join(",", Object.FindObjectsOfType<Rack>().Select(r => $"{r.RackUpgradeing.RackBuyed} {r.RackUpgradeing.RackLevel} {r.RackProducts.ProductsInRack}")),
            string.Join(",", Object.FindObjectsOfType<BoxDropped>().Select(b => b.transform.position + " " + b.GetComponent<SpriteRenderer>().sprite.name + " " + b.GetState()))
        };
    }

    [Fact]
    public void AQuitGameComesBackAsItWasAtTheNextStart()
    {
        Game.Start();
        // Takes a box from storage and drops it on a dirt spot, so the save holds a dropped box.
        Game.Do("walk Storage", "press Interract", "click ProductButton1", "click TakeButton", "click CloseButton", "walk DirtSpot2", "press Drop");
        // The tutorial tax day plus two more makes taxes due, then electricity is paid.
        Game.Get<TaxManager>("Taxes").SetTutorialTaxDay();
        Game.Get<TaxManager>("Taxes").AddTaxDay();
        Game.Get<TaxManager>("Taxes").AddTaxDay();
        Game.Do("click PayElectricity");
        Game.Get<RackUpgrade>("FruitsRack").SetSaveData(true, 2);
        // Waits for a busy belt and more than two buyers, so the save holds a queue.
        Game.WaitUntil(() => MarketScene.Find("Belt").transform.childCount > 1 && Game.Buyers.Length > 2, 90);
        Game.Do("walk MopLocker", "wait 3");
        string[] saved = Parts();
        Engine.Quit();

        Game.Start(keepSave: true);
        // Every part except the belt (index 6) must match right after the restart.
        Assert.Equal(saved.Take(6), Parts().Take(6));
        Assert.Equal(saved.Skip(7), Parts().Skip(7));
        // Within 5 seconds the belt holds as many items as before quitting.
        Game.WaitUntil(() => MarketScene.Find("Belt").transform.childCount == saved[6].Split(',').Length, 5);
    }
}
