/*
 * Covers the mop job: taking the mop from its locker, cleaning a dirt spot under the wait bar,
 * dirt notifications, and the timer that returns a dropped mop. The player's state comes from
 * PlayerJobStates.instance. The sprite names of the locker and the held item show where the mop
 * is.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CleaningTests
{
    private static PlayerStateType State => PlayerJobStates.instance.CurrentState.StateType;

    private static string Sprite(string name) => Game.Get<SpriteRenderer>(name).sprite.name;

    [Fact]
    public void TheMopCleansDirtWithTheWaitBarAndGoesBackToTheLocker()
    {
        Game.Start();
        DirtSpawner spawner = Game.Get<DirtSpawner>("DirtSpawner");
        Game.WaitUntil(() => spawner.DirtPercent > 0, 60);
        // Finds the first spot that holds dirt; scene names count spots from 1, hence spot + 1
        // below.
        int spot = spawner.GetSpawns().ToList().FindIndex(s => s.SpawnedDirt != null);
        Game.Do("walk MopLocker", "press Interract");
        Assert.Equal(PlayerStateType.Wash, State);
        Assert.Equal("Mop", Game.Get<UnityEngine.UI.Image>("HeldItem").sprite.name);
        Assert.Equal("EmptyLocker", Sprite("MopLocker"));

        // Interacting with the dirt switches the player to Wait, shows the slider, and starts the
        // puddle particles and the wash sound.
        Game.Do("walk DirtSpot" + (spot + 1), "press Interract");
        Assert.Equal(PlayerStateType.Wait, State);
        Assert.True(Game.Shown("WaitSlider"));
        Assert.True(Game.Get<ParticleSystem>("Puddle").isPlaying);
        AudioSource sound = Game.Get<AudioSource>("Player");
        Assert.True(sound.isPlaying);
        Assert.Equal("Wash", sound.clip.name);
        // Cleaning ends within 2 seconds: the sound stops, the spot and DirtPercent are cleared,
        // and the player is back in Wash still holding the mop.
        Game.Do("wait 2");
        Assert.False(sound.isPlaying);
        Assert.Equal(0, spawner.DirtPercent);
        Assert.Null(spawner.GetSpawns()[spot].SpawnedDirt);
        Assert.False(Game.Shown("WaitSlider"));
        Assert.Equal(PlayerStateType.Wash, State);

        // Returning the mop at the locker restores the Normal state and the full locker sprite.
        Game.Do("walk MopLocker", "press Interract");
        Assert.Equal(PlayerStateType.Normal, State);
        Assert.False(Game.Shown("HeldItem"));
        Assert.Equal("LockerWithMop", Sprite("MopLocker"));
    }

    [Fact]
    public void NotificationsComeWhenHalfThreeQuartersAndAllSpotsAreDirty()
    {
        Game.Start();
        DirtSpawner spawner = Game.Get<DirtSpawner>("DirtSpawner");
        Game.Do("wait 4");
        // With four spots, the first spawn makes a quarter and brings no notice; the next three
        // reach half, three quarters and all.
        spawner.SpawnDirt();
        Assert.False(Game.Shown("Natification"));
        string[] messages = { "The market is half dirty", "The market is three quarters dirty", "The market is all dirty" };
        foreach (string message in messages)
        {
            spawner.SpawnDirt();
            Assert.Equal(message, Game.Text("Natification"));
            Assert.True(Game.Shown("Natification"));
        }
        // DirtPercent is a fraction: 4 dirty spots out of 4 give 1.
        Assert.Equal(1, spawner.DirtPercent);
        Assert.Equal(4, spawner.GetSpawns().Count(s => s.SpawnedDirt != null));
    }

    [Fact]
    public void ADroppedMopGoesBackByItselfUnlessPickedUpFirst()
    {
        Game.Start();
        Game.Do("walk MopLocker", "press Interract", "walk DirtSpot1", "press Drop");
        Assert.Equal(PlayerStateType.Normal, State);
        Assert.Equal("Mop", Sprite("DroppedMop(Clone)"));
        // After 10.1 seconds the dropped mop is gone, so walking to it returns an error, and the
        // locker shows the mop again.
        Game.Do("wait 10.1");
        Assert.StartsWith("error:", Program.Execute("walk DroppedMop(Clone)"));
        Assert.Equal("LockerWithMop", Sprite("MopLocker"));

        // Picking the mop up one second after dropping it cancels the return: 11 seconds later the
        // locker is still empty and the mop is still held.
        Game.Do("walk MopLocker", "press Interract", "walk DirtSpot1", "press Drop", "wait 1", "press Interract");
        Assert.Equal(PlayerStateType.Wash, State);
        Assert.Equal("Mop", Game.Get<UnityEngine.UI.Image>("HeldItem").sprite.name);
        Game.Do("wait 11");
        Assert.Equal("EmptyLocker", Sprite("MopLocker"));
        Assert.True(Game.Shown("HeldItem"));
    }
}
