/*
 * Sets up Google Play Games as the Social platform, signs the user in and initializes ads. It then
 * plays the intro animation and loads the scene at build index 1 after three seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

public class IntroAnim : MonoBehaviour {
	public Animator animator;
	
	void Start () {
		GooglePlayGames.PlayGamesPlatform.Activate();
		Social.localUser.Authenticate((bool success) => {
		});
		Advertisement.Initialize ("UNITY_ADS_GAME_ID", false);
		animator = GetComponent<Animator>();
		StartCoroutine (wait ());
	}
	
	IEnumerator wait(){
		animator.SetBool("animate", true);
		yield return new WaitForSeconds (3);
		Application.LoadLevel(1);
	}
	
	void Update () {
	}
}
