/*
 * Drives the vacuum game. Dragging the Vacuum over dirt spots fades them out and hides them, and
 * cleaning every spot shows Complete. Over repeats one point six times, so a drag path stays on a
 * spot long enough to clean it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class VacuumTests
{
    /// <summary>
    /// Over(-2, 1) gives " -2 1" six times; one such stay is enough to hide Dirt1.
    /// </summary>
    static string Over(float x, float y) { return string.Concat(Enumerable.Repeat(" " + x + " " + y, 6)); }

    [Fact]
    public void VacuumingEveryDirtSpotCompletesTheGame()
    {
        Game.Start("Vacuum");
        // Called directly with null; Shkaf stays hidden until a drag command actually moves the
        // vacuum.
        Game.Get<Vacuum>("Vacuum").OnBeginDrag(null);
        Assert.False(Game.Active("Shkaf"));
        Game.Run("drag Vacuum" + Over(-2, 1));
        Assert.True(Game.Active("Shkaf"));
        Assert.False(Game.Active("Dirt1"));
        Assert.Equal(0, Game.Get<UnityEngine.UI.Image>("Dirt1").color.a);
        Game.Run("wait 2");
        // After the drag ends, the vacuum glides and rests at (-6, 0) two seconds later.
        Assert.Equal(new Vector3(-6, 0), Game.Position("Vacuum"));
        Game.Run("drag Vacuum" + Over(0, -1) + Over(2, 1) + Over(5, -3), "wait 0.2");
        Assert.True(Game.Active("Complete"));
    }

    [Fact]
    public void ASpotOutOfReachDoesNotFadeAndAFinishedSpotStaysFinished()
    {
        Game.Start("Vacuum");
        Game.Run("drag Vacuum" + Over(-2, 1) + " -1 0.5 -1 0.5");
        // The extra points at (-1, 0.5) are too far from Dirt3, so its alf stays at 1.
        Assert.Equal(1, Game.Get<VacuumDirt>("Dirt3").alf);
        Assert.True(Game.Active("Dirt3"));
        Game.Run("drag Vacuum" + Over(-2, 1), "wait 0.2");
        Assert.False(Game.Active("Dirt1"));
        Assert.True(Game.Get<VacuumDirt>("Dirt1").complete);
        Assert.False(Game.Active("Complete"));
    }

    [Fact]
    public void AReleasedVacuumStopsCleaningAndAGrabbedOneStopsGliding()
    {
        Game.Start("Vacuum");
        // Only two points at (2, 1) followed by a release are not enough, so Dirt3 is still shown
        // a second later.
        Game.Run("drag Vacuum 2 1 2 1", "wait 1");
        Assert.True(Game.Active("Dirt3"));
        Game.Run("drag Vacuum -2 1", "wait 0.1");
        Vector3 grabbed = Game.Position("Vacuum");
        // Grabbing the vacuum while it glides keeps it at the same position through the next 0.5
        // s.
        Game.Get<Vacuum>("Vacuum").OnBeginDrag(null);
        Game.Run("wait 0.5");
        Assert.Equal(grabbed, Game.Position("Vacuum"));
    }
}
