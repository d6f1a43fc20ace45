// The start, doing the Unity player's part: it builds the game's scenes and prefabs in code (the art
// is missing, so they are blank), loads "Map" and takes commands from standard input, one a line.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Runs the game's scripts from a console: Setup registers a builder for each of three scenes and
/// the spot and building prefabs, then loads "Map". Main reads standard input until it ends and
/// turns each line into a click on a listed object, a run of frames or a return to the map. Before
/// the first line and after each one, it prints the active scene and every object with its index.
/// That index is the one "click" takes, since both read Engine.Objects in the same order. At the
/// end every remaining object is destroyed.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Setup();
        Show();
        for (string line; (line = Console.ReadLine()) != null; Show())
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // A missing or unparsable number leaves n at 0, so "wait" alone runs no frame and
            // "click" alone clicks object 0.
            int.TryParse(words.ElementAtOrDefault(1), out int n);
            // This is found before the switch for the "back" guard; where no BackButton exists,
            // "back" falls through to the help text.
            var backButton = GameObject.Find("BackButton");
            switch (words.FirstOrDefault())
            {
                // An index out of range, like any unknown word, also gets the help text.
                case "click" when n >= 0 && n < Engine.Objects.Count:
                    Engine.Objects[n].SendMessage("OnMouseDown");
                    break;
                case "wait":
                    for (int i = 0; i < n; i++)
                    {
                        Engine.Frame();
                    }
                    break;
                case "back" when backButton != null:
                    // As the button's OnClick does
                    backButton.GetComponent<TestButtonManager>().BackToMap();
                    break;
                default:
                    Console.WriteLine("Commands: click N (object N), wait N (N frames), back (in the city scene)");
                    break;
            }
        }
        Engine.Quit();
    }

    // Registers the scenes and prefabs, then loads "Map".
    public static void Setup()
    {
        Engine.Scenes["Map"] = () =>
        {
            var camera = new GameObject { name = "Main Camera" }.AddComponent<Camera>();
            camera.transform.position = new Vector3(0, 60, -40);
            AddFade();
            AddCity("Aarhus", new Vector3(-30, 0, 20), camera);
            AddCity("Odense", new Vector3(40, 0, 10), camera);
            new GameObject { name = "switch_scene" }.AddComponent<switch_scene>();
            new GameObject { name = "switch_scene1" }.AddComponent<switch_scene1>();
        };
        Engine.Scenes["CityScene"] = () =>
        {
            new GameObject { name = "MapManager" }.AddComponent<BuildingCircleHandling>();
            AddFade();
            new GameObject { name = "BackButton" }.AddComponent<TestButtonManager>();
        };
        Engine.Scenes["asd_test"] = AddFade;

        // Registering removes the new object from the scene's list, so the reload below doesn't
        // destroy it and Show never lists it.
        Engine.RegisterPrefab("Prefabs/BuildingSpot", new GameObject { name = "BuildingSpot" }.AddComponent<BuildingSpotLogic>().gameObject);
        foreach (var building in new[] { "Police", "Firedepartment", "Hospital", "Mac" })
        {
            Engine.RegisterPrefab("Prefabs/Building/" + building, new GameObject { name = building });
        }
        SceneManager.LoadScene("Map");
    }

    static void AddFade() => new GameObject { name = "Fade" }.AddComponent<SceneFade>().fadeOutTexture = new Texture2D();

    static void AddCity(string name, Vector3 position, Camera camera)
    {
        var city = new GameObject { name = name }.AddComponent<SelectableMapItem>();
        city.transform.position = position;
        city.CityName = name;
        city.MainCamera = camera;
    }

    static void Show()
    {
        Console.WriteLine("Scene " + Engine.ActiveScene);
        for (int i = 0; i < Engine.Objects.Count; i++)
        {
            var p = Engine.Objects[i].transform.position;
            Console.WriteLine($"  {i} {Engine.Objects[i].name} ({Round(p.x)}, {Round(p.y)}, {Round(p.z)})");
        }
    }

    // Adding 0 turns a -0 left by rounding into 0.
    static float Round(float value) => MathF.Round(value, 2) + 0f;
}
