// The console host: does the engine's part for the scripts of src/ on the stand-in of stubs/UnityEngine.
// It builds the scenes in code, runs frames, takes commands from standard input and prints the screen.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Prints the first screen, then for each input line runs one command and prints the screen
    /// again, until a script quits or input ends.
    /// </summary>
    public static void Main()
    {
        Start();
        Console.WriteLine(Screen());
        // The quit flag is checked before the read, so a quit during a wait ends the loop without
        // asking for another line.
        for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
        {
            Command(line);
            Console.WriteLine(Screen());
        }
        Console.WriteLine(Engine.quit ? "The game quit." : "End of input.");
    }

    /// <summary>Registers the scenes and loads the first, the menu.</summary>
    public static void Start()
    {
        // Uses a fixed culture so the 0.0 formats in Screen print a point and double.TryParse
        // reads "wait 0.5" the same whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Clears the objects, scenes, keys, time and quit flag held in static engine state, so
        // Start can run again, as each test does.
        Engine.Reset();
        // Each scene is a builder that Engine.Load runs. The chain Menu, Program, Level,
        // Transition, Bridge, End is linked through the targetScene and victoryScene names set
        // here.
        Engine.AddScene("Menu", () => Add<MainMenu>("Menu: press Return").targetScene = "Program");
        Engine.AddScene("Program", Program);
        Engine.AddScene("Level", Level);
        Engine.AddScene("Transition", () => Add<TransitionManager>("Transition: press Y").targetScene = "Bridge");
        Engine.AddScene("Bridge", () => Add<Brridge>("Bridge").targetScene = "End");
        Engine.AddScene("End", () => Add<MURDER>("End"));
        Engine.Load("Menu");
    }

    /// <summary>down KEY, up KEY, type N TEXT or wait S.</summary>
    public static void Command(string line)
    {
        // Splits into at most three parts, so the text of a type command keeps its spaces: "type 1
        // r d" gives type, 1 and "r d".
        var words = line.Trim().Split(' ', 3);
        var canvas = GameObject.Find("Canvas");
        // Enum.IsDefined rejects numbers that Enum.TryParse accepts but that name no key, such as
        // "down 99". Key names must match the enum's case exactly.
        if (words.Length == 2 && words[0] is "down" or "up" && Enum.TryParse(words[1], out KeyCode key) && Enum.IsDefined(key))
        {
            // A press of a key already held adds nothing to the keys down, so a key must be
            // released before it can be pressed again.
            if (words[0] == "down") Engine.Press(key); else Engine.Release(key);
            Engine.Frame();
        }
        else if (words[0] == "type" && words.Length > 1 && int.TryParse(words[1], out var n) && n is >= 1 and <= 4 && canvas)
        {
            // The four fields come back in creation order, so field n is at index n - 1. With no
            // text the field is emptied. The Canvas check limits this to the program screen.
            canvas.GetComponentsInChildren<InputField>()[n - 1].text = words.Length > 2 ? words[2] : "";
            Engine.Frame();
        }
        else if (words[0] == "wait" && words.Length == 2 && double.TryParse(words[1], out var seconds))
        {
            // A frame is 100 ms, so the count is seconds times ten, rounded half to even: wait 1
            // runs 10 frames, wait 0.25 runs 2, and a negative wait runs none.
            for (var i = 0; i < Math.Round(seconds * 10) && !Engine.quit; i++) Engine.Frame();
        }
        else
        {
            Console.WriteLine($"Unknown command or key, or no such field here: {line}");
        }
    }

    /// <summary>The time, the scene, and a line for each object but the walls.</summary>
    public static string Screen() =>
        $"t={Engine.time / 1000.0:0.0}s scene {Engine.activeScene}" + string.Concat(Engine.Live()
            .Where(g => g.tag != "Wall" && !g.GetComponent<Text>()).Select(g => "\n  " + Describe(g)));

    static string Describe(GameObject g)
    {
        var p = g.transform.position;
        // Rounds to a tenth. Adding 0 turns a negative zero into 0 so -0 never prints, and 0.#
        // drops a trailing .0, giving (4, 2) or (6.5, 2).
        var line = $"{g.name} ({Math.Round(p.x, 1) + 0:0.#}, {Math.Round(p.y, 1) + 0:0.#})";
        if (g.GetComponent<InputField>() is { } field) line += $" \"{field.text}\"";
        if (g.GetComponent<PulseManager1>() is { } pulse) line += $" energy {pulse.totalEnergy}";
        if (g.GetComponent<Animator>()?.state is { } state) line += $" playing {state}";
        if (g.GetComponent<Collider2D>() is { enabled: false }) line += " collider off";
        if (g.GetComponent<SpriteRenderer>() is { enabled: false }) line += " sprite off";
        return line;
    }

    static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    /// <summary>
    /// Every tile gets a unit box collider at a whole-number position, so neighbouring tiles meet
    /// only at their edges and raise no trigger.
    /// </summary>
    static GameObject Tile(string name, float x, float y, string tag)
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.position = new Vector3(x, y, 0);
        g.AddComponent<BoxCollider2D>();
        return g;
    }

    static void Program()
    {
        var canvas = new GameObject("Canvas");
        var fields = new InputField[4];
        for (var i = 0; i < 4; i++)
        {
            var field = new GameObject($"Orders of pulse {i + 1}");
            field.transform.parent = canvas.transform;
            foreach (var text in new[] { "Placeholder", "Text" }) new GameObject(text).AddComponent<Text>().transform.parent = field.transform;
            fields[i] = field.AddComponent<InputField>();
            // Index 1 is the Text child, not the Placeholder, so typed orders appear in the text
            // that is shown.
            fields[i].textComponent = field.GetComponentsInChildren<Text>()[1];
        }
        var programCanvas = canvas.AddComponent<ProgramCanvas>();
        (programCanvas.inputField1, programCanvas.inputField2, programCanvas.inputField3, programCanvas.inputField4) = (fields[0], fields[1], fields[2], fields[3]);
        var manager = Add<ProgramLevelManager>("Program level manager");
        manager.gameObject.tag = "ProgramLevelManager";
        (manager.originScene, manager.targetScene) = ("Program", "Level");
        Add<ProgramText>("Program: type the orders, then press Return");
    }

    // Walls round x 0..8, y 0..4 and down x = 5 but for the door at (5, 0); the camera at (8, 2) fires
    // left along y = 2; the guard walks y = 1 from x = 0 to 3; the victory tile is at (6, 4).
    static void Level()
    {
        for (var x = -1; x <= 9; x++) { Tile("Wall", x, -1, "Wall"); Tile("Wall", x, 5, "Wall"); }
        for (var y = 0; y <= 4; y++) { Tile("Wall", -1, y, "Wall"); Tile("Wall", 9, y, "Wall"); if (y > 0) Tile("Wall", 5, y, "Wall"); }
        var door = Tile("Door", 5, 0, "Door");
        door.AddComponent<Animator>();
        door.AddComponent<Door>();
        Tile("Victory tile", 6, 4, "VictoryTile");

        var camera = Tile("Camera", 8, 2, "Camera");
        camera.AddComponent<Animator>();
        var cameraScript = camera.AddComponent<CameraScript>();
        cameraScript.firstVector = new Vector3(-.5f, 0, 0);
        // Prefab takes the template out of the live list, so it runs no Update, raises no trigger
        // and is not printed. Instantiate still copies its collider.
        var end = Engine.Prefab(Tile("Laser end", 0, 0, "Laser"));
        end.AddComponent<Laser2>();
        var laser = Engine.Prefab(Tile("Laser", 0, 0, "Laser"));
        (laser.AddComponent<Laser>().cameraLaser, laser.GetComponent<Laser>().laser2) = (laser, end);
        var verticalEnd = Engine.Prefab(Tile("Vertical laser end", 0, 0, "Laser"));
        verticalEnd.AddComponent<VerticalLaser2>();
        var vertical = Engine.Prefab(Tile("Vertical laser", 0, 0, "Laser"));
        (vertical.AddComponent<VerticalLaser>().cameraLaser, vertical.GetComponent<VerticalLaser>().laser2) = (vertical, verticalEnd);
        (cameraScript.cameraLaser, cameraScript.cameraVerticalLaser) = (laser, vertical);

        var guard = Tile("Guard", 0, 1, "Enemy");
        guard.AddComponent<EnemyLine>();
        var view = Tile("Guard's view", 0, 2, "Enemy");
        // Layer 8 lets Physics2D.OverlapCircle pick this view out with a layer mask, while every
        // other object here stays on layer 0.
        view.layer = 8;
        view.AddComponent<SpriteRenderer>();
        view.transform.parent = guard.transform;

        var restart = new GameObject("Restart image: press R");
        restart.AddComponent<SpriteRenderer>().enabled = false;
        var player = Add<Player>("Player");
        (player.victoryScene, player.restartImage) = ("Transition", restart);
        for (var i = 0; i < 4; i++)
        {
            var pulse = new GameObject($"Pulse {i + 1}");
            // All four pulses start on the same cell, (4, 2), with 10 energy, movement cost 1 and
            // action cost 2.
            pulse.transform.position = new Vector3(4, 2, 0);
            pulse.AddComponent<Animator>();
            var manager = pulse.AddComponent<PulseManager1>();
            (manager.pulseIndex, manager.totalEnergy, manager.movementCost, manager.actionCost) = (i, 10, 1, 2);
        }
        Add<ChallengeLevelManager>("Level manager").targetScene = "Program";
    }
}
