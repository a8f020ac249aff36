/*
 * Spawns bicycles ahead of the player and culls them once they fall far behind, following the Mode
 * preference read in Start. Update calls createNormalBike in mode 1 or createKillerBike in mode 2.
 * Both let getRandomBici put a random sprite on the shared bici object, instantiate a copy and
 * append it to bici_arr, oldest first, so only the head of the list is checked for culling.
 * deleteArr destroys and clears all tracked bikes.
 */
using UnityEngine;
using System.Collections.Generic;

public class BikeCreator : MonoBehaviour {
	public GameObject player;
	public int mode;
	public Sprite bici0;
	public Sprite bici1;
	public Sprite bici2;
	public Sprite bici3;
	public int distance = 35;
	public GameObject bici;
	public List<GameObject> bici_arr = new List<GameObject>();

	public GameObject getRandomBici(){
		Sprite bici_sprite = bici0;
		// A Random.value of exactly 1 gives n = 5, which matches no case, so the bici0 default
		// stays.
		int n = (int)(Random.value*4 + 1);
		switch(n){
		case 1:
			bici_sprite = bici0;
			break;
		case 2:
			bici_sprite = bici1;
			break;
		case 3:
			bici_sprite = bici2;
			break;
		case 4:
			bici_sprite = bici3;
			break;
			
		}
		// The sprite is set on bici itself, so the copy made from it carries that sprite.
		SpriteRenderer renderer = bici.GetComponent<SpriteRenderer>();
		renderer.sprite = bici_sprite;
		return bici;
	}
	public void createNormalBike() {
		float rand = Random.value * 66 + 66;
		Vector3 Pos = new Vector3();
		// n runs from 1 to 7, so about one call in seven spawns a bike, 66 to 132 units above the
		// player on one of the two outer x positions.
		int n = (int)(Random.value * 7 + 1);
		if (n==1){
			n = (int)(Random.value * 2 + 1);
			switch(n){
				case 1:
					Pos = new Vector3(-12.84f, player.transform.position.y + rand, 0);
				break;
				case 2:
					Pos = new Vector3(12.84f, player.transform.position.y + rand, 0);
				break;
				default:
					Pos = new Vector3(12.84f, player.transform.position.y + rand, 0);
				break;
			}
			bici_arr.Add((GameObject)Instantiate(getRandomBici(), Pos, new Quaternion(0, 0, 0, 0)));
		}
		// Drops bikes already destroyed elsewhere, then removes at most one bike per call, once it
		// is more than distance units behind the player.
		while (bici_arr.Count > 0 && !bici_arr[0]) {
			bici_arr.RemoveAt(0);
		}
		if (bici_arr.Count > 0 && bici_arr[0]) {
			if (player.transform.position.y - bici_arr[0].transform.position.y > distance) {
				Destroy(bici_arr[0]);
				bici_arr.RemoveAt(0);
			}
		}
	}
	public void createKillerBike() {
		float rand = Random.value * 66 + 66;
		Vector3 Pos = new Vector3();
		// One call in five spawns a bike; n then picks among six x positions, the outer pair plus
		// ±7.68 and ±2.56.
		int n = (int)(Random.value * 5 + 1);
		if (n==1){
			n = (int)(Random.value * 6 + 1);
			switch(n){
			case 1:
				Pos = new Vector3(-12.84f, player.transform.position.y + rand, 0);
				break;
			case 2:
				Pos = new Vector3(12.84f, player.transform.position.y + rand, 0);
				break;
			case 3:
				Pos = new Vector3(7.68f, player.transform.position.y + rand, 0);
				break;
			case 4:
				Pos = new Vector3(-7.68f, player.transform.position.y + rand, 0);
				break;
			case 5:
				Pos = new Vector3(2.56f, player.transform.position.y + rand, 0);
				break;
			case 6:
				Pos = new Vector3(-2.56f, player.transform.position.y + rand, 0);
				break;
			default:
				Pos = new Vector3(12.84f, player.transform.position.y + rand, 0);
				break;
			}
			bici_arr.Add((GameObject)Instantiate(getRandomBici(), Pos, new Quaternion(0, 0, 0, 0)));
		}
		// Pruning and culling here need two or more tracked bikes, so this method never removes
		// the last one.
		while (bici_arr.Count > 1 && !bici_arr[0]) {
			bici_arr.RemoveAt(0);
		}
		if (bici_arr.Count > 1 && bici_arr[0]) {
			if (player.transform.position.y - bici_arr[0].transform.position.y > distance) {
				Destroy(bici_arr[0]);
				bici_arr.RemoveAt(0);
			}
		}
	}
	public void deleteArr(){
		while (bici_arr.Count > 0) {
			Destroy (bici_arr[0]);
			bici_arr.RemoveAt(0);
		}
	}

	void Start () {
		player = GameObject.Find ("Player");
		mode = PlayerPrefs.GetInt ("Mode");
	}

	void Update () {
		float position = player.transform.position.y;
		// i counts 5.12-unit steps of height, and spawning is tried every frame while i is a
		// multiple of 5. For example, y = 30 gives i = 5 and tries, while y = 10 gives i = 1 and
		// skips.
		int i = (int)(position / 5.12f);
		if (i % 5 == 0) {
			if (mode == 1) {
				createNormalBike();
			}
			if (mode == 2){
				createKillerBike();
			}
		}

	}
}
