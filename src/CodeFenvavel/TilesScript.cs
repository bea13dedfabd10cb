/*
 * Handles a single tile. A tap scores one point, and if NRforfirsttile is above 0 it also starts
 * the game through the Everythingcontrol statics. Each frame, an unpressed tile whose marker falls
 * 5 units below the camera sets the death flag. The tile is destroyed once its marker is 10 units
 * below the camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class TilesScript : MonoBehaviour
{
    private bool ArBuvoJauSpaustas;
    public GameObject taskaskurmire;
    private bool vienas;
    private bool du;
    public int NRforfirsttile;

    // Start is called before the first frame update
    void Start()
    {

    }

    public void disablebutton()

    {

        // du limits the score to one point per tile, even if the handler fires again.
        if (du == false)
        {
            if (NRforfirsttile > 0)
            {
                Everythingcontrol.GameHasStarted = true;
            }

            Everythingcontrol.ScoreInt += 1;
            du = true;
        }

        GetComponent<Button>().interactable = false;
        ArBuvoJauSpaustas = true;

    }

    // Update is called once per frame
    void Update()
    {


        if (Everythingcontrol.GameHasStarted == true)
        {
            GetComponent<Image>().raycastTarget = true;
        }
        else if (NRforfirsttile == 0)
        {
            GetComponent<Image>().raycastTarget = false;
        }

        if (ArBuvoJauSpaustas == false)
        {
            if (taskaskurmire.transform.position.y < Camera.main.transform.position.y - 5 && vienas == false) //jeigu matosi tile kuris nebuvo spaustas
            {
                Everythingcontrol.isHeDead = true;
                GetComponent<Animator>().SetTrigger("Pressed");
                vienas = true;
            }
        }

        if (taskaskurmire.transform.position.y < Camera.main.transform.position.y - 10) //Jeigu nesimato
        {
            Destroy(gameObject);
        }

    }
}
