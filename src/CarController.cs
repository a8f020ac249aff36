/*
 * Moves a traffic car up the road at a random speed based on the stored player speed. It reacts to
 * triggers by changing lane when it touches a car ahead. In mode 2 it runs over bikes off the
 * outer positions and leaves blood, and once it is far ahead of the player it removes the cars and
 * bikes it touches. Update refreshes pos and playerPos, and OnTriggerEnter2D compares them.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class CarController : MonoBehaviour {
	public float randSpeed;
	public float playerSpeed;
	public int mode;
	public GameObject player;
	public float playerPos;
	public float pos;
	public GameObject blood;
	public Sprite blood0;
	public Sprite blood1;
	public Sprite blood2;
	public List<GameObject> blood_arr = new List<GameObject>();
	
	private void moveCar() {
		// Shifts the car one 5.12-unit lane inward from an edge lane, so x = -7.68 goes to -2.56;
		// from an inner lane it picks a side at random.
		if (transform.position.x < -7) {
			transform.position = new Vector2(transform.position.x + 5.12f, transform.position.y);
		} else if (transform.position.x > 7) {
			transform.position = new Vector2(transform.position.x - 5.12f, transform.position.y);
		} else {
			int n = (int)(UnityEngine.Random.value * 2 + 1);
			switch(n){
				case 1:
					transform.position = new Vector2(transform.position.x + 5.12f, transform.position.y);
				break;
				case 2:
					transform.position = new Vector2(transform.position.x - 5.12f, transform.position.y);
					break;
				default:
					transform.position = new Vector2(transform.position.x + 5.12f, transform.position.y);
					break;
			}
		}
	}
	public GameObject getRandomBlood(){
		SpriteRenderer renderer = blood.GetComponent<SpriteRenderer>();
		int n = (int)(UnityEngine.Random.value*3 + 1);
		switch(n){
		case 1:
			renderer.sprite = blood0;
			break;
		case 2:
			renderer.sprite = blood1;
			break;
		case 3:
			renderer.sprite = blood2;
			break;
		}
		return blood;
	}
	public void killBike(Vector3 pos){
		blood_arr.Add((GameObject)Instantiate(getRandomBlood(), pos, new Quaternion(0, 0, 0, 0)));
		// Only the oldest blood mark is checked, and it is culled once it is 35 units below this
		// car.
		if (blood_arr.Count > 0 && blood_arr[0]) {
			if (transform.position.y - blood_arr[0].transform.position.y > 35) {
				Destroy(blood_arr[0]);
				blood_arr.RemoveAt(0);
			}
		}
	}
	void OnTriggerEnter2D(Collider2D other) {
		float other_pos = other.transform.position.y;
		if (other.gameObject.name == "Bike(Clone)" && mode == 2) {
			// Bikes at x = ±12.84 are skipped. Destroy takes effect at the end of the frame, so
			// the bike's position can still be read for the blood mark.
			if (other.transform.position.x != 12.84f && other.transform.position.x != -12.84f){
				if (pos - other_pos < 0 && pos - playerPos < 35) {
				Destroy (other.gameObject);
				killBike(other.transform.position);
			}
			}
		}
		// other_pos above pos means the other car is ahead, so this car changes lane.
		if (pos - other_pos < 0 && other.gameObject.name == "Others(Clone)") {
			moveCar ();
		} else if (pos - playerPos > 35) {
			if(other.gameObject.name == "Others(Clone)" || other.gameObject.name == "Bike(Clone)"){
				Destroy (other.gameObject);
			}
		}
	}

	void Start () {
		mode = PlayerPrefs.GetInt ("Mode");
		player = GameObject.Find ("Player");
		while (playerSpeed == 0) {
			playerSpeed = PlayerPrefs.GetFloat("PlayerSpeed");
		}
		// randSpeed falls between a third and five sixths of playerSpeed, so a playerSpeed of 6
		// gives 2 to 5.
		randSpeed = UnityEngine.Random.value * (playerSpeed/2) + playerSpeed/3;
	}
	
	void Update () {
		pos = this.gameObject.transform.position.y;
		playerPos = player.transform.position.y;
		// Movement is per frame: a randSpeed of 4 moves the car 2 units up each frame.
		float speed = 0.5f*randSpeed;
		transform.position = new Vector2(transform.position.x, transform.position.y + speed);
	}
}
