using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RoadTests
{
    [Fact]
    public void TerrainOneBuildsItsRoadGrassAndSky()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("Terrain", 1);
        Engine.build = level => { };
        Engine.Load(3);
        var player = new GameObject("Player");
        var camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        var creator = camera.AddComponent<RoadCreator>();
        creator.player = player;
        creator.randomGrass = true;
        creator.grass = Prefab("grass");
        creator.road = Prefab("road");
        creator.road1 = Prefab("road1");
        creator.road2 = Prefab("road2");
        creator.Grass2 = new Sprite { name = "Grass2" };
        creator.Grass3 = new Sprite { name = "Grass3" };

        Engine.Frame();

        Assert.NotEmpty(creator.road_arr);
        Assert.All(creator.road_arr, row => Assert.Equal("road1(Clone)", row.name));
        var grass = creator.grass_DXs.Concat(creator.grass_SXs).Select(g => g.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(new[] { "Grass2", "Grass3" }, grass.Distinct().OrderBy(n => n));
        Assert.Equal("(0.99, 0.70, 0.30, 0.00)", camera.GetComponent<Camera>().backgroundColor.ToString());
    }

    static GameObject Prefab(string name)
    {
        var prefab = new GameObject(name);
        prefab.AddComponent<SpriteRenderer>();
        prefab.SetActive(false);
        return prefab;
    }
}
