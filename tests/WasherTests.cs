/*
 * Plays the Laundry scene: loading a dirty pile opens the detergent container, pouring the
 * matching bottle enables Power, and washing both piles completes the game. Wash runs one full
 * cycle: the pile is dropped at (0, 0), the bottle at (0, 1.8), then Power is clicked, with waits
 * between the steps.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WasherTests
{
    static void Wash(string load, string bottle)
    {
        // The waits of 1, 1.1 and 3.1 s cover loading, pouring and washing; by the end the door is
        // open again.
        Game.Run("drag Dirty" + load + "Pile 0 0", "wait 1", "drag " + bottle + "Bottle 0 1.8", "wait 1.1", "click Power", "wait 3.1");
    }

    [Fact]
    public void LoadingADirtyPileOpensTheContainerAndBlocksTheOtherPile()
    {
        Game.Start("Laundry");
        Game.Run("drag DirtyWhitePile 2 2", "wait 1");
        // (2, 2) is off the machine, so the pile returns to (-3, -3). The second drag, to (-1,
        // -1), is close enough to load it.
        Assert.Equal(new Vector3(-3, -3), Game.Position("DirtyWhitePile"));
        Game.Run("drag DirtyWhitePile 2 2", "drag DirtyWhitePile -1 -1", "wait 1");
        Assert.True(Game.Active("DirtyWhite"));
        Assert.False(Game.Active("DirtyWhitePile"));
        Assert.True(Game.Active("DoorClosed"));
        Assert.True(Game.Active("ContOpened"));
        // While the white load is inside, the colored pile is not loaded and stays visible.
        Game.Run("drag DirtyColoredPile 0 0", "wait 1");
        Assert.True(Game.Active("DirtyColoredPile"));
        Assert.False(Game.Active("DirtyColored"));
    }

    [Fact]
    public void MatchingDetergentPoursAndThePowerButtonBlinks()
    {
        Game.Start("Laundry");
        Game.Run("drag DirtyWhitePile 0 0", "wait 1", "drag WhiteBottle 3 3");
        Assert.True(Game.Printed("sound played: Sound12"));
        // A bottle dropped at (3, 3) returns to (-5, 2), and Power stays disabled.
        Assert.Equal(new Vector3(-5, 2), Game.Position("WhiteBottle"));
        Assert.False(Game.Get<Button>("Power").interactable);
        Game.Run("drag WhiteBottle 0 1.8", "wait 1.1");
        Assert.True(Game.Active("ContClosed"));
        // After pouring, the container closes and the bottle returns to its start point. Power's
        // color changes within 0.6 s, so it blinks.
        Assert.Equal(new Vector3(-5, 2), Game.Position("WhiteBottle"));
        Assert.True(Game.Get<Button>("Power").interactable);
        Color before = Game.Get<Image>("Power").color;
        Game.Run("wait 0.6");
        Assert.NotEqual(before, Game.Get<Image>("Power").color);
    }

    [Fact]
    public void WashingBothLoadsCompletesTheGame()
    {
        Game.Start("Laundry");
        Wash("White", "White");
        Assert.True(Game.Active("DoorOpened"));
        // One second after the wash, the clean pile is at (4, -3) and the door is closed again;
        // Complete waits for the second load.
        Game.Run("wait 1");
        Assert.Equal(new Vector3(4, -3), Game.Position("CleanWhitePile"));
        Assert.True(Game.Active("DoorClosed"));
        Assert.False(Game.Active("Complete"));
        Wash("Colored", "Colored");
        Assert.True(Game.Active("Complete"));
        Assert.False(Game.Active("Failure"));
    }

    [Fact]
    public void WrongDetergentFailsOnlyThatWash()
    {
        Game.Start("Laundry");
        // With the wrong bottle, Sound13 plays and Failure is shown, but the pile still comes out
        // at (4, -3), and the next wash with the matching bottle goes on normally.
        Wash("White", "Colored");
        Assert.True(Game.Printed("sound played: Sound13"));
        Assert.True(Game.Active("Failure"));
        Assert.Equal(new Vector3(4, -3), Game.Position("CleanWhitePile"));
        Wash("Colored", "Colored");
        Assert.True(Game.Active("DoorOpened"));
        Assert.False(Game.Active("DirtyColored"));
    }

    [Fact]
    public void ABottleDoesNothingBeforeALoad()
    {
        Game.Start("Laundry");
        // With no load, the bottle returns, the container stays closed and no pouring sound plays.
        Game.Run("drag WhiteBottle 0 1.8", "wait 1.1");
        Assert.Equal(new Vector3(-5, 2), Game.Position("WhiteBottle"));
        Assert.True(Game.Active("ContClosed"));
        Assert.False(Game.Printed("sound played: Sound12"));
    }
}
