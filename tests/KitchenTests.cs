/*
 * Plays the Kitchen scene: choosing a pie, dragging ingredients and the mixer into the bowl,
 * baking, decorating, taking screenshots, muting the music and leaving. Cook is the whole command
 * sequence up to the cooked popup, and Decorate extends it to the decoration screen, so the later
 * tests start from that point.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class KitchenTests
{
    /// <summary>
    /// Each ingredient and the mixer are dropped at (0, -1), where the bowl stands, and the bowl
    /// itself is dropped at (5, -1). The final 2.1 s wait covers the baking before the cooked popup
    /// is checked.
    /// </summary>
    static readonly string[] Cook = { "click ApplePie", "wait 0.5", "drag Flour 0 -1", "drag Eggs 0 -1", "drag Sugar 0 -1", "drag Apple 0 -1", "drag Mixer 0 -1", "drag Bowl 5 -1", "wait 2.1" };
    /// <summary>
    /// Concat builds a new array, so Cook itself is left unchanged for the tests that use it
    /// directly.
    /// </summary>
    static readonly string[] Decorate = Cook.Concat(new[] { "click ToDecor", "wait 0.5" }).ToArray();

    [Fact]
    public void ChoosingAndCookingAPieEndsWithTheCookedPopup()
    {
        Game.Start("Kitchen");
        // Both sounds are checked straight after Start, before any command runs, so they must be
        // triggered by loading the scene; the second one is logged together with its 2.7 s delay.
        Assert.True(Game.Printed("sound played: Letsbake"));
        Assert.True(Game.Printed("sound played: ChooseCake after 2.7 s"));
        Game.Run(Cook);
        Assert.False(Game.Active("ChoosePiePopup"));
        Assert.False(Game.Active("Apple"));
        Assert.Equal("Dough", Game.Get<Image>("Bowl").sprite.name);
        Assert.True(Game.Active("CookedPopup"));
    }

    [Fact]
    public void TheBowlTakesOnlyWhatThePieNeedsAndBakesOnlyWhenMixed()
    {
        Game.Start("Kitchen");
        Game.Run("click ApplePie", "wait 0.5", "drag Cheese 0 -1", "drag Flour 0 -1");
        // Cheese is not part of the apple pie, so it ends at (-5, -2) rather than at the drop
        // point (0, -1).
        Assert.Equal(new Vector3(-5, -2), Game.Position("Cheese"));
        // Flour has already been accepted, so offering it to the bowl a second time returns false.
        Assert.False(Game.Get<KitchenBowl>("Bowl").AddIngredient(Game.Get<KitchenPieIngredient>("Flour")));
        // Eggs are still needed and keep playing their animation, while Cheese, which the pie does
        // not use, does not animate.
        Assert.True(Game.Get<Animation>("Eggs").isPlaying);
        Assert.False(Game.Get<Animation>("Cheese").isPlaying);
        // Eggs, Sugar and Apple were never added, so the mixer ends at (3, 2), the bowl keeps its
        // plain sprite and returns to (0, -1), and no cooked popup appears.
        Game.Run("drag Mixer 0 -1", "drag Bowl 5 -1", "wait 2.1");
        Assert.Equal(new Vector3(3, 2), Game.Position("Mixer"));
        Assert.Equal("Bowl", Game.Get<Image>("Bowl").sprite.name);
        Assert.Equal(new Vector3(0, -1), Game.Position("Bowl"));
        Assert.False(Game.Active("CookedPopup"));
    }

    [Fact]
    public void DecorationsStayOnThePieOnly()
    {
        Game.Start("Kitchen");
        Game.Run(Decorate);
        Assert.Equal("ApplePie", Game.Get<Image>("Pie").sprite.name);
        Assert.True(Game.Active("DecorPopup"));
        Assert.False(Game.Active("CookGUI"));
        // Cherry is dropped over the pie, so it is reparented to Pie and stays where it was
        // dropped; Star, dropped at (3, 3), ends at (-5, 0.5) instead.
        Game.Run("drag Cherry 0.5 0.5", "drag Star 3 3");
        Assert.Equal("Pie", Game.Parent("Cherry"));
        Assert.Equal(new Vector3(0.5f, 0.5f), Game.Position("Cherry"));
        Assert.Equal(new Vector3(-5, 0.5f), Game.Position("Star"));
    }

    [Fact]
    public void AScreenshotIsSavedAndItsTextFadesInAndOut()
    {
        Game.Start("Kitchen");
        Game.Run(Decorate);
        Game.Run("click Screenshot", "wait 1.5");
        Assert.True(Game.Printed("screenshot saved: "));
        // At 1.5 s after the click the text is nearly opaque; after 1.6 s more, 3.1 s in total, it
        // has faded fully out.
        Assert.InRange(Game.Get<Text>("ScreenShotText").color.a, 0.9f, 1);
        Game.Run("wait 1.6");
        Assert.Equal(0, Game.Get<Text>("ScreenShotText").color.a);
    }

    [Fact]
    public void TheMusicButtonMutesAndUnmutesAndTheChoiceIsSaved()
    {
        Game.Start("Kitchen");
        Game.Run("click CookMusic");
        Assert.True(Music.Instance.muted);
        Assert.Equal("Mute", Game.Get<Image>("CookMusic").sprite.name);
        Assert.Equal("Mute", Game.Get<Image>("DecorMusic").sprite.name);
        // The choice is stored as the string "True" under MusicMuted, and keepPrefs on the next
        // Start keeps that file, so the reloaded scene shows the mute sprite again.
        Assert.Equal("True", PlayerPrefs.GetString("MusicMuted"));
        Game.Start("Kitchen", keepPrefs: true);
        Assert.Equal("Mute", Game.Get<Image>("CookMusic").sprite.name);
        Game.Run("click CookMusic");
        Assert.False(Music.Instance.muted);
        Assert.Equal("Music", Game.Get<Image>("CookMusic").sprite.name);
        Assert.Equal("False", PlayerPrefs.GetString("MusicMuted"));
    }

    [Fact]
    public void LeavingGoesToTheChosenLevelRestartsOrFinishes()
    {
        Game.Start("Kitchen");
        Game.Run(Decorate);
        Game.Run("click Done", "click Levels", "click LevelVacuum", "wait 0.5");
        Assert.Equal("Vacuum", Application.loadedLevelName);
        Game.Start("Kitchen");
        Game.Run(Decorate);
        Game.Run("click Done", "click Restart");
        // Two Kitchen loads are expected: one from the Start above and one from Restart.
        Assert.Equal(2, Engine.Output.Count(line => line == "scene loaded: Kitchen"));
        Assert.True(Game.Active("ChoosePiePopup"));
        // Decorate can be replayed right after Restart because the reloaded scene shows the pie
        // choice popup again.
        Game.Run(Decorate);
        Game.Run("click Done", "click Finish", "wait 0.5");
        Assert.Equal("Main", Application.loadedLevelName);
    }
}
