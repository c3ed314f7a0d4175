/*
 * Each test drives the market scene through Game with text commands ("walk" to a named object,
 * "press" a button name, "click" a UI object, "wait" some seconds), then checks the shown panels,
 * texts, the player's state and the stock held by the object named Storage. Every test calls
 * Game.Start before its first command. The tests cover taking a box from storage, dropping and
 * picking it up again, the take slider's limit, the info panel, Pause and ObjectSwitch.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BoxTests
{
    /// <summary>
    /// Reads the state from the PlayerJobStates singleton, so it is only valid after Game.Start has
    /// built the scene.
    /// </summary>
    private static PlayerStateType State => PlayerJobStates.instance.CurrentState.StateType;

    /// <summary>
    /// Sums amount over every stored entry of the type, so stock split over several entries still
    /// counts as one total.
    /// </summary>
    private static int Stock(ProductType type) => Game.Get<BoxStorage>("Storage").GetProducts().Where(p => p.productType == type).Sum(p => p.amount);

    [Fact]
    public void ABoxIsTakenDroppedPickedUpAndPutBack()
    {
        Game.Start();
        Game.Do("walk Storage", "press Interract");
        Assert.True(Game.Shown("StoragePanel"));
        Assert.Equal(PlayerStateType.Wait, State);
        Assert.Equal("Fruits: 15", Game.Text("ProductButton1"));
        Game.Do("click ProductButton1", "click TakeButton", "click CloseButton");
        Assert.False(Game.Shown("StoragePanel"));
        Assert.Equal(PlayerStateType.Carry, State);
        Assert.Equal("FruitsBox", Game.Get<Image>("HeldItem").sprite.name);
        // 15 before the take and 10 after means 5 were taken, which matches the 5/5 that the
        // dropped box shows later.
        Assert.Equal(10, Stock(ProductType.Fruits));

        // The short wait lets the drop finish before the state and the dropped box are checked.
        Game.Do("walk DirtSpot1", "press Drop", "wait 0.1");
        Assert.Equal(PlayerStateType.Normal, State);
        Assert.False(Game.Shown("HeldItem"));
        Assert.Equal("FruitsBox", Game.Get<SpriteRenderer>("DroppedBox(Clone)").sprite.name);
        Assert.Equal("5/5", Game.Text("InfoText"));
        // Interacting with the dropped box first puts the player in Wait, and only after about a
        // second does the player carry it again.
        Game.Do("press Interract");
        Assert.Equal(PlayerStateType.Wait, State);
        Game.Do("wait 1");
        Assert.Equal(PlayerStateType.Carry, State);
        Assert.Equal("FruitsBox", Game.Get<Image>("HeldItem").sprite.name);
        Assert.False(Game.Shown("InfoPanel"));

        Game.Do("walk Storage", "press Interract");
        // Putting the box back restores the stock from 10 to 15.
        Assert.Equal(15, Stock(ProductType.Fruits));
        Assert.Equal(PlayerStateType.Normal, State);
        Assert.False(Game.Shown("HeldItem"));
        Assert.False(Game.Shown("StoragePanel"));
    }

    [Fact]
    public void TheSliderOffersNoMoreThanTheStockOrFive()
    {
        Game.Start();
        Game.Do("walk Storage", "press Interract", "click ProductButton1");
        // The slider's maximum is the smaller of the stock and five: Fruits has 15, so 5.
        Assert.Equal(5, Game.Get<Slider>("AmountSlider").maxValue);
        Game.Do("click ProductButton2");
        // The second product has 3 in stock, so the maximum is 3. The Drinks stock of 0 after the
        // take shows that this product was Drinks.
        Assert.Equal(3, Game.Get<Slider>("AmountSlider").maxValue);
        Game.Do("click TakeButton");
        Assert.Equal(0, Stock(ProductType.Drinks));
        // Once Drinks runs out, its button is gone and Bakery moves up to ProductButton2, with the
        // last button hidden. The slider goes back to 5 because Bakery has 8.
        Assert.Equal("Bakery: 8", Game.Text("ProductButton2"));
        Assert.False(Game.Shown("ProductButton3"));
        Assert.Equal(5, Game.Get<Slider>("AmountSlider").maxValue);
    }

    [Fact]
    public void TheInfoPanelShowsARackUntilThePlayerLeavesOrAnotherObjectClaimsIt()
    {
        Game.Start();
        Game.Do("walk VegetablesRack");
        Assert.Equal("12/20", Game.Text("InfoText"));
        Assert.Equal("Vegetables", Game.Get<Image>("InfoImage").sprite.name);
        Game.Do("walk Till");
        Assert.False(Game.Shown("InfoPanel"));

        Game.Do("walk BakeryRack");
        Assert.False(Game.Shown("InfoPanel"));
        // A dropped box at the rack takes over the info panel (5/5). Once it is picked up again,
        // the rack's own 12/20 comes back.
        Game.Do("walk Storage", "press Interract", "click TakeButton", "click CloseButton", "walk VegetablesRack", "press Drop", "wait 0.1");
        Assert.Equal("5/5", Game.Text("InfoText"));
        Game.Do("press Interract", "wait 1");
        Assert.Equal("12/20", Game.Text("InfoText"));
        Game.Do("walk Till");
        Assert.False(Game.Shown("InfoPanel"));
    }

    [Fact]
    public void PauseClosesTheLastPanelAndEndsTheWait()
    {
        Game.Start();
        // Pause during the wait closes the storage panel and returns the player to Normal.
        Game.Do("walk Storage", "press Interract", "press Pause");
        Assert.False(Game.Shown("StoragePanel"));
        Assert.Equal(PlayerStateType.Normal, State);
        // After a take, two Pause presses leave the player still carrying the box.
        Game.Do("press Interract", "click ProductButton0", "click TakeButton", "press Pause", "press Pause");
        Assert.False(Game.Shown("StoragePanel"));
        Assert.Equal(PlayerStateType.Carry, State);
    }

    [Fact]
    public void ObjectSwitchMovesTheArrowToTheNextObjectWithAnAction()
    {
        Game.Start();
        Game.Do("walk Storage", "press Interract", "click TakeButton", "click CloseButton", "walk MopLocker", "press Drop", "wait 0.1");
        Transform arrow = MarketScene.Find("SelectArrow").transform;
        // With the box dropped near MopLocker, ObjectSwitch moves the arrow between two positions
        // and wraps back to the first.
        Assert.Equal(new Vector3(-8, -4), arrow.position);
        Game.Do("press ObjectSwitch");
        Assert.Equal(new Vector3(-8, -3), arrow.position);
        Game.Do("press ObjectSwitch");
        Assert.Equal(new Vector3(-8, -4), arrow.position);
    }
}
