/*
 * Drives the main menu. On start it seeds the stored records and mode with 1 when they are unset,
 * shows the logo and record for the current mode, and reports both records to the social
 * leaderboards. UI buttons call the public methods to switch between mode 1 and mode 2 in
 * PlayerPrefs, start play, open the car scene, quit, or open the social UIs. Escape also quits.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuScript : MonoBehaviour
{

    public Text record;
    public Image logo;
    public Sprite traffix_logo;
    public Sprite traffix_killer;
    public int nmode;
    public int nrecord;
    // Use this for initialization
    void Start()
    {
        // On first run the stored mode is 0; the write below sets it, and nmode, to 1.
        nmode = PlayerPrefs.GetInt("Mode");
        // GetInt returns 0 for a missing key, so 0 is read as unset. Seeding 1 means a fresh
        // install shows and reports 1 rather than 0.
        if (PlayerPrefs.GetInt("Record") == 0)
        {
            PlayerPrefs.SetInt("Record", 1);
        }
        if (PlayerPrefs.GetInt("RecordKiller") == 0)
        {
            PlayerPrefs.SetInt("RecordKiller", 1);
        }
        if (nmode == 0)
        {
            PlayerPrefs.SetInt("Mode", 1);
            nmode = 1;
        }

        // Mode 1 shows the distance record in m with the standard logo. Mode 2 shows the kill
        // record in b with the other logo. Any other value leaves the UI as it is set in the
        // scene.
        switch (nmode)
        {
            case 1:
                logo.sprite = traffix_logo;
                record.text = "Record: " + PlayerPrefs.GetInt("Record") + " m";
                break;
            case 2:
                logo.sprite = traffix_killer;
                record.text = "Record: " + PlayerPrefs.GetInt("RecordKiller") + " b";
                break;
        }
        // Both records are reported on every menu start, whatever the mode, and the callbacks
        // ignore the result.
        Social.ReportScore(PlayerPrefs.GetInt("Record"), "ROAD_TRIP_LEADERBOARD_ID", (bool success) =>
        {
        });
        Social.ReportScore(PlayerPrefs.GetInt("RecordKiller"), "KILLER_LEADERBOARD_ID", (bool success) =>
        {
        });
    }
    /// <summary>
    /// Switches the stored Mode between 1 and 2 and updates the logo and record text to match. Any
    /// other stored value is reset to 1 and the logo is changed, but the record text is left as it
    /// is.
    /// </summary>
    public void mode()
    {
        if (PlayerPrefs.GetInt("Mode") == 1)
        {
            logo.sprite = traffix_killer;
            PlayerPrefs.SetInt("Mode", 2);
            record.text = "Record: " + PlayerPrefs.GetInt("RecordKiller") + " b";

        }
        else if (PlayerPrefs.GetInt("Mode") == 2)
        {
            logo.sprite = traffix_logo;
            PlayerPrefs.SetInt("Mode", 1);
            record.text = "Record: " + PlayerPrefs.GetInt("Record") + " m";
        }
        else
        {
            logo.sprite = traffix_logo;
            PlayerPrefs.SetInt("Mode", 1);
        }
    }
    public void play()
    {
        // FirstRun is 0 only before the first play, so scene 2 loads once and every later play
        // goes straight to scene 3.
        if (PlayerPrefs.GetInt("FirstRun") == 0)
        {
            PlayerPrefs.SetInt("FirstRun", 1);
            Application.LoadLevel(2);
        }
        else
        {
            Application.LoadLevel(3);
        }
    }
    public void exit()
    {
        Application.Quit();
    }
    public void leaderBoard()
    {
        Social.ShowLeaderboardUI();
    }
    public void achievementBoard()
    {
        Social.ShowAchievementsUI();
    }
    public void change()
    {
        Application.LoadLevel(4);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
