/*
 * Drives Game over the stub engine and checks a round from end to end: the layout after loading,
 * taps before and after the start, the climb's speed, music and new tiles, death after a missed
 * tile, and StartOver with its ads. Each test reloads the scene through Game.Main, but
 * Everythingcontrol's static fields, PlayerPrefs and the console are shared, so the tests run one
 * at a time.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    private static Everythingcontrol Control => Game.Control;

    private static TilesScript StartTile => Game.Tiles.Single(t => t.NRforfirsttile > 0);

    private static void Load()
    {
        // Two frames after loading let the scripts Start and run Update before any check.
        Game.Main(new string[0]);
        Frames(2);
    }

    private static void Begin()
    {
        Load();
        Assert.True(Game.Tap(StartTile));
    }

    private static void Frames(int count)
    {
        for (var i = 0; i < count; i++)
        {
            Game.Frame();
        }
    }

    /// <summary>
    /// Taps the lowest tile each frame so the round goes on, and returns the camera's mean rise per
    /// frame: 7.4 units a second at 60 frames is about 0.1233.
    /// </summary>
    private static float Climb(int frames = 1)
    {
        var y = Camera.main.transform.position.y;
        for (var i = 0; i < frames; i++)
        {
            Game.Frame();
            Game.TapLowest();
        }
        return (Camera.main.transform.position.y - y) / frames;
    }

    [Fact]
    public void ARoundBeginsWithFiveTilesClimbingInChangingColumns()
    {
        for (var round = 0; round < 10; round++)
        {
            Load();
            Assert.Equal(0, Everythingcontrol.ScoreInt);
            Assert.False(Everythingcontrol.GameHasStarted || Everythingcontrol.isHeDead);
            Assert.False(Control.MessageBoard.activeSelf || Control.AfterDeathCanvas.activeSelf);
            Assert.True(AdsManager.Instance.IsVideoAdReady());
            // Tiles keep scene order, so index 0 is the start tile and five more follow; tile i
            // sits 127.1 above it, so tile 2 is at 61.24, and no two neighbours share a column.
            var tiles = Game.Tiles.Select(t => t.GetComponent<RectTransform>().anchoredPosition).ToList();
            Assert.Equal(6, tiles.Count);
            for (var i = 1; i < 6; i++)
            {
                Assert.Equal(-192.96f + 127.1f * i, tiles[i].y, 3);
                Assert.Contains(tiles[i].x, Control.TilesXpos);
                Assert.NotEqual(tiles[i - 1].x, tiles[i].x);
            }
        }
    }

    [Fact]
    public void BeforeTheStartOnlyTheStartTileTakesATap()
    {
        Load();
        var plain = Game.Tiles.First(t => t.NRforfirsttile == 0);
        // The plain tile is refused before the start and stays interactable, so nothing scores
        // until the start tile is tapped.
        Assert.False(Game.Tap(plain));
        Assert.True(plain.GetComponent<Button>().interactable);
        Assert.Equal(0, Everythingcontrol.ScoreInt);
        Assert.True(Game.Tap(StartTile));
        Assert.True(Everythingcontrol.GameHasStarted);
        Assert.Equal(1, Everythingcontrol.ScoreInt);
    }

    [Fact]
    public void TheClimbPlaysMusicSpeedsUpToNear15AndMakesTilesAhead()
    {
        Begin();
        var music = Control.PGRmusicaplayeris.GetComponent<AudioSource>();
        Game.Frame();
        // The climb is 7.4 a second right after the start, 7.6 after three seconds, and after two
        // more minutes between 14.99 and 15.21.
        Assert.Equal(7.4f / 60, Climb(), 4);
        Assert.False(Control.StartinisTextasAntButton.activeSelf);
        Assert.True(music.isPlaying);
        Assert.Equal(2f, music.time);
        Climb(60 * 3);
        Assert.Equal(7.6f / 60, Climb(), 4);
        Climb(60 * 120);
        Assert.InRange(Climb() * 60, 14.99f, 15.21f);
        Game.Frame();
        Assert.False(Everythingcontrol.isHeDead);
        Assert.Equal("" + Everythingcontrol.ScoreInt, Control.Scoretext.text);
        Assert.True(Game.Tiles.Max(Game.Height) > Camera.main.transform.position.y + 5);
        Assert.DoesNotContain(Game.Tiles, t => t.NRforfirsttile > 0);
    }

    [Fact]
    public void ATileScoresOnceAndThenTakesNoTap()
    {
        Begin();
        Game.Frame();
        var tile = Game.Tiles.First(t => t.NRforfirsttile == 0);
        Assert.True(Game.Tap(tile));
        Assert.False(tile.GetComponent<Button>().interactable);
        Assert.False(Game.Tap(tile));
        // A second disablebutton call, made directly, adds no point: the score stays at 2, one for
        // the start tile and one for this tile.
        tile.disablebutton();
        Assert.Equal(2, Everythingcontrol.ScoreInt);
    }

    [Fact]
    public void AMissedTileEndsTheRound()
    {
        Begin();
        // Without taps a tile gets past within 40 frames; the lowest tile still interactable is
        // the missed one and carries the "Pressed" trigger.
        Frames(40);
        Assert.True(Everythingcontrol.isHeDead);
        var missed = Game.Tiles.Where(t => t.GetComponent<Button>().interactable).OrderBy(Game.Height).First();
        Assert.Equal("Pressed", missed.GetComponent<Animator>().trigger);
        // 80 frames after the start the after-death canvas is still hidden; 20 more show it.
        Frames(40);
        Assert.False(Control.AfterDeathCanvas.activeSelf || Control.CanvasInGame.activeSelf);
        Assert.False(Game.Tap(missed));
        Assert.False(Control.PGRmusicaplayeris.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(1, Control.GetComponent<AudioSource>().oneShots);
        Assert.Equal("1", Control.DeathScoreText.text);
        Frames(20);
        Assert.True(Control.AfterDeathCanvas.activeSelf);
    }

    [Fact]
    public void StartOverBeginsAFreshRoundKeepingTheBestAndEverySecondOneShowsAnAd()
    {
        // JustaCounter is set to 1 first, and from there the three StartOver calls give two ad
        // lines.
        Everythingcontrol.JustaCounter = 1;
        // best is two above the stored best, so the first round beats it and both scores read
        // best, while the one-tap rounds score 1 and leave it.
        var best = PlayerPrefs.GetInt("best") + 2;
        var output = AdsTests.Output(() => Game.Main(new[] { "" + best, "1", "1" }));
        Assert.Equal(2, output.Split("showing the video ad").Length - 1);
        Assert.Contains($"Score {best}, best {best}", output);
        Assert.Contains($"Score 1, best {best}", output);
        // One frame after the last StartOver the round is fresh again.
        Game.Frame();
        Assert.Equal(0, Everythingcontrol.ScoreInt);
        Assert.False(Everythingcontrol.isHeDead || Control.AfterDeathCanvas.activeSelf);
    }

    [Fact]
    public void TheMessageBoardStaysHiddenAndExitHidesIt()
    {
        Load();
        Control.MessageBoard.SetActive(true);
        Control.MessageCanvasExit();
        Assert.False(Control.MessageBoard.activeSelf);
    }
}
