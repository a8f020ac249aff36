using System.Globalization;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job through the host's own scenes and the frame loop, then the rules the jobs rest on.
/// </summary>
public class GameTests
{
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        // A fixed seed makes each test draw the same Random.value sequence.
        Random.InitState(7);
        Advertisement.MakeReady(null);
        PlayGamesPlatform.Activate();
        // Application.systemLanguage reads the parent culture's English name: en-GB has the parent
        // en, which is English.
        CultureInfo.CurrentUICulture = new CultureInfo("en-GB");
        // Tests never run Host.Main, so they hand the scene builder to the engine here.
        Engine.build = Host.Build;
        // A test that ends on escape leaves quit set, and Host.Run's frame count stops on it, so
        // it is cleared.
        Engine.quit = false;
        Engine.lines.Clear();
    }

    static void Load(int scene, params string[] commands)
    {
        // Engine.Load only builds the scene. The first frame runs Start for each active script,
        // and clearing the lines afterwards leaves only what the commands write. A command whose
        // frame loads a level changes the scene at the end of that frame, so later commands act on
        // the new scene.
        Engine.Load(scene);
        Engine.Frame();
        Engine.lines.Clear();
        foreach (var command in commands)
        {
            Host.Run(command);
        }
    }

    static T Find<T>() where T : Component
    {
        // Searches every object, active or not, so a component on an inactive prefab or canvas is
        // found too; First throws when no object has one.
        return Engine.objects.Select(o => o.GetComponent<T>()).First(c => c != null);
    }

    static string TextOf(string name)
    {
        // GameObject.Find skips inactive objects, so a name whose object or parent is hidden makes
        // this throw rather than return.
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    static GameObject Spawn(GameObject prefab, float x, float dy)
    {
        // The copy is active but is in no creator's list unless the test adds it; its name gains
        // (Clone), so Find("Player") still gives the original player.
        return (GameObject)Object.Instantiate(prefab, new Vector3(x, GameObject.Find("Player").transform.position.y + dy, 0), new Quaternion());
    }

    [Fact]
    public void IntroSignsInStartsAdsAndOpensTheMenuAfterThreeSeconds()
    {
        Engine.Load(0);
        // Three seconds are 180 frames in the stub loop: a WaitForSeconds(3) begun during the
        // first frame resumes 3 × 60 − 1 = 179 frames on, on the 180th, so the scene is still 0
        // here and changes one frame later.
        Host.Run("179");
        Assert.Equal(0, Engine.scene);
        Assert.Equal(new[] { "Play Games: sign-in", "Ads: initialized UNITY_ADS_GAME_ID" }, Engine.lines);
        Host.Run("1");
        Assert.Equal(1, Engine.scene);
    }

    [Fact]
    public void MenuStoresFirstValuesReportsRecordsAndSwitchesMode()
    {
        Engine.Load(1);
        // Prefs are empty after DeleteAll, so the menu's first frame is expected to store 1 under
        // each key and report both records.
        Host.Run("1");
        Assert.Equal(new[] { 1, 1, 1 }, new[] { "Record", "RecordKiller", "Mode" }.Select(PlayerPrefs.GetInt));
        Assert.Equal(new[] { "Play Games: score 1 to ROAD_TRIP_LEADERBOARD_ID", "Play Games: score 1 to KILLER_LEADERBOARD_ID" }, Engine.lines);
        Host.Run("mode");
        Assert.Equal("traffix_killer", Find<Image>().sprite.name);
        Assert.Equal("Record: 1 b", TextOf("record"));
        Host.Run("mode");
        Assert.Equal("Record: 1 m", TextOf("record"));
    }

    [Fact]
    public void MenuButtonsOpenTheirScenesBoardsAndEnd()
    {
        // Prefs persist across Loads within a test, so the first play is expected to go through
        // the first-run scene 2 and the second to go straight to the run, scene 3.
        Load(1, "play");
        Assert.Equal(2, Engine.scene);
        Load(1, "play");
        Assert.Equal(3, Engine.scene);
        Load(1, "change");
        Assert.Equal(4, Engine.scene);
        Load(1, "leaderBoard", "achievementBoard");
        Assert.Equal(new[] { "Play Games: leaderboards shown", "Play Games: achievements shown" }, Engine.lines);
        // Engine.quit is set only by Application.Quit, so this checks that escape in the menu
        // calls it.
        Host.Run("escape");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void FirstRunHelpFollowsTheLanguageAndPlays()
    {
        Load(2);
        Assert.StartsWith("Hello", TextOf("text"));
        // The culture is read when the scene starts, so it takes effect on the next Load: it-IT
        // has the parent it, Italian.
        CultureInfo.CurrentUICulture = new CultureInfo("it-IT");
        Load(2, "play");
        Assert.Equal(3, Engine.scene);
        Load(2);
        Assert.StartsWith("Ciao", TextOf("text"));
    }

    [Fact]
    public void GarageCyclesWrapsAndLocksTheBus()
    {
        // Four model clicks from model 0 show model 4, which is locked. The stored CarModel stays
        // 3, the color button hides, and with no ad ready unlock4 leaves the count at 0/3.
        Load(4, "model", "model", "model", "model", "unlock4");
        var garage = Find<ChangeScript>();
        Assert.Equal(3, PlayerPrefs.GetInt("CarModel"));
        Assert.Equal("(0.07, 0.07, 0.07, 1.00)", garage.carImage.color.ToString());
        Assert.False(garage.clrBtn.activeSelf);
        Assert.Equal("Watch a video to unlock (0/3):", TextOf("adsText"));
        Assert.Equal("+1 life", garage.featureText.text);
        // The color button is inactive, and Host.Click ignores any button that is not active in
        // the hierarchy, so CarColor stays 0.
        Host.Run("color");
        Assert.Equal(0, PlayerPrefs.GetInt("CarColor"));
        Host.Run("model");
        // Back at model 0 after the wrap, four color clicks bring CarColor round to 0; one terrain
        // click gives 1, and two more wrap it to 0.
        for (int i = 0; i < 4; i++)
        {
            Host.Run("color");
        }
        Host.Run("terrain");
        Assert.Equal(new[] { 0, 0, 1 }, new[] { "CarModel", "CarColor", "Terrain" }.Select(PlayerPrefs.GetInt));
        Assert.Equal("macchina0col0", garage.carImage.sprite.name);
        Assert.Equal("terrain1", garage.terrainImage.sprite.name);
        Host.Run("terrain");
        Host.Run("terrain");
        Assert.Equal(0, PlayerPrefs.GetInt("Terrain"));
        Host.Run("escape");
        Assert.Equal(1, Engine.scene);
    }

    [Fact]
    public void OnlyTheThirdFinishedAdUnlocksTheBusForGood()
    {
        Load(4, "model", "model", "model", "model");
        // A skipped viewing is expected not to count. Only Finished results advance the 0/3 count,
        // so the third Finished viewing stores the unlock and removes the ad text.
        Advertisement.MakeReady(ShowResult.Skipped);
        Host.Run("unlock4");
        Assert.Equal("Watch a video to unlock (0/3):", TextOf("adsText"));
        Advertisement.MakeReady(ShowResult.Finished);
        Host.Run("unlock4");
        Host.Run("unlock4");
        Assert.Equal(0, PlayerPrefs.GetInt("Macchina4Unlocked"));
        Host.Run("unlock4");
        Assert.Equal(1, PlayerPrefs.GetInt("Macchina4Unlocked"));
        Assert.Null(GameObject.Find("adsText"));
        // A new build reads the unlock back: model 4 is kept as CarModel and its color button
        // shows.
        Load(4);
        Assert.Equal(4, PlayerPrefs.GetInt("CarModel"));
        Assert.True(GameObject.Find("color").activeSelf);
    }

    [Fact]
    public void RunShowsTheStoredTerrainAndCarMovesAndScores()
    {
        PlayerPrefs.SetInt("Terrain", 1);
        PlayerPrefs.SetInt("CarModel", 2);
        PlayerPrefs.SetInt("CarColor", 3);
        PlayerPrefs.SetInt("Mode", 1);
        Load(3);
        var road = Find<RoadCreator>();
        // Terrain 1 is expected to lay every road row with the road1 prefab and the grass with the
        // Grass2 and Grass3 sprites.
        Assert.All(road.road_arr, row => Assert.Equal("road1(Clone)", row.name));
        var grass = road.grass_DXs.Concat(road.grass_SXs).Select(g => g.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(new[] { "Grass2", "Grass3" }, grass.Distinct().OrderBy(n => n));
        Assert.Equal("(0.99, 0.70, 0.30, 0.00)", Find<Camera>().backgroundColor.ToString());
        var player = GameObject.Find("Player");
        Assert.Equal("macchina2col3", player.GetComponent<SpriteRenderer>().sprite.name);
        // Lanes are 5.12 apart. The left key, then a tap at x 100 (left of the 240 middle), take
        // the player from 2.56 to −2.56 to −7.68; a tap at 400 and the right key bring it back.
        Host.Run("left");
        Host.Run("tap 100");
        Assert.Equal(-7.68f, player.transform.position.x, 3);
        Host.Run("tap 400");
        Host.Run("right");
        Assert.Equal(2.56f, player.transform.position.x, 3);
        // 51.2 is 20 steps of 2.56, shown as Score: 20 m in mode 1.
        player.transform.position = new Vector2(2.56f, 51.2f);
        Host.Run("1");
        Assert.Equal("Score: 20 m", TextOf("metertext"));
    }

    [Fact]
    public void PlayerStopsAtTheEdgesAndSpeedsUpEveryHundredTiles()
    {
        // Three lefts reach the edge lane at 2.56 − 3 × 5.12 = −12.8, and the fourth is held
        // there; likewise five rights reach 12.8 and the sixth is held.
        Load(3, "left", "left", "left", "left");
        var player = Find<PlayerController>();
        Assert.Equal(-12.8f, player.transform.position.x, 3);
        for (int i = 0; i < 6; i++)
        {
            Host.Run("right");
        }
        Assert.Equal(12.8f, player.transform.position.x, 3);
        // 512 is 200 tiles of 2.56. Zeroing poscounterTimer lets the next frame's check run, which
        // is expected to raise speed to 1.2 and each to 200.
        player.transform.position = new Vector2(12.8f, 512f);
        player.poscounterTimer = 0;
        Host.Run("1");
        Assert.Equal(1.2f, player.speed, 3);
        Assert.Equal(200, player.each);
    }

    [Fact]
    public void TrafficAppearsAheadMovesAndGoesBehind()
    {
        Load(3);
        var cars = Find<CarCreator>();
        var player = GameObject.Find("Player");
        // A call may add no car, so createCar is called until two cars exist.
        while (cars.car_arr.Count < 2)
        {
            cars.createCar();
        }
        float y = cars.car_arr[0].transform.position.y;
        // The first car is expected 66 to 132 ahead of the player, centred in one of the four
        // lanes.
        Assert.InRange(y, 66, 132);
        Assert.Contains(cars.car_arr[0].transform.position.x, new[] { -7.68f, -2.56f, 2.56f, 7.68f });
        Host.Run("2");
        Assert.True(cars.car_arr[0].transform.position.y > y);
        // With the player 300 up, the older cars are far behind, so one call is expected to leave
        // only the car it adds.
        player.transform.position = new Vector2(2.56f, 300f);
        cars.createCar();
        Assert.Single(cars.car_arr);
        var bikes = Find<BikeCreator>();
        bikes.mode = 2;
        for (int i = 0; i < 100; i++)
        {
            bikes.createKillerBike();
        }
        Assert.All(bikes.bici_arr, b => Assert.Contains(System.Math.Abs(b.transform.position.x), new[] { 2.56f, 7.68f, 12.84f }));
        cars.mode = 1;
        for (int i = 0; i < 300; i++)
        {
            cars.createCar();
        }
        // Sprite numbers 12 and up are expected to carry the wider 1.641071 box, and the rest a
        // box of 1.5.
        Assert.All(cars.car_arr, c => Assert.Equal(int.Parse(c.GetComponent<SpriteRenderer>().sprite.name.Substring(8)) >= 12 ? 1.641071f : 1.5f, c.GetComponent<BoxCollider2D>().size.x));
        // Destroy takes effect only at the end of a frame, so one frame runs before the creators
        // are expected to drop the destroyed and far-behind entries.
        Object.Destroy(cars.car_arr[0]);
        Object.Destroy(bikes.bici_arr[0]);
        Host.Run("1");
        player.transform.position = new Vector2(2.56f, 9000f);
        int carsTracked = cars.car_arr.Count, bikesTracked = bikes.bici_arr.Count;
        cars.createCar();
        bikes.createNormalBike();
        Assert.True(cars.car_arr.Count < carsTracked && bikes.bici_arr.Count < bikesTracked);
    }

    [Fact]
    public void CrashEndsTheRun()
    {
        PlayerPrefs.SetInt("Mode", 1);
        Load(3);
        // A car one unit ahead in the player's lane overlaps it at once, since dx is 0 < 1.5 and
        // dy is 1 < (2.4 + 2.4) / 2 = 2.4, so the trigger fires within these two frames.
        Spawn(Find<CarCreator>().car, 2.56f, 1);
        Host.Run("2");
        Assert.Null(GameObject.Find("Player"));
        Assert.False(Find<RoadCreator>().enabled || Find<CarCreator>().enabled || Find<BikeCreator>().enabled || Find<CameraFollow>().enabled);
        Assert.Null(GameObject.Find("Canvas"));
        Assert.EndsWith("buttons: menu retry exit", Host.Screen());
        Assert.StartsWith("Score: ", TextOf("score"));
    }

    [Fact]
    public void TheBusSpendsItsLifeAndClearsTheTraffic()
    {
        PlayerPrefs.SetInt("CarModel", 4);
        Load(3);
        var player = GameObject.Find("Player");
        // Model 4 is expected to widen the player's box to 2.896064 and give one life.
        Assert.Equal(2.896064f, player.GetComponent<BoxCollider2D>().size.x);
        Assert.Equal("Lifes: 1", TextOf("lifeText"));
        var cars = Find<CarCreator>();
        var car = Spawn(cars.car, 2.56f, 1);
        cars.car_arr.Add(car);
        // The bike 60 up overlaps nothing, so an empty bike list shows that the spent life clears
        // all tracked traffic, not just what was hit.
        Find<BikeCreator>().bici_arr.Add(Spawn(Find<BikeCreator>().bici, 12.84f, 60));
        Host.Run("1");
        Assert.Equal("Lifes: 0", TextOf("lifeText"));
        Assert.Empty(cars.car_arr);
        Assert.Empty(Find<BikeCreator>().bici_arr);
        // The implicit bool turns false once Destroy has taken effect at the end of the frame.
        Assert.False(car);
        Assert.True(player.activeSelf);
    }

    [Fact]
    public void KillerModeRunsOverCyclistsOffTheSidewalkOnly()
    {
        PlayerPrefs.SetInt("Mode", 2);
        Load(3);
        var player = Find<PlayerController>();
        // The bike (0.8 × 1.6) and the player (1.5 × 2.4) overlap at dy 1.5 < (1.6 + 2.4) / 2 = 2.
        var bike = Spawn(Find<BikeCreator>().bici, 2.56f, 1.5f);
        Host.Run("1");
        Assert.False(bike);
        Assert.Single(player.blood_arr);
        Host.Run("1");
        Assert.Equal("Kills: 1 b", TextOf("metertext"));
        Host.Run("right");
        Host.Run("right");
        // Two rights bring the player to 12.8. A bike at 12.84 is on the sidewalk at dx 0.04, and
        // hitting it there is expected to end the run.
        Spawn(Find<BikeCreator>().bici, 12.84f, 1.5f);
        Host.Run("1");
        Assert.False(player.gameObject.activeSelf);
    }

    [Fact]
    public void CarsRunOverCyclistsAndOvertakeSlowerCarsInward()
    {
        PlayerPrefs.SetInt("Mode", 2);
        Load(3);
        var car = Find<CarCreator>().car;
        // The car at 20 overlaps the bike at 21 (dy 1 < 2), and each lane pair overlaps too (dy 1
        // < 2.4), so all three meetings fire in one frame. The rear car of each outer pair is
        // expected to move one lane inward.
        var killer = Spawn(car, -2.56f, 20).GetComponent<CarController>();
        var bike = Spawn(Find<BikeCreator>().bici, -2.56f, 21);
        var left = Spawn(car, -7.68f, 20);
        Spawn(car, -7.68f, 21);
        var right = Spawn(car, 7.68f, 30);
        Spawn(car, 7.68f, 31);
        Host.Run("1");
        Assert.False(bike);
        Assert.Single(killer.blood_arr);
        Assert.Equal(-2.56f, left.transform.position.x, 3);
        Assert.Equal(2.56f, right.transform.position.x, 3);
    }

    [Fact]
    public void GameOverKeepsAStrictlyHigherRecordAndReportsItsAchievements()
    {
        PlayerPrefs.SetInt("Mode", 1);
        Load(3);
        // Once gameOver shows the hidden canvas, its script has not yet started, so it reads the
        // prefs set below in the next frame's Start.
        Find<PlayerController>().gameOver();
        PlayerPrefs.SetInt("Record", 100);
        PlayerPrefs.SetInt("Score", 1500);
        Host.Run("1");
        Assert.Equal("Record: 1500 m", TextOf("record"));
        // 1500 beats 100, so it becomes the record, and the 1000 and 1500 achievements are
        // reported.
        Assert.Equal(new[] { "Play Games: score 1500 to LEADERBOARD_NORMAL_ID", "Play Games: progress 100 to ACHIEVEMENT_NORMAL_1000_ID",
            "Play Games: progress 100 to ACHIEVEMENT_NORMAL_1500_ID" }, Engine.lines);
        Host.Run("retry");
        Assert.Equal(3, Engine.scene);
        PlayerPrefs.SetInt("Mode", 2);
        Load(3);
        Find<PlayerController>().gameOver();
        PlayerPrefs.SetInt("RecordKiller", 30);
        PlayerPrefs.SetInt("ScoreKiller", 30);
        // Drops the lines written since Load, including any from gameOver, so only the next
        // frame's reports are compared.
        Engine.lines.Clear();
        Host.Run("1");
        // A score equal to the record leaves it unchanged, yet the achievements up to 30 are still
        // reported.
        Assert.Equal(30, PlayerPrefs.GetInt("RecordKiller"));
        Assert.Equal(new[] { "Play Games: progress 100 to ACHIEVEMENT_KILLER_20_ID", "Play Games: progress 100 to ACHIEVEMENT_KILLER_30_ID" }, Engine.lines);
        Host.Run("menu");
        Assert.Equal(1, Engine.scene);
    }

    [Fact]
    public void RoadRowsAreAddedAheadAndRemovedBehindInStep()
    {
        Load(3);
        var road = Find<RoadCreator>();
        int rows = road.road_arr.Count;
        road.player.transform.position = new Vector2(2.56f, 100f);
        // At y 100, one call is expected to add a road row and a grass row on each side, with the
        // first grass rows level with the first road row.
        road.create();
        Assert.Equal(new[] { rows + 1, rows + 1, rows + 1 }, new[] { road.road_arr.Count, road.grass_DXs.Count, road.grass_SXs.Count });
        Assert.All(new[] { road.grass_DXs[0], road.grass_SXs[0] }, g => Assert.Equal(road.road_arr[0].transform.position.y, g.transform.position.y));
        Assert.True(road.road_arr[road.road_arr.Count - 1].transform.position.y > road.road_arr[road.road_arr.Count - 3].transform.position.y);
    }
}
