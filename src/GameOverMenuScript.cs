/*
 * Shows the finished run's result and acts on it once, in Start. It reads the score and record
 * stored for the current Mode, saves a new record and reports it to the matching leaderboard, and
 * fills the score and record labels. It then reports each achievement threshold reached and shows
 * an ad if one is ready. After that, the buttons and Escape leave through scene loads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GameOverMenuScript : MonoBehaviour {
	public int mode;
	public Text score;
	public Text record;
	public GameObject camera;
	public GameObject ads;
	public int precord;
	public int pscore;

	public void menu(){
		Application.LoadLevel(1);
	}
	
	public void retry(){
		Application.LoadLevel(3);
	}
	
	public void exit(){
		Application.Quit ();
	}
	
	void Start () {
		mode = PlayerPrefs.GetInt ("Mode");
		// Mode 1 uses Score and Record, and mode 2 uses ScoreKiller and RecordKiller; any other
		// mode leaves both at 0 and the labels unset.
		if (mode == 1) {
			precord = PlayerPrefs.GetInt ("Record");
		}else if(mode == 2){
			precord = PlayerPrefs.GetInt ("RecordKiller");
		}
		if (mode == 1) {
			pscore = PlayerPrefs.GetInt ("Score");
		}else if(mode == 2){
			pscore = PlayerPrefs.GetInt ("ScoreKiller");
		}
		// A tie is not a new record, and the Social callbacks ignore their result.
		if (pscore > precord){
			precord = pscore;
			if (mode == 1) {
				PlayerPrefs.SetInt ("Record", precord);
				Social.ReportScore(precord,
					"LEADERBOARD_NORMAL_ID",
					(bool success) => {
					});
			}else if (mode == 2){
				PlayerPrefs.SetInt ("RecordKiller", precord);
				Social.ReportScore(precord,
					"LEADERBOARD_KILLER_ID",
					(bool success) => {
					});
			}
		}
		if (mode == 1) {
			score.text = "Score: "+pscore +" m";
		}
		if (mode == 2) {
			score.text = "Kills: "+pscore +" b";
		}

		if (mode == 1) {
			record.text = "Record: "+precord +" m";
		}
		if (mode == 2) {
			record.text = "Record: "+precord +" b";
		}

		if (mode == 1) {
			// Thresholds are checked independently, so every one reached is reported at 100
			// percent; a score of 1600 reports both the 1000 and the 1500 achievements.
			if (pscore >= 1000) {
				Social.ReportProgress("ACHIEVEMENT_NORMAL_1000_ID", 100.0, (bool success) => {
				});
			}
			if (pscore >= 1500) {
				Social.ReportProgress("ACHIEVEMENT_NORMAL_1500_ID", 100.0, (bool success) => {
				});
			}
			if (pscore >= 2000) {
				Social.ReportProgress("ACHIEVEMENT_NORMAL_2000_ID", 100.0, (bool success) => {
				});
			}
			if (pscore >= 3000) {
				Social.ReportProgress("ACHIEVEMENT_NORMAL_3000_ID", 100.0, (bool success) => {
				});
			}
			if (pscore >= 5000) {
				Social.ReportProgress("ACHIEVEMENT_NORMAL_5000_ID", 100.0, (bool success) => {
				});
			}
		}
		if (mode == 2) {
			if (pscore >= 20) {
				Social.ReportProgress("ACHIEVEMENT_KILLER_20_ID", 100.0, (bool success) => {
				});
			}
			if (pscore >= 30) {
				Social.ReportProgress("ACHIEVEMENT_KILLER_30_ID", 100.0, (bool success) => {
				});
			}
			if (pscore >= 50) {
				Social.ReportProgress("ACHIEVEMENT_KILLER_50_ID", 100.0, (bool success) => {
				});
			}
			if (pscore >= 100) {
				Social.ReportProgress("ACHIEVEMENT_KILLER_100_ID", 100.0, (bool success) => {
				});
			}
			if (pscore >= 200) {
				Social.ReportProgress("ACHIEVEMENT_KILLER_200_ID", 100.0, (bool success) => {
				});
			}
		}
		// The ad is shown without a result callback, so its outcome is not used.
		if (Advertisement.isReady ("defaultZone")) {
			ShowOptions options = new ShowOptions();
			Advertisement.Show("defaultZone", options);
		}
	}
	
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)){
			Application.LoadLevel(1);
		}
	}
}
