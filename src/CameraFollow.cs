/*
 * Keeps the camera at x 0, level with the player, distance units back.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {
	public Transform player;
	public int distance;

	void Start () {

	}

	void Update () {
		this.transform.position = new Vector3 (0, player.position.y, -distance);
	}
}
