/*
 * Drives one run of a tile-tapping game. It spawns tiles ahead of the camera, moves its own
 * transform upward at a speed that rises once play starts, and switches to the death screen after
 * a tile reports a miss. TilesScript writes to the shared static fields GameHasStarted, isHeDead
 * and ScoreInt. StartOver reloads scene 0, where Start resets those statics and initializes ads
 * again.
 */
using System;
using UnityEngine;

using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Everythingcontrol : MonoBehaviour
{

    private float Yaxis;
    private int lastPos;
    private int pos;
    
    public float StartMusicAfter = 2f;

    public GameObject Tile;
    public float[] TilesXpos;
    public GameObject MainUI;
    public static bool GameHasStarted;
    public static bool isHeDead;
    public Text Scoretext;
    public static int ScoreInt;
    public GameObject StartinisTextasAntButton;
    public Text DeathScoreText;
    public Text BestScore;
    public GameObject AfterDeathCanvas;
    public GameObject CanvasInGame;
    private bool VienKarta;
    private bool AntrasKarta;
    public AudioClip SoundWhenDeath;
    public GameObject PGRmusicaplayeris;
    private float UpSpeed = 7.2f;
    private float TilespozY = -192.96f;
    private bool CanShowLentele;
    public GameObject MessageBoard;
    public GameObject IsejimoMyg;
    private bool ShowIsejimoMyg = true;
    public static float JustaCounter = 1;

    /// <summary>
    /// Called every 3 seconds through InvokeRepeating. Each call adds 0.2 until the speed exceeds
    /// 15, so 7.2 reaches about 15.2 after 40 calls. After that the speed alternates between 15 and
    /// about 15.2, because 15 itself is not above the limit.
    /// </summary>
    private void Speeup()
    {
        if (UpSpeed > 15)
        {
            UpSpeed = 15f;
        }
        else
        {
            UpSpeed += 0.2f;
        }
    }

    public void StartOver()
    {
        SceneManager.LoadScene(0);

        JustaCounter += 1;

        // JustaCounter is static, so it survives the reload. Starting at 1, the first restart
        // reaches 2 and shows an ad if one is ready, then resets the counter to 0. If no ad is
        // ready, the counter keeps rising and the next restart tries again.
        if (JustaCounter >= 2 && AdsManager.Instance.IsVideoAdReady())
        {
            AdsManager.Instance.ShowVideoAd();
            JustaCounter = 0;
        }

    }

    public void MessageButtonAction()
    {

    }

    // Start is called before the first frame update
    void Start()
    {
        if (CanShowLentele == true)
        {
            MessageBoard.SetActive(true);
            if(ShowIsejimoMyg == false)
            {
                IsejimoMyg.SetActive(false);
            }
        }
        else
        {
            MessageBoard.SetActive(false);  
        }

        AdsManager.Instance.Initialize(AdsProvider.UnityAds);
        
        GameHasStarted = false;
        AfterDeathCanvas.SetActive(false);
        ScoreInt = 0;
        isHeDead = false;
        // Places five tiles up front, each 127.1 units above the previous one, with the first at
        // -65.86.
        for (int c = 1; c < 6; c++)
        {
            CreateTheTiles();
        }


    }

    public void MessageCanvasExit()
    {
        MessageBoard.SetActive(false);  
    }


    private void CreateTheTiles()
    {

        // Rerolls until the column differs from the previous tile's, so two consecutive tiles
        // never share one of the four columns.
        lastPos = pos;

        while (pos == lastPos)
        {
            pos = UnityEngine.Random.Range(0, 4);
        }

        TilespozY += 127.1f;

        GameObject newTile = Instantiate(Tile);
        newTile.GetComponent<RectTransform>().anchoredPosition = new Vector3(TilesXpos[pos], TilespozY, transform.position.z);
        newTile.transform.SetParent(MainUI.transform, false);

    }

    private void Activatecanvas()
    {
        AfterDeathCanvas.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {

        Scoretext.text = "" + ScoreInt;


        // This block runs every frame while dead. VienKarta limits the music stop and the death
        // sound to one time, while Invoke schedules Activatecanvas again on every frame.
        if (isHeDead == true)
        {
            MainUI.GetComponent<CanvasGroup>().blocksRaycasts = false;
            
            Invoke("Activatecanvas", 1f);
            CanvasInGame.SetActive(false);

            if (VienKarta == false)
            {
                VienKarta = true;
                PGRmusicaplayeris.GetComponent<AudioSource>().Stop();
                GetComponent<AudioSource>().PlayOneShot(SoundWhenDeath);
            }

            DeathScoreText.text = "" + ScoreInt;

            if (ScoreInt > PlayerPrefs.GetInt("best"))
            {
                PlayerPrefs.SetInt("best", ScoreInt);
            }

            BestScore.text = "" + PlayerPrefs.GetInt("best");
        }

        // Each 2.45 units of camera rise spawns one more tile ahead.
        if (Camera.main.transform.position.y > Yaxis)
        {
            Yaxis += 2.45f;
            CreateTheTiles();
        }

        // AntrasKarta starts the speed-up timer and the music only once, on the first frame after
        // the game starts.
        if (GameHasStarted == true && AntrasKarta == false)
        {
            AntrasKarta = true;
            InvokeRepeating("Speeup", 0f, 3f);
            PGRmusicaplayeris.GetComponent<AudioSource>().time = StartMusicAfter;
            PGRmusicaplayeris.GetComponent<AudioSource>().Play();
        }

        if (GameHasStarted == true && isHeDead == false)
        {
            transform.Translate(Vector3.up * UpSpeed * Time.deltaTime);
            StartinisTextasAntButton.SetActive(false);

        }
    }


}
