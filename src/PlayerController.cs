/*
 * Moves the player car up the road every frame, shifts it one lane left or right on touch or arrow
 * keys, and speeds it up at every 100 rows. Start builds the colour sprite lists for each model,
 * picks the sprite and collider from the stored CarModel and CarColor, caches the camera's spawner
 * and follow scripts, and reads Mode. Any trigger contact costs a life or ends the game. The
 * exception is mode 2, where a bike not at x ±12.84 is killed, leaving blood and raising the kill
 * score stored in PlayerPrefs. Game over hides the player and the HUD, disables those camera
 * scripts, and shows the game-over canvas.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{

    /// <summary>
    /// Scratch value for a lane move, written before each use.
    /// </summary>
    private float newx;
    public float x;
    public float y;
    /// <summary>
    /// Number of whole 5.12-unit rows the car has travelled, recomputed every Update.
    /// </summary>
    public int poscounter;
    public int mode;
    public int scoreKiller;
    /// <summary>
    /// Each frame the car moves 0.5 * speed units. Speed rises by 0.2 at each threshold and is
    /// stored as PlayerSpeed.
    /// </summary>
    public float speed = 1.0f;
    /// <summary>
    /// Frames that must pass before a speed-up can fire. It starts at 10, so no speed-up fires in
    /// the first 10 frames.
    /// </summary>
    public int poscounterTimer = 10;
    /// <summary>
    /// Blood instances in spawn order, oldest first, so pruning only checks index 0.
    /// </summary>
    public List<GameObject> blood_arr = new List<GameObject>();
    /// <summary>
    /// Row count that triggers the next speed-up: 100, then 200, 300 and so on.
    /// </summary>
    public int each = 100;
    public GameObject blood;
    public Sprite blood0;
    public Sprite blood1;
    public Sprite blood2;

    public GameObject gameOverCanvas;
    public GameObject player;
    public GameObject camera;
    public GameObject canvas;
    public RoadCreator cameraScript0;
    public CarCreator cameraScript1;
    public BikeCreator cameraScript2;
    public CameraFollow cameraScript3;

    public Sprite macchina0col0;
    public Sprite macchina0col1;
    public Sprite macchina0col2;
    public Sprite macchina0col3;
    public Sprite macchina1col0;
    public Sprite macchina1col1;
    public Sprite macchina1col2;
    public Sprite macchina1col3;
    public Sprite macchina2col0;
    public Sprite macchina2col1;
    public Sprite macchina2col2;
    public Sprite macchina2col3;
    public Sprite macchina3col0;
    public Sprite macchina3col1;
    public Sprite macchina3col2;
    public Sprite macchina3col3;
    public Sprite macchina4col0;
    public Sprite macchina4col1;
    public Sprite macchina4col2;
    public Sprite macchina4col3;

    public List<Sprite> macchina0_list = new List<Sprite>();
    public List<Sprite> macchina1_list = new List<Sprite>();
    public List<Sprite> macchina2_list = new List<Sprite>();
    public List<Sprite> macchina3_list = new List<Sprite>();
    public List<Sprite> macchina4_list = new List<Sprite>();

    public Text lifeText;
    /// <summary>
    /// Extra hits allowed before game over. It stays 0 unless setCar picks model 4, which gives 1.
    /// </summary>
    public int life = 0;

    /// <summary>
    /// Moves one lane (5.12 units) right unless the new x would reach 15. From x 0 the car can go
    /// to 5.12 and 10.24, but not to 15.36.
    /// </summary>
    public void dx()
    {
        newx = transform.position.x + 5.12f;
        if (newx < 15)
        {
            transform.position = new Vector2(newx, transform.position.y);
        }
    }
    /// <summary>
    /// Mirror of dx: from x 0 the car can go to -5.12 and -10.24, but not to -15.36.
    /// </summary>
    public void sx()
    {
        newx = transform.position.x - 5.12f;
        if (newx > -15)
        {
            transform.position = new Vector2(newx, transform.position.y);
        }
    }
    /// <summary>
    /// Random.value lies in [0,1], so (int)(value*3+1) is 1 to 3; a value of 0.5 gives 2, blood1.
    /// Only a value of exactly 1 gives 4, which leaves the sprite unchanged.
    /// </summary>
    public GameObject getRandomBlood()
    {
        // blood is the prefab itself, not a copy, so the sprite set here persists on the prefab and
        // is what Instantiate copies.
        SpriteRenderer sr = blood.GetComponent<SpriteRenderer>();
        int randSprite = (int)(Random.value * 3 + 1);
        switch (randSprite)
        {
            case 1:
                sr.sprite = blood0;
                break;
            case 2:
                sr.sprite = blood1;
                break;
            case 3:
                sr.sprite = blood2;
                break;
        }
        return blood;
    }
    /// <summary>
    /// Spawns blood at pos and removes at most one oldest stain per call, once it is more than 35
    /// units below the player. It then raises the kill count and stores it as ScoreKiller, which
    /// Points shows on the HUD.
    /// </summary>
    public void killBike(Vector3 pos)
    {
        blood_arr.Add(Instantiate(getRandomBlood(), pos, new Quaternion(0f, 0f, 0f, 0f)) as GameObject);
        // Unity's bool test on blood_arr[0] skips pruning when that entry is destroyed.
        if (blood_arr.Count > 0 && blood_arr[0])
        {
            if (player.transform.position.y - blood_arr[0].transform.position.y > 35f)
            {
                Destroy(blood_arr[0]);
                blood_arr.RemoveAt(0);
            }
        }

        ++scoreKiller;
        PlayerPrefs.SetInt("ScoreKiller", scoreKiller);
    }
    /// <summary>
    /// The name check matches instances cloned from the Bike prefab. In mode 2 such a bike is
    /// killed unless its x is exactly ±12.84; a bike there counts as a hit, like any other contact.
    /// Every hit uses a life if one is left, else it ends the game.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.name == "Bike(Clone)" && mode == 2)
        {
            if (other.transform.position.x != 12.84f && other.transform.position.x != -12.84f)
            {
                // Destroy takes effect at the end of the frame, so other.transform can still be
                // read in killBike.
                Destroy(other.gameObject);
                killBike(other.transform.position);
            }
            else
            {
                if (life > 0)
                {
                    gamenotOver();
                }
                else
                {
                    gameOver();
                }
            }
        }
        else
        {
            if (life > 0)
            {
                gamenotOver();
            }
            else
            {
                gameOver();
            }
        }
    }
    /// <summary>
    /// Spends one life, calls deleteArr on the camera's CarCreator and BikeCreator, and refreshes
    /// the life counter so play goes on.
    /// </summary>
    public void gamenotOver()
    {
        --life;
        camera.GetComponent<CarCreator>().deleteArr();
        camera.GetComponent<BikeCreator>().deleteArr();
        lifeText.text = "Lifes: " + life;
    }
    public void gameOver()
    {
        // Deactivating the player also stops this script's Update, so movement and input end.
        player.SetActive(false);
        cameraScript0.enabled = false;
        cameraScript1.enabled = false;
        cameraScript2.enabled = false;
        cameraScript3.enabled = false;
        canvas.SetActive(false);
        gameOverCanvas.SetActive(true);
    }
    /// <summary>
    /// Fills each model's list in colour order, so index n is colour n. setCar indexes these lists
    /// with CarColor.
    /// </summary>
    void setParameter()
    {
        macchina0_list.Add(macchina0col0);
        macchina0_list.Add(macchina0col1);
        macchina0_list.Add(macchina0col2);
        macchina0_list.Add(macchina0col3);
        macchina1_list.Add(macchina1col0);
        macchina1_list.Add(macchina1col1);
        macchina1_list.Add(macchina1col2);
        macchina1_list.Add(macchina1col3);
        macchina2_list.Add(macchina2col0);
        macchina2_list.Add(macchina2col1);
        macchina2_list.Add(macchina2col2);
        macchina2_list.Add(macchina2col3);
        macchina3_list.Add(macchina3col0);
        macchina3_list.Add(macchina3col1);
        macchina3_list.Add(macchina3col2);
        macchina3_list.Add(macchina3col3);
        macchina4_list.Add(macchina4col0);
        macchina4_list.Add(macchina4col1);
        macchina4_list.Add(macchina4col2);
        macchina4_list.Add(macchina4col3);
    }
    /// <summary>
    /// CarModel 0 to 4 picks the list and CarColor picks the entry in it. Models 3 and 4 also
    /// replace the box collider's offset and size, and model 4 grants one extra life. Any other
    /// CarModel keeps the sprite set in the scene.
    /// </summary>
    void setCar()
    {
        switch (PlayerPrefs.GetInt("CarModel"))
        {
            case 0:
                GetComponent<SpriteRenderer>().sprite = macchina0_list[PlayerPrefs.GetInt("CarColor")];
                break;
            case 1:
                GetComponent<SpriteRenderer>().sprite = macchina1_list[PlayerPrefs.GetInt("CarColor")];
                break;
            case 2:
                GetComponent<SpriteRenderer>().sprite = macchina2_list[PlayerPrefs.GetInt("CarColor")];
                break;
            case 3:
                GetComponent<SpriteRenderer>().sprite = macchina3_list[PlayerPrefs.GetInt("CarColor")];
                BoxCollider2D boxTruck = GetComponent<BoxCollider2D>();
                boxTruck.offset = new Vector2(0.009070158f, 0.01881886f);
                boxTruck.size = new Vector2(1.641071f, 2.388003f);

                break;
            case 4:
                GetComponent<SpriteRenderer>().sprite = macchina4_list[PlayerPrefs.GetInt("CarColor")];
                BoxCollider2D bus = GetComponent<BoxCollider2D>();
                bus.offset = new Vector2(-0.01001549f, -0.3325245f);
                bus.size = new Vector2(2.896064f, 3.532156f);
                life = 1;
                break;
        }
    }
    // Use this for initialization
    void Start()
    {
        // setParameter must run first, because setCar indexes the lists it fills.
        setParameter();
        setCar();
        // Only model 4 sets life, so the life counter is written only for that model.
        if (PlayerPrefs.GetInt("CarModel") == 4)
        {
            lifeText.text = "Lifes: " + life;
        }

        player = this.gameObject;
        // Cached so that gameOver can disable these scripts.
        cameraScript0 = camera.GetComponent<RoadCreator>();
        cameraScript1 = camera.GetComponent<CarCreator>();
        cameraScript2 = camera.GetComponent<BikeCreator>();
        cameraScript3 = camera.GetComponent<CameraFollow>();
        mode = PlayerPrefs.GetInt("Mode");
        // The stored kill count is reset to 0 at the start of each mode 2 run, matching
        // scoreKiller, which starts at 0.
        if (mode == 2)
        {
            PlayerPrefs.SetInt("ScoreKiller", 0);
        }

    }

    // Update is called once per frame
    void Update()
    {
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    Ray ray = Camera.main.ScreenPointToRay(Input.touches[0].position);
                    // The sign of the ray direction's x picks the lane move; at exactly 0 neither
                    // branch runs.
                    if (ray.direction.x < 0)
                    {
                        sx();
                    }
                    if (ray.direction.x > 0)
                    {
                        dx();
                    }
                }
            }

        if (Input.GetKeyDown("left"))
        {
            sx();
        }
        if (Input.GetKeyDown("right"))
        {
            dx();
        }

        // A y of 512 gives 100 rows. If each is 100 and the timer has run out, speed rises by 0.2
        // and the next threshold becomes 200. The row must equal each exactly on a frame when the
        // timer is 0.
        poscounter = (int)(transform.position.y / 5.12f);
        if (poscounter == each && poscounter > 0 && poscounterTimer == 0)
        {
            speed += 0.2f;
            poscounterTimer = 10;
            each += 100;
        }
        else if (poscounterTimer > 0)
        {
            --poscounterTimer;
        }
        // The step is per frame, with no Time.deltaTime factor: at speed 1 the car rises 0.5 units
        // each frame.
        y = 0.5f * speed;
        PlayerPrefs.SetFloat("PlayerSpeed", speed);
        transform.position = new Vector2(transform.position.x, transform.position.y + y);
    }
}
