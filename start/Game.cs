// The start: does Unity's part for the game (its scene, frames and taps). Each argument is a round: the tiles tapped before one is let pass.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Game
{
    /// <summary>
    /// Read anew each time, so after LoadScene rebuilds the scene it gives the new camera's
    /// Everythingcontrol.
    /// </summary>
    public static Everythingcontrol Control => Camera.main.GetComponent<Everythingcontrol>();

    public static TilesScript[] Tiles => Object.FindObjectsOfType<TilesScript>();

    /// <summary>
    /// With no arguments only the scene is loaded, as the tests do; each argument must parse as an
    /// int, so "3 1" plays a three-tap round, then a one-tap round.
    /// </summary>
    public static void Main(string[] args)
    {
        Engine.Scenes = new Action[] { BuildScene };
        SceneManager.LoadScene(0);
        foreach (var taps in args.Select(int.Parse))
        {
            Play(taps);
            Console.WriteLine("Score " + Control.DeathScoreText.text + ", best " + Control.BestScore.text);
            Control.StartOver();
        }
    }

    public static void Frame() => Engine.Frame(1 / 60f);

    /// <summary>
    /// Acts as a click: refused while the main UI passes no raycasts, the image takes none or the
    /// button is not interactable; otherwise disablebutton runs as the click would.
    /// </summary>
    public static bool Tap(TilesScript tile)
    {
        if (!Control.MainUI.GetComponent<CanvasGroup>().blocksRaycasts || !tile.GetComponent<Image>().raycastTarget || !tile.GetComponent<Button>().interactable)
        {
            return false;
        }
        tile.disablebutton();
        return true;
    }

    /// <summary>
    /// Taken at the tile's taskaskurmire child, in world units scaled by MainUI.
    /// </summary>
    public static float Height(TilesScript tile) => tile.taskaskurmire.transform.position.y;

    /// <summary>
    /// The start tap counts toward taps: with taps 3 the start tile and two more are tapped, then
    /// frames run with no taps until the after-death canvas shows.
    /// </summary>
    public static void Play(int taps)
    {
        Frame();
        // Single throws unless exactly one tile has NRforfirsttile above 0.
        Tap(Tiles.Single(t => t.NRforfirsttile > 0));
        while (!Control.AfterDeathCanvas.activeSelf)
        {
            Frame();
            if (taps > 1 && TapLowest())
            {
                taps--;
            }
        }
    }

    public static bool TapLowest()
    {
        var lowest = Tiles.Where(t => t.GetComponent<Button>().interactable).OrderBy(Height).First();
        // A tile is tapped only once it is more than 4 units below the camera: with the camera at
        // y 10, a tile at 5.5 is tapped and one at 6.5 waits.
        return Height(lowest) < Camera.main.transform.position.y - 4 && Tap(lowest);
    }

    private static void BuildScene()
    {
        var control = new GameObject("Main Camera", typeof(Camera), typeof(AudioSource), typeof(Everythingcontrol)).GetComponent<Everythingcontrol>();
        control.MainUI = new GameObject("MainUI", typeof(RectTransform), typeof(CanvasGroup));
        control.MainUI.transform.localScale = 2.45f / 127.1f;
        control.Tile = new GameObject("Tile", typeof(RectTransform), typeof(Button), typeof(Image), typeof(Animator), typeof(TilesScript));
        control.Tile.GetComponent<TilesScript>().taskaskurmire = Ui("taskaskurmire", control.Tile);
        // Out of the scene, the template gets no frames and is not among Tiles; Instantiate copies
        // it with its child and re-points taskaskurmire to the copied child.
        Engine.RemoveFromScene(control.Tile);
        control.TilesXpos = new[] { -240f, -80f, 80f, 240f };
        var startTile = Object.Instantiate(control.Tile);
        startTile.GetComponent<TilesScript>().NRforfirsttile = 1;
        startTile.GetComponent<RectTransform>().anchoredPosition = new Vector3(control.TilesXpos[0], -192.96f, 0);
        startTile.transform.SetParent(control.MainUI.transform, false);
        control.StartinisTextasAntButton = Ui("StartinisTextasAntButton", startTile);
        control.CanvasInGame = Ui("CanvasInGame", null);
        control.Scoretext = Label("Scoretext", control.CanvasInGame);
        control.AfterDeathCanvas = Ui("AfterDeathCanvas", null);
        control.DeathScoreText = Label("DeathScoreText", control.AfterDeathCanvas);
        control.BestScore = Label("BestScore", control.AfterDeathCanvas);
        control.MessageBoard = Ui("MessageBoard", null);
        control.IsejimoMyg = Ui("IsejimoMyg", control.MessageBoard);
        control.PGRmusicaplayeris = new GameObject("PGRmusicaplayeris", typeof(AudioSource));
        control.SoundWhenDeath = new AudioClip();
    }

    private static Text Label(string name, GameObject parent) => Ui(name, parent, typeof(Text)).GetComponent<Text>();

    /// <summary>
    /// RectTransform goes first so it takes the place of a plain Transform; a null parent leaves
    /// the object at the top level.
    /// </summary>
    private static GameObject Ui(string name, GameObject parent, params Type[] components)
    {
        var ui = new GameObject(name, components.Prepend(typeof(RectTransform)).ToArray());
        ui.transform.SetParent(parent?.transform, false);
        return ui;
    }
}
