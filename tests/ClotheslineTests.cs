/*
 * Tests of the clothes minigame. Each test loads a scene by name ("Clothesline", "Hanging" or
 * "TakeOff") through Game.Start and feeds Game.Run command strings that drag a named piece to a
 * point or wait. It then checks where each piece ended up, which step its ClothImg is aiming at,
 * component states and printed lines. The ironing tests share StartIroning, so they begin with
 * every piece already hung.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ClotheslineTests
{
    /// <summary>
    /// The drops are at height 1.5, but a hung shirt is expected at (-4, 1.2), so hanging snaps a
    /// piece to its spot rather than leaving it at the drop point.
    /// </summary>
    static readonly string[] HangAll = { "drag Shirt -4 1.5", "drag Dress 0 1.5", "drag Sock 4 1.5" };
    /// <summary>
    /// The drop point for the ironing board; a piece left on the board is expected exactly here.
    /// </summary>
    static readonly Vector3 Board = new Vector3(4, -2);

    /// <summary>
    /// The first test shows that one second after the last piece is hung, the sparkles stop and the
    /// targets switch to the board and the cup.
    /// </summary>
    static void StartIroning()
    {
        Game.Start("Clothesline");
        Game.Run(HangAll);
        Game.Run("wait 1");
    }

    [Fact]
    public void HangingEveryPieceFadesTheSparklesAndStartsTheIroningStep()
    {
        Game.Start("Clothesline");
        Assert.Equal("Basket", Game.Parent("Shirt"));
        Game.Run(HangAll);
        Assert.Equal("Spot1", Game.Parent("Shirt"));
        Assert.Equal(new Vector3(-4, 1.2f), Game.Position("Shirt"));
        Assert.True(Game.Get<TargetCloth>("Line1").complete);
        Assert.True(Game.Get<ParticleSystem>("Shirt").isPlaying);
        Game.Run("wait 1");
        Assert.False(Game.Get<ParticleSystem>("Shirt").isPlaying);
        Assert.Same(IronBoard.Instance.transform, Game.Get<ClothImg>("Shirt").target);
        Assert.Same(CupSocks.Instance.transform, Game.Get<ClothImg>("Sock").target);
    }

    [Fact]
    public void IroningAndStoringEveryPieceCompletesTheGame()
    {
        StartIroning();
        // The wait is just over a second so that ironing has finished before the sprite is
        // checked.
        Game.Run("drag Shirt 4 -2", "wait 1.1");
        Assert.Equal("ShirtIroned", Game.Get<Image>("Shirt").sprite.name);
        Game.Run("drag Shirt -6 -1", "drag Dress 4 -2", "wait 1.1", "drag Dress -6 -1");
        Assert.False(Game.Active("Complete"));
        Game.Run("drag Sock -6 -3.5", "wait 0.2");
        Assert.False(Game.Get<Image>("Shirt").enabled);
        Assert.False(Game.Get<Image>("Sock").enabled);
        Assert.True(Game.Active("Complete"));
        Assert.True(Game.Printed("sound played: Complete"));
    }

    [Fact]
    public void MissedDropsReturnToTheBasketOrToTheBoard()
    {
        Game.Start("Clothesline");
        Vector3 basket = Game.Position("Shirt");
        // The drop at (2, 3) misses, and after a second the shirt is back at its basket position.
        Game.Run("drag Shirt 2 3", "wait 1");
        Assert.Equal(basket, Game.Position("Shirt"));
        // HangAll follows this second miss with no wait, so the shirt is dragged again while it
        // may still be on its way back.
        Game.Run("drag Shirt 2 3");
        Game.Run(HangAll);
        Game.Run("wait 1");
        Assert.Equal(new Vector3(-4, 1.2f), Game.Position("Shirt"));
        Game.Run("drag Shirt 4 -2", "wait 1.1", "drag Shirt 0 0", "wait 1");
        Assert.Equal(Board, Game.Position("Shirt"));
        Assert.False(CupCloth.Instance.img.enabled);
    }

    [Fact]
    public void TheBoardTakesOneClothAtATimeAndNoSock()
    {
        StartIroning();
        // All three pieces are dropped on the board back to back. Only the shirt stays, because
        // the dress arrives while the board is taken and a sock is never accepted.
        Game.Run("drag Shirt 4 -2", "drag Dress 4 -2", "drag Sock 4 -2", "wait 1");
        Assert.Same(Game.Get<ClothImg>("Shirt"), IronBoard.Instance.clothOnBoard);
        Assert.NotEqual(Board, Game.Position("Dress"));
        Assert.NotEqual(Board, Game.Position("Sock"));
        Assert.True(Game.Get<Animation>("IronBoard").isPlaying);
    }

    [Fact]
    public void TheIroningStepStartsOnceThoughEveryPieceCallsIt()
    {
        StartIroning();
        Game.Run("drag Shirt 4 -2");
        // A second StartNextStep call must not send the ironed shirt's target back to the board.
        GameClothesline.Instance.StartNextStep();
        Assert.Same(CupCloth.Instance.transform, Game.Get<ClothImg>("Shirt").target);
        Assert.True(Game.Get<ClothImg>("Shirt").completeIron);
    }

    [Fact]
    public void HangingEveryPieceCompletesTheHangOnlyGame()
    {
        Game.Start("Hanging");
        Game.Run("drag Shirt 2 3", HangAll[0], HangAll[1], "wait 1");
        Assert.Equal(new Vector3(-4, 1.2f), Game.Position("Shirt"));
        Assert.False(Game.Active("Complete"));
        Game.Run(HangAll[2]);
        Assert.Equal("Spot3", Game.Parent("Sock"));
        Assert.True(Game.Active("Complete"));
    }

    [Fact]
    public void TakingEveryPieceIntoTheBasketCompletesTheGame()
    {
        Game.Start("TakeOff");
        Game.Run("drag Shirt 0 0", "wait 1");
        Assert.Equal("Line1", Game.Parent("Shirt"));
        Assert.Equal(new Vector3(-4, 2), Game.Position("Shirt"));
        // In TakeOff a miss at (0, 0) sends the shirt back to Line1 at (-4, 2), and a basket drop
        // at (0, -3.5) lands at (-1, -2.7).
        Game.Run("drag Shirt 0 0", "drag Shirt 0 -3.5", "drag Dress 0 -3.5", "wait 1");
        Assert.Equal("Basket", Game.Parent("Shirt"));
        Assert.Equal(new Vector3(-1, -2.7f), Game.Position("Shirt"));
        Assert.False(Game.Active("Complete"));
        Game.Run("drag Sock 0 -3.5");
        Assert.True(Game.Active("Complete"));
    }
}
