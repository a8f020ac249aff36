/*
 * Moves a bike up the screen each frame at a speed taken from the saved player speed and mode. In
 * mode 2, when another collider above it enters its trigger, the bike shifts one 5.12-unit step
 * sideways.
 */
using UnityEngine;

public class BikeController : MonoBehaviour {

    public float speed;
    public float playerSpeed;
    public int mode;
    public float y;
    public GameObject player;


    // Use this for initialization
    void Start () {
	    mode = PlayerPrefs.GetInt ("Mode");
	    player = GameObject.Find("Player");
	    // Repeats the read until the saved speed is nonzero.
	    while (playerSpeed == 0) {
		    playerSpeed = PlayerPrefs.GetFloat ("PlayerSpeed");
	    }

	    if (mode == 1) {
		    speed = playerSpeed / 3;
	    } else if (mode == 2) {
		    // Speed falls between a third and five sixths of playerSpeed, e.g. playerSpeed 6 gives
		    // 2 to 5.
		    speed = Random.value * (playerSpeed / 2) + playerSpeed / 3;
	    }
    }
	
    // Update is called once per frame
    void Update () {
	    // Movement is per frame, so speed 2 moves up 1 unit each frame.
	    y = 0.5f * speed;
        transform.position = new Vector2(transform.position.x, transform.position.y + y);

    }

    private void moveBike() {
        float x = transform.position.x;
        float y = transform.position.y;

        // Past ±12 the step always goes back toward the centre.
        if (x < -12) {
            transform.position = new Vector2(x + 5.12f, y);
        } else if (x > 12) {
            transform.position = new Vector2(x - 5.12f, y);
        } else {
            // Truncation gives 1 or 2, or 3 only when Random.value is exactly 1, which the default
            // case handles.
            int direction = (int)(Random.value * 2 + 1);
            switch (direction) {
                case 1: 
                    transform.position = new Vector2(x + 5.12f, y);
                    break;
                case 2:
                    transform.position = new Vector2(x - 5.12f, y);
                    break;

                default:
                    transform.position = new Vector2(x + 5.12f, y);
                    break;
            }
        }



    }

    void OnTriggerEnter2D(Collider2D other) {
        if (mode == 2) {
            // Only reacts to colliders positioned above the bike.
            if (this.transform.position.y - other.transform.position.y < 0) {
                moveBike();
            }
        }
    }
}
