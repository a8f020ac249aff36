// The start: does Unity's part for the scripts in src/. It builds each scene as the Unity scene
// would hold it, with blank placeholder sprites named after the fields they fill, loads scene 0,
// runs frames on typed commands on the frame loop of stubs/, and prints the screen after each.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>The buttons of the scene, by the word that clicks them.</summary>
    public static Dictionary<string, (GameObject button, Action click)> buttons = new Dictionary<string, (GameObject, Action)>();

    public static void Main()
    {
        Engine.build = Build;
        Engine.Load(0);
        Console.WriteLine(Screen());
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Run(line.Trim());
            Console.WriteLine(Screen());
        }
    }

    /// <summary>
    /// A button's word, left, right, escape or tap X runs one frame with it; a number N runs N frames.
    /// </summary>
    public static void Run(string command)
    {
        int frames;
        if (int.TryParse(command, out frames))
        {
            for (int i = 0; i < frames && !Engine.quit; i++)
            {
                Engine.Frame();
            }
            return;
        }
        if (command.StartsWith("tap "))
        {
            Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(int.Parse(command.Substring(4)), 400) } };
        }
        else if (command == "left" || command == "right" || command == "escape")
        {
            Input.keys.Add(command);
        }
        Engine.Frame(() => Click(command));
    }

    /// <summary>A button clicks only while its object is active in the hierarchy.</summary>
    public static void Click(string word)
    {
        (GameObject button, Action click) found;
        if (buttons.TryGetValue(word, out found) && found.button.activeInHierarchy)
        {
            found.click();
        }
    }

    public static void Build(int level)
    {
        buttons.Clear();
        switch (level)
        {
            case 0:
                var intro = Make("Intro");
                intro.AddComponent<Animator>();
                intro.AddComponent<IntroAnim>();
                break;
            case 1:
                var menu = Add<MenuScript>(Make("Menu"));
                menu.logo.sprite = menu.traffix_logo;
                Buttons(menu, null, "play", "mode", "change", "leaderBoard", "achievementBoard", "exit");
                break;
            case 2:
                Buttons(Add<FirstRunScript>(Make("FirstRun")), null, "play");
                break;
            case 3:
                var camera = Make("Main Camera");
                camera.AddComponent<Camera>();
                var player = Prefab("Player", 1.5f, 2.4f);
                player.SetActive(true);
                player.transform.position = new Vector3(2.56f, 0, 0);
                var road = Add<RoadCreator>(camera);
                road.player = player;
                road.grass = Prefab("grass");
                road.road = Prefab("road");
                road.road1 = Prefab("road1");
                road.road2 = Prefab("road2");
                road.randomGrass = true;
                var blood = Prefab("blood");
                var cars = Add<CarCreator>(camera);
                cars.player = player;
                cars.car = Prefab("Others", 1.5f, 2.4f);
                Add<CarController>(cars.car).blood = blood;
                var bikes = Add<BikeCreator>(camera);
                bikes.bici = Prefab("Bike", 0.8f, 1.6f);
                Add<BikeController>(bikes.bici);
                var follow = Add<CameraFollow>(camera);
                follow.player = player.transform;
                follow.distance = 10;
                var canvas = Make("Canvas");
                Add<Points>(canvas).player = player;
                var gameOverCanvas = Make("GameOverCanvas");
                gameOverCanvas.SetActive(false);
                Buttons(Add<GameOverMenuScript>(gameOverCanvas), gameOverCanvas, "menu", "retry", "exit");
                var controller = Add<PlayerController>(player, canvas);
                controller.blood = blood;
                controller.gameOverCanvas = gameOverCanvas;
                controller.camera = camera;
                controller.canvas = canvas;
                break;
            case 4:
                var garage = Add<ChangeScript>(Make("Garage"));
                Buttons(garage, null, "model", "color", "terrain", "unlock4", "menu");
                garage.clrBtn = buttons["color"].button;
                garage.terrainBtn = buttons["terrain"].button;
                garage.adsBtn = buttons["unlock4"].button;
                garage.adsText = Make("adsText");
                garage.adsText.AddComponent<Text>();
                break;
        }
    }

    /// <summary>
    /// The screen, as lines: each visible Text, Image, camera and sprite, the visible buttons, then the
    /// stand-ins' lines written since the last screen.
    /// </summary>
    public static string Screen()
    {
        var screen = new List<string> { "scene " + Engine.scene };
        var counted = new Dictionary<string, int>();
        foreach (var obj in Engine.objects.Where(o => o.activeInHierarchy))
        {
            var text = obj.GetComponent<Text>();
            var image = obj.GetComponent<Image>();
            var camera = obj.GetComponent<Camera>();
            var sprite = obj.GetComponent<SpriteRenderer>();
            if (text != null)
            {
                screen.Add(obj.name + ": " + text.text);
            }
            if (image != null)
            {
                screen.Add(obj.name + ": " + image.sprite?.name + (image.color.Equals(new Color(1, 1, 1)) ? "" : " " + image.color));
            }
            if (camera != null)
            {
                screen.Add(obj.name + " background " + camera.backgroundColor);
            }
            if (sprite != null && obj.GetComponent<BoxCollider2D>() != null)
            {
                screen.Add(FormattableString.Invariant($"{obj.name} {sprite.sprite.name} ({obj.transform.position.x:0.00}, {obj.transform.position.y:0.00})"));
            }
            else if (sprite != null)
            {
                string key = obj.name + "/" + sprite.sprite.name;
                counted[key] = counted.GetValueOrDefault(key) + 1;
            }
        }
        screen.AddRange(counted.Select(c => c.Key + " x" + c.Value));
        screen.Add("buttons: " + string.Join(" ", buttons.Where(b => b.Value.button.activeInHierarchy).Select(b => b.Key)));
        screen.AddRange(Engine.lines);
        Engine.lines.Clear();
        return string.Join(Environment.NewLine, screen);
    }

    static GameObject Make(string name, GameObject parent = null)
    {
        var obj = new GameObject(name);
        obj.transform.parent = parent?.transform;
        return obj;
    }

    /// <summary>An inactive object with its own sprite and, given a size, a box.</summary>
    static GameObject Prefab(string name, float width = 0, float height = 0)
    {
        var prefab = Make(name);
        prefab.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        if (width > 0)
        {
            prefab.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        }
        prefab.SetActive(false);
        return prefab;
    }

    /// <summary>
    /// Adds a script and fills its Sprite fields with placeholders, and its Text and Image fields
    /// with objects of their own under ui (else under the script's object), each named after the field.
    /// </summary>
    static T Add<T>(GameObject obj, GameObject ui = null) where T : Component, new()
    {
        var script = obj.AddComponent<T>();
        foreach (var field in typeof(T).GetFields())
        {
            if (field.FieldType == typeof(Sprite))
            {
                field.SetValue(script, new Sprite { name = field.Name });
            }
            else if (field.FieldType == typeof(Text))
            {
                field.SetValue(script, Make(field.Name, ui ?? obj).AddComponent<Text>());
            }
            else if (field.FieldType == typeof(Image))
            {
                field.SetValue(script, Make(field.Name, ui ?? obj).AddComponent<Image>());
            }
        }
        return script;
    }

    /// <summary>One button for each word, calling the script's public method of that name.</summary>
    static void Buttons(Component script, GameObject parent, params string[] words)
    {
        foreach (var word in words)
        {
            buttons[word] = (Make(word, parent), () => script.GetType().GetMethod(word).Invoke(script, null));
        }
    }
}
