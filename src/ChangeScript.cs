/*
 * Drives the car and terrain picker. Buttons cycle the model, colour and terrain indices, and each
 * change redraws the preview and saves CarModel, CarColor and Terrain to PlayerPrefs. Start first
 * fills the per-model sprite lists from the inspector slots, then reads the saved choices and
 * shows them, so setParameter must run before any change call. Model 4 stays locked until
 * Macchina4Unlocked is set after three finished rewarded videos, which unlock4 and its callback
 * count in ads4.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections.Generic;
using UnityEngine.UI;

public class ChangeScript : MonoBehaviour {
	public int car;
	public int col;
	public int ter;
	public Image carImage;
	public Image terrainImage;
	public Sprite macchina0col0;
	public Sprite macchina0col1;
	public Sprite macchina0col2;
	public Sprite macchina0col3;
	/// <summary>
	/// Each model list holds its four colours in index order 0 to 3, matched by col.
	/// </summary>
	public List<Sprite> macchina0_list = new List<Sprite>();
	public Sprite macchina1col0;
	public Sprite macchina1col1;
	public Sprite macchina1col2;
	public Sprite macchina1col3;
	public List<Sprite> macchina1_list = new List<Sprite>();
	public Sprite macchina2col0;
	public Sprite macchina2col1;
	public Sprite macchina2col2;
	public Sprite macchina2col3;
	public List<Sprite> macchina2_list = new List<Sprite>();
	public Sprite macchina3col0;
	public Sprite macchina3col1;
	public Sprite macchina3col2;
	public Sprite macchina3col3;
	public List<Sprite> macchina3_list = new List<Sprite>();
	public Sprite macchina4col0;
	public Sprite macchina4col1;
	public Sprite macchina4col2;
	public Sprite macchina4col3;
	public List<Sprite> macchina4_list = new List<Sprite>();
	public Sprite terrain0;
	public Sprite terrain1;
	public Sprite terrain2;
	public List<Sprite> terrain_list = new List<Sprite>();
	public Text clrText;
	public GameObject clrBtn;
	public Text terrainText;
	public GameObject terrainBtn;
	public GameObject adsText;
	public GameObject adsBtn;
	public Text featureText;
	public int ads4;
		
	
	private void setParameter(){
		//macchina 0
		macchina0_list.Add(macchina0col0);
		macchina0_list.Add(macchina0col1);
		macchina0_list.Add(macchina0col2);
		macchina0_list.Add(macchina0col3);
		//macchina 1
		macchina1_list.Add(macchina1col0);
		macchina1_list.Add(macchina1col1);
		macchina1_list.Add(macchina1col2);
		macchina1_list.Add(macchina1col3);
		//macchina 2
		macchina2_list.Add(macchina2col0);
		macchina2_list.Add(macchina2col1);
		macchina2_list.Add(macchina2col2);
		macchina2_list.Add(macchina2col3);
		//macchina 3
		macchina3_list.Add(macchina3col0);
		macchina3_list.Add(macchina3col1);
		macchina3_list.Add(macchina3col2);
		macchina3_list.Add(macchina3col3);
		//macchina 4
		macchina4_list.Add(macchina4col0);
		macchina4_list.Add(macchina4col1);
		macchina4_list.Add(macchina4col2);
		macchina4_list.Add(macchina4col3);
		//terrain
		terrain_list.Add(terrain0);
		terrain_list.Add(terrain1);
		terrain_list.Add(terrain2);
	}
	private void change(int md, int cl, int tr){
		// Every call first restores the unlocked layout; only the locked model 4 case hides it
		// again.
		carImage.color = new Color(1,1,1);
		clrText.text = "change color:";
		terrainText.text = "change terrain:";
		clrBtn.SetActive (true);
		terrainBtn.SetActive (true);
		adsText.SetActive (false);
		adsBtn.SetActive (false);
		featureText.text = "";
		switch (md) {
		case 0:
			// cl must be 0 to 3 and tr 0 to 2, the ranges that color and terrain cycle through;
			// values saved earlier are used exactly as read in Start.
			carImage.sprite = macchina0_list [cl];
			break;
		case 1:
			carImage.sprite = macchina1_list [cl];
			break;
		case 2:
			carImage.sprite = macchina2_list [cl];
			break;
		case 3:
			carImage.sprite = macchina3_list [cl];
			break;
		case 4:
			carImage.sprite = macchina4_list [cl];
			featureText.text = "+1 life";
			if (PlayerPrefs.GetInt("Macchina4Unlocked") == 0) {
				carImage.color = new Color(0.07f,0.07f,0.07f);
				clrText.text = "";
				terrainText.text = "";
				clrBtn.SetActive (false);
				terrainBtn.SetActive (false);
				adsText.SetActive (true);
				adsBtn.SetActive (true);
				adsText.GetComponent<Text>().text = "Watch a video to unlock (" + ads4 + "/3):";
				// While model 4 is locked, model 3 is saved instead, so this call never saves the
				// locked model; car itself stays 4.
				md = 3;
			}
			break;
		}
		PlayerPrefs.SetInt ("CarModel", md);
		PlayerPrefs.SetInt ("CarColor", cl);
		terrainImage.sprite = terrain_list [tr];
		PlayerPrefs.SetInt ("Terrain", tr);
	}
	public void unlock4(){
		var options = new ShowOptions{ resultCallback = callbackoptions };
		// If the zone is not ready, no video is shown and the count does not change.
		if(Advertisement.isReady("rewardedVideoZone")){
			Advertisement.Show("rewardedVideoZone", options);
		}
	}
	private void callbackoptions(ShowResult result){
		// Only a fully watched video counts; a skipped or failed one leaves ads4 as it is but
		// still refreshes the prompt.
		if (result == ShowResult.Finished) {
			// ads4 is held only in this component, not in PlayerPrefs.
			ads4++;
		}
		// The unlock runs once, on the third finished view, and is kept in Macchina4Unlocked; the
		// shown model 4 is then saved in place of 3.
		if (ads4 == 3) {
			PlayerPrefs.SetInt("Macchina4Unlocked", 1);
			PlayerPrefs.SetInt("CarModel", car);
			carImage.color = new Color(1,1,1);
			clrText.text = "change color:";
			terrainText.text = "change terrain:";
			clrBtn.SetActive (true);
			terrainBtn.SetActive (true);
			adsText.SetActive (false);
			adsBtn.SetActive (false);
		}
		adsText.GetComponent<Text>().text = "Watch a video to unlock (" + ads4 + "/3):";
	}
	public void color(){
		// Cycles through colours 0, 1, 2, 3, then wraps to 0.
		if (col == 3) {
			col = 0;
		} else {
			col++;
		}
		change (car, col, ter);
	}
	public void model(){
		// Cycles through models 0 to 4, including the locked one, then wraps to 0.
		if (car == 4) {
			car = 0;
		} else {
			car++;
		}
		change (car, col, ter);
	}
	public void terrain(){
		// Cycles through terrains 0 to 2, then wraps to 0.
		if (ter == 2) {
			ter = 0;
		} else {
			ter++;
		}
		change (car, col, ter);
	}
	
	public void menu(){
		// Loads the scene at build index 1; Escape in Update does the same.
		Application.LoadLevel(1);
	}
	
	void Start () {
		setParameter ();
		car = PlayerPrefs.GetInt ("CarModel");
		col = PlayerPrefs.GetInt ("CarColor");
		ter = PlayerPrefs.GetInt ("Terrain");
		change (car, col, ter);
	}
	
	void Update () {
		if (Input.GetKey(KeyCode.Escape)){
			Application.LoadLevel(1);
		}
	}
}
