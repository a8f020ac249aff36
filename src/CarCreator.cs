/*
 * Spawns traffic cars ahead of the player in four road lanes and culls them once they fall behind.
 * Update calls createCar in every fifth band of 5.12-unit height steps. createCar rolls a
 * one-in-ten chance, lets getRandomCar set a random sprite on the shared car object, and
 * instantiates a copy into car_arr, oldest first. Start records car's collider offset and size so
 * that createCar can restore them after getRandomCar changes them. deleteArr destroys and clears
 * every tracked car.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarCreator : MonoBehaviour {
	public GameObject player;
	public int mode;
	public Sprite macchina0;
	public Sprite macchina1;
	public Sprite macchina2;
	public Sprite macchina3;
	public Sprite macchina4;
	public Sprite macchina5;
	public Sprite macchina6;
	public Sprite macchina7;
	public Sprite macchina8;
	public Sprite macchina9;
	public Sprite macchina10;
	public Sprite macchina11;
	public Sprite macchina12;
	public Sprite macchina13;
	public Sprite macchina14;
	public Sprite macchina15;
	public int distance = 35;
	public GameObject car;
	public List<GameObject> car_arr = new List<GameObject>();
	/// <summary>
	/// The collider offset and size of car, as found in Start.
	/// </summary>
	private Vector2 carOffset;
	private Vector2 carSize;
	

	
	/// <summary>
	/// Mode 1 draws from all 16 sprites and mode 2 from the first 12; any other mode keeps
	/// macchina0. A Random.value of exactly 1 gives n = 17 or 13, which falls to the default.
	/// </summary>
	public GameObject getRandomCar(){
		Sprite macchina = macchina0;
		if (mode == 1) {
			int n = (int)(Random.value * 16 + 1);
			switch (n) {
			case 1:
				macchina = macchina0;
				break;
			case 2:
				macchina = macchina1;
				break;
			case 3:
				macchina = macchina2;
				break;
			case 4:
				macchina = macchina3;
				break;
			case 5:
				macchina = macchina4;
				break;
			case 6:
				macchina = macchina5;
				break;
			case 7:
				macchina = macchina6;
				break;
			case 8:
				macchina = macchina7;
				break;
			case 9:
				macchina = macchina8;
				break;
			case 10:
				macchina = macchina9;
				break;
			case 11:
				macchina = macchina10;
				break;
			case 12:
				macchina = macchina11;
				break;
			case 13:
				macchina = macchina12;
				break;
			case 14:
				macchina = macchina13;
				break;
			case 15:
				macchina = macchina14;
				break;
			case 16:
				macchina = macchina15;
				break;
			default:
				macchina = macchina0;
				break;
			}
			// The last four sprites get their own collider offset and size on the same shared
			// object, which createCar sets back once it is copied.
			if (n >= 13 && n <= 16) {
				BoxCollider2D coll = car.GetComponent<BoxCollider2D>();
				coll.offset = new Vector2(0.009070158f, 0.01881886f);
				coll.size = new Vector2(1.641071f, 2.388003f);
			}
		}
		if (mode == 2) {
			int n = (int)(Random.value * 12 + 1);
			switch (n) {
			case 1:
				macchina = macchina0;
				break;
			case 2:
				macchina = macchina1;
				break;
			case 3:
				macchina = macchina2;
				break;
			case 4:
				macchina = macchina3;
				break;
			case 5:
				macchina = macchina4;
				break;
			case 6:
				macchina = macchina5;
				break;
			case 7:
				macchina = macchina6;
				break;
			case 8:
				macchina = macchina7;
				break;
			case 9:
				macchina = macchina8;
				break;
			case 10:
				macchina = macchina9;
				break;
			case 11:
				macchina = macchina10;
				break;
			case 12:
				macchina = macchina11;
				break;
			default:
				macchina = macchina0;
				break;
			}
		}
		SpriteRenderer renderer = car.GetComponent<SpriteRenderer>();
		renderer.sprite = macchina;
		return car;
	}

	
	public void createCar(){
		float rand = Random.value * 66 + 66;
		// rand lifts the spawn 66 to 132 units above the player; x = 0 is replaced whenever a car
		// is actually placed.
		Vector3 Pos = new Vector3(0, player.transform.position.y + rand, 0);
		int n = (int)(Random.value * 10 + 1);
		if (n==1){
			// Lanes sit 5.12 apart at ±2.56 and ±7.68; a draw of exactly 1 gives n = 5 and takes
			// the default lane.
			n = (int)(Random.value * 4 + 1);
			switch(n){
			case 1:
				Pos = new Vector3(-7.68f, player.transform.position.y + rand, 0);
				break;
			case 2:
				Pos = new Vector3(-2.56f, player.transform.position.y + rand, 0);
				break;
			case 3:
				Pos = new Vector3(2.56f, player.transform.position.y + rand, 0);
				break;
			case 4:
				Pos = new Vector3(7.68f, player.transform.position.y + rand, 0);
				break;
			default:
				Pos = new Vector3(-7.68f, player.transform.position.y + rand, 0);
				break;
			}
			car_arr.Add((GameObject)Instantiate(getRandomCar(), Pos, new Quaternion(0, 0, 0, 0)));
			// This runs right after the copy, so each later draw starts from the stored collider
			// even after a sprite from the last four.
			car.GetComponent<BoxCollider2D>().offset = carOffset;
			car.GetComponent<BoxCollider2D>().size = carSize;
		}
		// Drops cars already destroyed elsewhere, then culls only the oldest car, only while two or
		// more are tracked and it is over distance units behind.
		while (car_arr.Count > 1 && !car_arr[0]) {
			car_arr.RemoveAt(0);
		}
		if (car_arr.Count > 1 && car_arr[0]) {
			if (player.transform.position.y - car_arr[0].transform.position.y > distance) {
				Destroy(car_arr[0]);
				car_arr.RemoveAt(0);
			}
		}
	}

	public void deleteArr(){
		while (car_arr.Count > 0) {
			Destroy (car_arr[0]);
			car_arr.RemoveAt(0);
		}
	}

	void Start() {
		mode = PlayerPrefs.GetInt ("Mode");
		carOffset = car.GetComponent<BoxCollider2D>().offset;
		carSize = car.GetComponent<BoxCollider2D>().size;
	}

	void Update () {
		float position = player.transform.position.y;
		// For example, y from 128 up to 133.12 gives i = 25 and tries to spawn every frame, while
		// y = 140 gives i = 27 and skips.
		int i = (int)(position / 5.12f);
			if (i % 5 == 0) {
				createCar();
			}

	}
}
