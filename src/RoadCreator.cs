/*
 * Builds and scrolls the endless track. Each row is a road tile at x 0 with grass tiles at x
 * ±17.96, and rows are 5.12 units apart in y. Start applies the stored Terrain's road prefab,
 * grass sprites and sky colour, then lays rows around and ahead of the start. Update calls create
 * on a row cadence tied to the player's height; create adds two rows on top of the newest road
 * tile and can drop the earliest one. The three lists grow and shrink together, and removal always
 * takes index 0, the earliest row added.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoadCreator : MonoBehaviour
{

    public List<GameObject> grass_DXs = new List<GameObject>();
    public List<GameObject> grass_SXs = new List<GameObject>();
    public List<GameObject> road_arr = new List<GameObject>();
    /// <summary>
    /// Distance below the player past which the earliest row is removed.
    /// </summary>
    public float destrDistance = 35.0f;

    public GameObject player;
    public Sprite Grass0;
    public Sprite Grass1;
    public Sprite Grass2;
    public Sprite Grass3;
    public Sprite Grass4;
    public Sprite Grass5;
    public GameObject grass;
    public GameObject road;
    public GameObject road1;
    public GameObject road2;
    /// <summary>
    /// Values 1 and 2 pick alternative road and grass sets. Other values keep the defaults set in
    /// the scene.
    /// </summary>
    public int terrain;
    public Vector2 actpos;
    public int poscounter;
    public int posTimer;
    public bool randomGrass;
    public bool deleteTrack = false;
    public int voltecreate = 0;
    public int voltedelete = 0;
    public int stessapos = 0;

    /// <summary>
    /// Sets the sprite on grass itself, Grass0 or Grass1 at random, and gives vector a random
    /// quarter turn about z, which the caller applies as eulerAngles.
    /// </summary>
    public GameObject getGrass(ref Vector3 vector)
    {
        SpriteRenderer sr = grass.GetComponent<SpriteRenderer>();
        if (Random.value < 0.5f)
        {
            sr.sprite = Grass0;
        }
        else
        {
            sr.sprite = Grass1;
        }
        // (int)(value*4) gives 0 to 3, so the turn is 0, 90, 180 or 270 degrees. Only a value of
        // exactly 1 gives 360, which looks the same as 0.
        vector = new Vector3(0f, 0f, (int)(Random.value * 4) * 90f);
        return grass;
    }
    /// <summary>
    /// Lays rows from y 0 down to -30.72 (7 rows), then from 0 up to 97.28 (20 rows). The lower
    /// grass gets its random turn only when randomGrass is set, while the upper grass always gets
    /// it. getGrass runs on every tile either way, so the sprites are always random.
    /// </summary>
    public void instBw()
    {
        for (float i = 0; i > -31; i -= 5.12f)
        {
            var posDX = new Vector3(17.96f, i, 1);
            var quat = new Quaternion(0, 0, 0, 0);
            Vector3 vector = new Vector3(0f, 0f, 0f);

            grass_DXs.Add(Instantiate(getGrass(ref vector), posDX, quat) as GameObject);
            if (randomGrass)
            {
                grass_DXs[grass_DXs.Count - 1].transform.eulerAngles = vector;
            }
            var posSX = new Vector3(-17.96f, i, 1);

            grass_SXs.Add(Instantiate(getGrass(ref vector), posSX, quat) as GameObject);
            if (randomGrass)
            {
                grass_SXs[grass_SXs.Count - 1].transform.eulerAngles = vector;
            }
            var posR = new Vector3(0, i, 1);

            road_arr.Add(Instantiate(road, posR, quat) as GameObject);
        }
        for (float i = 0; i < 100; i += 5.12f)
        {
            var posDX = new Vector3(17.96f, i, 1);
            var quat = new Quaternion(0, 0, 0, 0);
            Vector3 vector = new Vector3(0f, 0f, 0f);

            grass_DXs.Add(Instantiate(getGrass(ref vector), posDX, quat) as GameObject);
            grass_DXs[grass_DXs.Count - 1].transform.eulerAngles = vector;
            var posSX = new Vector3(-17.96f, i, 1);

            grass_SXs.Add(Instantiate(getGrass(ref vector), posSX, quat) as GameObject);
            grass_SXs[grass_SXs.Count - 1].transform.eulerAngles = vector;
            var posR = new Vector3(0, i, 1);

            road_arr.Add(Instantiate(road, posR, quat) as GameObject);
        }
    }
    /// <summary>
    /// Each call appends two rows above the newest road tile and removes at most one oldest row, if
    /// it is more than destrDistance units below the player.
    /// </summary>
    public void create()
    {

        actpos = player.transform.position;
        for (int i = 0; i < 2; i++)
        {
            // Each pass reads the last road tile's y again, so the second row stacks on the first.
            // With the top at 148.48, the new rows go to 153.6 and 158.72.
            float actposR = road_arr[road_arr.Count - 1].transform.position.y;

            var posDX = new Vector3(17.96f, actposR + 5.12f, 1);
            var quat = new Quaternion(0, 0, 0, 0);
            Vector3 vector = new Vector3(0f, 0f, 0f);
            if (randomGrass)
            {
                grass_DXs.Add(Instantiate(getGrass(ref vector), posDX, quat) as GameObject);
            }
            else
            {
                // Without randomGrass the grass prefab is copied with whatever sprite getGrass
                // last set on it, and no turn is applied.
                grass_DXs.Add(Instantiate(grass, posDX, quat) as GameObject);
            }
            if (randomGrass)
            {
                grass_DXs[grass_DXs.Count - 1].transform.eulerAngles = vector;
            }


            var posSX = new Vector3(-17.96f, actposR + 5.12f, 1);
            if (randomGrass)
            {
                grass_SXs.Add(Instantiate(getGrass(ref vector), posSX, quat) as GameObject);
            }
            else
            {
                grass_SXs.Add(Instantiate(grass, posSX, quat) as GameObject);
            }
            if (randomGrass)
            {
                grass_SXs[grass_SXs.Count - 1].transform.eulerAngles = vector;
            }



            var posR = new Vector3(0, actposR + 5.12f, 1);
            road_arr.Add(Instantiate(road, posR, quat) as GameObject);
        }
        // Each call adds two rows and removes at most one, so once pruning starts the row count
        // grows by one per call.
        if ((actpos.y - road_arr[0].transform.position.y) > destrDistance)
        {
            Destroy(grass_DXs[0]);
            grass_DXs.RemoveAt(0);
            Destroy(grass_SXs[0]);
            grass_SXs.RemoveAt(0);
            Destroy(road_arr[0]);
            road_arr.RemoveAt(0);
        }
    }
    /// <summary>
    /// Lays rows every 5.12 units from y 0 up to just under 153.6, each grass tile with a random
    /// sprite and quarter turn. create continues from the y of the last road tile placed here.
    /// </summary>
    public void firstCreate()
    {
        for (float i = 0; i < 153.6f; i += 5.12f)
        {
            var posDX = new Vector3(17.96f, i, 1);
            var quat = new Quaternion(0, 0, 0, 0);
            Vector3 vector = new Vector3(0f, 0f, 0f);

            grass_DXs.Add(Instantiate(getGrass(ref vector), posDX, quat) as GameObject);
            grass_DXs[grass_DXs.Count - 1].transform.eulerAngles = vector;
            var posSX = new Vector3(-17.96f, i, 1);

            grass_SXs.Add(Instantiate(getGrass(ref vector), posSX, quat) as GameObject);
            grass_SXs[grass_SXs.Count - 1].transform.eulerAngles = vector;
            var posR = new Vector3(0, i, 1);
            road_arr.Add(Instantiate(road, posR, quat) as GameObject);
        }
    }

    /// <summary>
    /// Must run before any row is built. It swaps the road prefab and the two grass sprites that
    /// getGrass picks from, and sets the camera's background. Terrain 1 gives an orange sky (0.99,
    /// 0.70, 0.30) and terrain 2 a white one. Alpha stays 0, as new Color() leaves it.
    /// </summary>
    public void setTerrain()
    {
        if (terrain == 1)
        {
            road = road1;
            Grass0 = Grass2;
            Grass1 = Grass3;
            Color sky = new Color();
            sky.r = 0.99f;
            sky.g = 0.70f;
            sky.b = 0.30f;
            this.gameObject.GetComponent<Camera>().backgroundColor = sky;
        }
        if (terrain == 2)
        {
            road = road2;
            Grass0 = Grass4;
            Grass1 = Grass5;
            Color sky = new Color();
            sky.r = 1f;
            sky.g = 1f;
            sky.b = 1f;
            this.gameObject.GetComponent<Camera>().backgroundColor = sky;
        }
    }

    // Use this for initialization
    void Start()
    {
        terrain = PlayerPrefs.GetInt("Terrain");
        setTerrain();

        // create extends from the newest road tile, which firstCreate places last.
        instBw();
        firstCreate();
    }

    // Update is called once per frame
    void Update()
    {
        actpos = player.transform.position;
        // The player's row plus 5. create first fires at 10, when the player is on row 5 (y 25.6
        // or above). Below 1250 it fires on multiples of 10, and above 1250 on multiples of 5; at
        // exactly 1250 neither branch runs. Update runs every frame, so create runs on each frame
        // the player spends on such a row.
        poscounter = (int)(actpos.y / 5.12f) + 5;
        if (poscounter < 1250 && poscounter % 10 == 0)
        {
            create();
        }
        if (poscounter > 1250 && poscounter % 5 == 0)
        {
            create();
        }

    }
}
