/*
 * Exercises the day cycle, taxes, score unlocks and the public calls that other parts of the scene
 * make. The end-of-day panel's text and button depend on both the clock reaching 20:00 and the
 * spawner reporting no buyers left. Taxes are advanced straight through TaxManager.AddTaxDay,
 * without running the clock. The other calls go through "send <object> <method>" commands.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DayTests
{
    private static BuyerSpawner Spawner => Game.Get<BuyerSpawner>("BuyerSpawner");
    private static TaxManager Taxes => Game.Get<TaxManager>("Taxes");

    /// <summary>
    /// Each call moves the tax calendar forward one day.
    /// </summary>
    private static void AddTaxDays(int days)
    {
        for (int i = 0; i < days; i++)
            Taxes.AddTaxDay();
    }

    [Fact]
    public void AtEightPmTheDayEndsAndTheButtonStartsTheNextWhenNoBuyersAreLeft()
    {
        Game.Start();
        // Before 20:00 the panel reports that the day is not over, and the end button stays
        // disabled.
        Game.Do("click DayButton");
        Assert.Equal("The day is not over yet", Game.Text("EndDayText"));
        Assert.False(Game.Get<Button>("EndDayButton").interactable);
        // The clock goes from 08:00 to 20:00 within 170 seconds of frames.
        Game.WaitUntil(() => Game.Text("Time") == "20:00", 170);
        Assert.True(Game.Shown("EndDayPanel"));
        Assert.Equal("Buyers are still in the market", Game.Text("EndDayText"));
        Assert.False(Game.Get<Button>("EndDayButton").interactable);
        int buyers = Spawner.buyerCount;
        float dirt = Game.Get<DirtSpawner>("DirtSpawner").DirtPercent;
        // After 20:00 no new buyers come, dirt does not grow and the clock stays at 20:00.
        Game.Do("wait 60");
        Assert.True(Spawner.buyerCount <= buyers);
        Assert.Equal(dirt, Game.Get<DirtSpawner>("DirtSpawner").DirtPercent);
        Assert.Equal("20:00", Game.Text("Time"));
        // Only once every buyer has left can the end button be used.
        Game.WaitUntil(() => !Spawner.IsBuyersInMarket(), 300);
        Game.Do("click EndDayButton");
        Assert.Equal("1", Game.Text("Day"));

        // Reopening the panel now reports that the day is over; ending it moves to day 2 at 08:00,
        // counts one tax day and writes the day into the save file.
        Game.Do("click DayButton");
        Assert.Equal("The day is over", Game.Text("EndDayText"));
        Game.Do("click EndDayButton");
        Assert.Equal("2", Game.Text("Day"));
        Assert.Equal("08:00", Game.Text("Time"));
        Assert.False(Game.Shown("EndDayPanel"));
        Assert.Equal(1, Taxes.TaxDay);
        Assert.Contains("\"day\":2", File.ReadAllText(Game.SavePath));
        // The first buyer of the new day arrives within 21 seconds.
        Game.Do("wait 21");
        Assert.Equal(1, Spawner.buyerCount);
    }

    [Fact]
    public void TaxesFallDueEveryThirdDayArePaidWholeOrNotAndUnpaidOnesEndTheGame()
    {
        Game.Start();
        // Rent falls due only on the third tax day: 0 after two days, 50 after three.
        AddTaxDays(2);
        Assert.Equal("0$", Game.Text("RentTax"));
        AddTaxDays(1);
        Assert.Equal("50$", Game.Text("RentTax"));
        Assert.Equal("30$", Game.Text("ElectricityTax"));
        Assert.Equal("0$", Game.Text("WaterTax"));
        // Paying electricity takes its whole 30 from 100, which leaves 70.
        Game.Do("click PayElectricity");
        Assert.Equal("0$", Game.Text("ElectricityTax"));
        Assert.Equal(":70.0$", Game.Text("Money"));
        Assert.False(Game.Shown("GameoverPanel"));

        // Three more days make the unpaid rent 100 and open the game-over panel; paying is refused
        // after that and money stays at 70.
        AddTaxDays(3);
        Assert.True(Game.Shown("GameoverPanel"));
        Assert.Equal("100$", Game.Text("RentTax"));
        Game.Do("click PayRent");
        Assert.Equal("100$", Game.Text("RentTax"));
        Assert.Equal(":70.0$", Game.Text("Money"));
    }

    [Fact]
    public void ScoreOpensRacksAndDecorationsAndBringsBuyersFaster()
    {
        Game.Start();
        Assert.Null(Game.Get<SpriteRenderer>("BakeryRack").sprite);
        // A score of 49 leaves the bakery rack closed; the 50th point gives it a sprite, enables
        // its second collider and shows a notice, and 50 more show the plant.
        Game.Do("wait 4", "send Market AddScore 49");
        Assert.Null(Game.Get<SpriteRenderer>("BakeryRack").sprite);
        Game.Do("send Market AddScore 1");
        Assert.Equal("Rack", Game.Get<SpriteRenderer>("BakeryRack").sprite.name);
        Assert.True(MarketScene.Find("BakeryRack").GetComponents<BoxCollider2D>()[1].enabled);
        Assert.Equal("A new rack is open", Game.Text("Natification"));
        Assert.Null(Game.Get<SpriteRenderer>("Plant").sprite);
        Game.Do("send Market AddScore 50");
        Assert.Equal("Plant", Game.Get<SpriteRenderer>("Plant").sprite.name);

        // With this score, the second buyer follows the first within 19.1 seconds.
        Game.WaitUntil(() => Spawner.buyerCount == 1, 21);
        Game.WaitUntil(() => Spawner.buyerCount == 2, 19.1f);
    }

    [Fact]
    public void TheCallsOfOtherPartsWork()
    {
        Game.Start();
        // A tutorial buyer can be spawned on demand and arrives with a non-empty list.
        Game.Do("send BuyerSpawner SpawnTutorialBuyer", "wait 1");
        Assert.Equal(1, Spawner.buyerCount);
        Assert.NotEmpty(MarketScene.Find("TutorialBuyer(Clone)").GetComponent<buyer>().GetBuyList().NeedProductList);

        // After SetTutorialTaxDay, a single tax day already makes rent due.
        Game.Do("send Taxes SetTutorialTaxDay");
        AddTaxDays(1);
        Assert.Equal("50$", Game.Text("RentTax"));
        // Blocking rent freezes it at 50 over three days, while unlocking water adds 20.
        Game.Do("send RentAdder BlockTax", "send WaterAdder UnlockTax");
        AddTaxDays(3);
        Assert.Equal("50$", Game.Text("RentTax"));
        Assert.Equal("20$", Game.Text("WaterTax"));

        // BlockTime freezes the clock text, and UnBlockTime starts it again.
        Game.Do("send GameTime BlockTime");
        string time = Game.Text("Time");
        Game.Do("wait 5");
        Assert.Equal(time, Game.Text("Time"));
        Game.Do("send GameTime UnBlockTime", "wait 5");
        Assert.NotEqual(time, Game.Text("Time"));

        // The HUD calls show and set the energy slider and start and stop its particle.
        Game.Do("send HUD ShowEnergySlider", "send HUD UpdateEnergySliderValue 0.5", "send HUD ActivateEnergySpendParticle");
        Assert.True(Game.Shown("EnergySlider"));
        Assert.Equal(0.5f, Game.Get<Slider>("EnergySlider").value);
        Assert.True(Game.Get<ParticleSystem>("EnergyParticle").isPlaying);
        Game.Do("send HUD UnShowEnergySlider", "send HUD DisableEnergySpendParticle");
        Assert.False(Game.Shown("EnergySlider"));
        Assert.False(Game.Get<ParticleSystem>("EnergyParticle").isPlaying);
    }
}
