/*
 * Updates the score HUD every frame. In mode 1 it shows twice the player's row count in metres and
 * stores it as Score; a y of 51.2 gives 10 rows, shown as 20 m. In mode 2 it shows the ScoreKiller
 * value that PlayerController writes.
 */
using UnityEngine;
using UnityEngine.UI;

public class Points : MonoBehaviour
{

    public Text metertext;
    public GameObject player;
    public int poscounter;
    public int meters;
    public int bikes;
    public int mode;

    // Use this for initialization
    void Start()
    {
        mode = PlayerPrefs.GetInt("Mode");
    }

    // Update is called once per frame
    void Update()
    {
        if (mode == 1)
        {
            poscounter = (int)(player.transform.position.y / 5.12f);
            meters = 2 * poscounter;
            PlayerPrefs.SetInt("Score", meters);
            metertext.text = "Score: " + meters + " m";
        }
        if (mode == 2)
        {
            metertext.text = "Kills: " + PlayerPrefs.GetInt("ScoreKiller") + " b";
        }
    }
}
