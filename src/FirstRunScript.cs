/*
 * Shows first-run instructions in Italian when the system language is Italian and in English
 * otherwise; play loads the scene at build index 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class FirstRunScript : MonoBehaviour {
	public Text text;
	
	public void play(){
		Application.LoadLevel(3);
	}

	void Start () {
		// Compares the SystemLanguage enum name case-sensitively, so only the exact value Italian
		// matches.
		if (string.Compare (Application.systemLanguage.ToString (), "Italian", false) == 0) {
			text.text = "Ciao, per giocare basta premere sulla parte destra o sinistra dello schermo per muovere la tua macchina. Nella modalita Killer non puoi prendere sotto i ciclisti sul marciapiede. Se vuoi aiutarmi clicca qualche volta sulla pubblicita'. Attento che le macchine quando ne trovano una più lenta la superano invece se trovano un ciclista piu lento lo uccidono! Buon gioco!";
		} else {
			text.text = "Hello, you can play pushing on the left or the right part of the screen for moving your car. In the Killer mode you can't hit cyclists on the sidewalk. If you want to help me click sometime on the ad. Attention: when a car reaches a slower one it will surpass it, when it reaches a cyclist the car will hit it! Good game!";
		}
	}

	void Update () {

	}
}
